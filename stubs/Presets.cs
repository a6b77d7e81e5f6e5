// Replacement of the maker's preset classes: presets and the profile file that holds them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DVDVideoSoft.Utils
{
    /// <summary>One output setting: what ffmpeg needs, and the two lines shown in the preset box.</summary>
    public class Preset
    {
        public string Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>Output extension with its dot, e.g. ".mp4"; ffmpeg picks the format by it.</summary>
        public string Extension { get; set; }
        public int VideoWidth { get; set; }
        public int VideoHeight { get; set; }
        /// <summary>ffmpeg bit rates, e.g. "800k" and "128k"; empty leaves ffmpeg's default.</summary>
        public string VideoBitrate { get; set; }
        public string AudioBitrate { get; set; }

        public Preset Clone() { return (Preset)MemberwiseClone(); }
    }

    /// <summary>The presets of a profile file (profiles.xml), in file order.</summary>
    public class PresetCollection
    {
        private static readonly string[] Attributes =
            { "Category", "Title", "Description", "Extension", "VideoWidth", "VideoHeight", "VideoBitrate", "AudioBitrate" };

        public PresetCollection() { Presets = new List<Preset>(); }

        public IList<Preset> Presets { get; private set; }
        public string DefaultCategory { get; set; }
        public string FileName { get; private set; }

        /// <summary>The categories in the order of their first preset.</summary>
        public IList<string> Categories
        {
            get { return Presets.Select(p => p.Category).Distinct().ToList(); }
        }

        public void Load(string fileName)
        {
            XElement root = XDocument.Load(fileName).Root;
            List<Preset> presets = new List<Preset>();
            foreach (XElement e in root.Elements("Preset"))
            {
                Preset preset = new Preset();
                foreach (string name in Attributes)
                {
                    string value = (string)e.Attribute(name) ?? "";
                    typeof(Preset).GetProperty(name).SetValue(preset, name.StartsWith("VideoW") || name.StartsWith("VideoH")
                        ? (object)int.Parse(value == "" ? "0" : value, CultureInfo.InvariantCulture) : value);
                }
                presets.Add(preset);
            }
            Presets = presets;
            DefaultCategory = (string)root.Attribute("DefaultCategory");
            FileName = fileName;
        }

        public void Save()
        {
            new XDocument(new XElement("Presets", new XAttribute("DefaultCategory", DefaultCategory ?? ""),
                Presets.Select(p => new XElement("Preset", Attributes.Select(name => new XAttribute(name,
                    Convert.ToString(typeof(Preset).GetProperty(name).GetValue(p), CultureInfo.InvariantCulture) ?? "")))))).Save(FileName);
        }

        public PresetCollection Clone()
        {
            PresetCollection copy = (PresetCollection)MemberwiseClone();
            copy.Presets = Presets.Select(p => p.Clone()).ToList();
            return copy;
        }
    }

    /// <summary>The two lines of an item of the preset box.</summary>
    public class CustomListItemRow
    {
        public CustomListItemRow(string line1, string line2) { Line1 = line1; Line2 = line2; }
        public string Line1 { get; private set; }
        public string Line2 { get; private set; }
        public override string ToString() { return Line1; }
    }

    /// <summary>An item of the preset box: its row, and the object it stands for.</summary>
    public class CustomListItem<T>
    {
        public CustomListItem(T row, object obj) { Row = row; Object = obj; }
        public T Row { get; private set; }
        public object Object { get; private set; }
        public override string ToString() { return Convert.ToString(Row); }
    }
}
