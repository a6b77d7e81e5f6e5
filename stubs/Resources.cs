// Replacement of the maker's Resources library: the theme loader. A theme is a file
// Themes/<id>.theme of "name=value" lines (IsBorderless, LabelVisible, BackColor, ...).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.Resources
{
    public class ThemeLoader
    {
        private readonly string folder;
        private Dictionary<string, string> properties = new Dictionary<string, string>();

        public ThemeLoader(string folder) { this.folder = folder; }

        public bool Loaded { get; private set; }
        public string Name { get; private set; }
        public bool IsBorderless { get { return FormattingFunctions.IsTrueValue(GetProperty("IsBorderless")); } }

        public List<string> GetAvailableThemes()
        {
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.theme").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList()
                : new List<string>();
        }

        public bool Load(string id)
        {
            string fileName = Path.Combine(folder, id + ".theme");
            if (!File.Exists(fileName))
                return false;
            properties = PropMan.ReadValues(fileName);
            Name = id;
            Loaded = true;
            return true;
        }

        public string GetProperty(string name)
        {
            string value;
            return properties.TryGetValue(name, out value) ? value : null;
        }
    }
}
