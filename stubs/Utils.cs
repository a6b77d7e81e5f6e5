// Replacement of the maker's Utils library: settings providers, small helpers, shared exceptions
// and delegates. Programs, LocaleUtils and the URL opener are stand-ins (see README).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;

namespace DVDVideoSoft.Utils
{
    public delegate void VoidStringDelegate(string value);
    public delegate void VoidIntDelegate(int value);

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value) { Value = value; }
        public T Value { get; private set; }
    }

    public interface IPropsReader
    {
        object Read(string name);
    }

    public interface IPropsWriter
    {
        void Write(string name, object value);
    }

    public interface IPropsSaveToHelper
    {
        void SaveTo(IPropsWriter writer);
    }

    public class RegistryPropsReader : IPropsReader
    {
        private readonly string regKey;
        public RegistryPropsReader(string regKey) { this.regKey = regKey; }

        public object Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regKey))
                return key == null ? null : key.GetValue(name);
        }
    }

    public class RegistryPropsWriter : IPropsWriter
    {
        private readonly string regKey;
        public RegistryPropsWriter(string regKey) { this.regKey = regKey; }

        public void Write(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
                key.SetValue(name, value is int ? value : Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Named values: the storable ones start from the reader (or their default) and are the ones
    /// SaveTo writes; others are only passed around.
    /// </summary>
    public class PropsProvider : IPropsSaveToHelper
    {
        private readonly IPropsReader reader;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<string> storable = new List<string>();

        public PropsProvider(IPropsReader reader) { this.reader = reader; }

        public void AddStorableValue(Defs.PN name, object defaultValue)
        {
            string key = name.ToString();
            if (!storable.Contains(key))
                storable.Add(key);
            object stored = reader == null ? null : reader.Read(key);
            values[key] = stored == null ? defaultValue
                : defaultValue is int ? (object)Convert.ToInt32(stored, CultureInfo.InvariantCulture) : stored;
        }

        public void Set(Defs.PN name, object value) { Set(name.ToString(), value); }
        public void Set(string name, object value) { values[name] = value; }

        public object Get(string name)
        {
            object value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        public int Get(Defs.PN name, int defaultValue)
        {
            object value = Get(name.ToString());
            int result;
            return value != null && int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out result) ? result : defaultValue;
        }

        public string GetString(Defs.PN name) { return Convert.ToString(Get(name.ToString()), CultureInfo.InvariantCulture); }

        public bool ContainsKey(string name) { return values.ContainsKey(name); }

        public void SaveTo(IPropsWriter writer)
        {
            foreach (string key in storable)
                if (values[key] != null)
                    writer.Write(key, values[key]);
        }
    }

    public static class FormattingFunctions
    {
        public static bool IsTrueValue(string value)
        {
            return value != null && Array.IndexOf(new[] { "true", "yes", "1", "on" }, value.Trim().ToLowerInvariant()) >= 0;
        }

        public static bool IsFalseValue(string value)
        {
            return value != null && Array.IndexOf(new[] { "false", "no", "0", "off" }, value.Trim().ToLowerInvariant()) >= 0;
        }
    }

    public static class FileUtils
    {
        /// <summary>"a.bak.xml" while free, else "a.bak (1).xml", "a.bak (2).xml", ...</summary>
        public static string AppendIndexToFileName(string fileName)
        {
            string result = fileName;
            for (int i = 1; File.Exists(result) || Directory.Exists(result); i++)
                result = Path.Combine(Path.GetDirectoryName(fileName),
                    Path.GetFileNameWithoutExtension(fileName) + " (" + i + ")" + Path.GetExtension(fileName));
            return result;
        }

        /// <summary>Creates the folder; when that fails, creates the alternate one and gives false.</summary>
        public static bool CreateDirectoryWithAlternate(string path, string alternate)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                try { Directory.CreateDirectory(alternate); } catch (Exception) { }
                return false;
            }
        }
    }

    public static class GraphicsUtils
    {
        public static Bitmap GetBitmapClip(Bitmap image, int x, int y, int width, int height)
        {
            if (image == null)
                return null;
            Rectangle rect = Rectangle.Intersect(new Rectangle(x, y, width, height), new Rectangle(Point.Empty, image.Size));
            return rect.Width > 0 && rect.Height > 0 ? image.Clone(rect, image.PixelFormat) : null;
        }
    }

    /// <summary>Stand-in: the maker's other programs are not installed on these machines.</summary>
    public static class Programs
    {
        public enum ID { FreeDVDVideoConverter }

        /// <summary>Set from the settings (CompanyRootUrl): a page on this machine.</summary>
        public static string CompanyRootUrl { get; set; }

        public static string GetAppPath(string appName) { return null; }

        public static string GetProgramPageUrlSubstring(ID id) { return id.ToString().ToLowerInvariant() + ".htm"; }
    }

    public static class LocaleUtils
    {
        /// <summary>The site's locale part for a culture: none for English, else the language.</summary>
        public static string GetDvsLocaleId(string cultureName, bool withDefault)
        {
            string language = string.IsNullOrEmpty(cultureName) ? "en" : new CultureInfo(cultureName).TwoLetterISOLanguageName;
            return language == "en" && !withDefault ? null : language;
        }
    }

    /// <summary>Stand-in for the framework's URL opener: there is no browser here, so it logs the URL.</summary>
    public static class UrlOpener
    {
        public static void Open(string url)
        {
            DvsMain.Log.Info("Open URL: " + url);
        }
    }

    public static class Strings
    {
        public const string CANTINITAVCONVERTER = "Cannot initialize the converter";
    }

    public static class APP_INF
    {
        public static class STRINGS
        {
            public const string FRMNOPTIONS = "Options form created";
        }
    }

    public class InitException : Exception
    {
        public InitException(string message) : base(message) { }
    }

    public class ModuleMissingException : Exception
    {
        public ModuleMissingException(string message) : base(message) { }
    }

    public class FileAdditionException : Exception
    {
        public enum ErrorTypeEnum { AlreadyExist, NotMedia }

        public FileAdditionException(ErrorTypeEnum errorType, string fileName)
            : base(errorType + ": " + fileName)
        {
            ErrorType = errorType;
        }

        public ErrorTypeEnum ErrorType { get; private set; }
    }
}
