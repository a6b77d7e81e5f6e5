// Replacement of the maker's AppFx library: the base form of the program (DvsMain), settings,
// registry, localization and the layout frame. Sound, shutdown, the taskbar progress, the update
// server and the licence are stand-ins (see README).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NLog;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    public enum UIProgressState { NoProgress, Normal }

    public interface ILocalizable
    {
        void BeforeSetCulture();
        void SetCulture(string culture);
        void AfterSetCulture();
        void OnSystemThemeChanged(bool visualStylesEnabled);
    }

    public class LocalizableForm : Form, ILocalizable
    {
        public float dpiX = 96f;

        protected override void OnLoad(EventArgs e)
        {
            using (Graphics g = CreateGraphics())
                dpiX = g.DpiX;
            base.OnLoad(e);
        }

        public virtual void BeforeSetCulture() { }
        public virtual void SetCulture(string culture) { }
        public virtual void AfterSetCulture() { }
        public virtual void OnSystemThemeChanged(bool visualStylesEnabled) { }
    }

    /// <summary>Sets the UI culture, stores it, and runs the culture methods of every form added.</summary>
    public class LocalizationManager
    {
        public const string Culture_RN = "Culture";
        private readonly List<ILocalizable> forms = new List<ILocalizable>();
        private readonly RegistryHelper registry;

        public LocalizationManager(RegistryHelper registry) { this.registry = registry; }

        public string CurrentCulture { get { return Thread.CurrentThread.CurrentUICulture.Name; } }

        public void Add(ILocalizable form)
        {
            if (!forms.Contains(form))
                forms.Add(form);
        }

        public void ApplyCultureForAll(string culture)
        {
            if (culture != null)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                WriteCurrentCulture();
            }
            foreach (ILocalizable form in forms.ToArray())
            {
                form.BeforeSetCulture();
                form.SetCulture(CurrentCulture);
                form.AfterSetCulture();
            }
        }

        public void WriteCurrentCulture()
        {
            registry.SetValueSafe(Culture_RN, CurrentCulture);
        }
    }

    /// <summary>Values under the program's key in HKEY_CURRENT_USER (kept in files by Mono).</summary>
    public class RegistryHelper
    {
        private readonly string regKey;
        public RegistryHelper(string regKey) { this.regKey = regKey; }

        public string GetValue(string name, string defaultValue)
        {
            object value = new RegistryPropsReader(regKey).Read(name);
            return value == null ? defaultValue : value.ToString();
        }

        public bool IsValueExists(string name)
        {
            return new RegistryPropsReader(regKey).Read(name) != null;
        }

        public void SetValueSafe(string name, object value)
        {
            try
            {
                new RegistryPropsWriter(regKey).Write(name, value);
            }
            catch (Exception ex)
            {
                DvsMain.Log.Error("Cannot store " + name + ": " + ex.Message);
            }
        }
    }

    /// <summary>The settings file beside the program: "name=value" lines, '#' starts a comment.</summary>
    public class PropMan
    {
        private readonly Dictionary<string, string> values;

        public PropMan(string fileName)
        {
            values = ReadValues(fileName);
            if (string.IsNullOrEmpty(this[Defs.PN.AppPath.ToString()]))
                values[Defs.PN.AppPath.ToString()] = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        }

        public string this[string name]
        {
            get
            {
                string value;
                return values.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>Creates the class that the setting names ("Type, Assembly"), or gives null.</summary>
        public object GetCodeObject(string name)
        {
            Type type = string.IsNullOrEmpty(this[name]) ? null : Type.GetType(this[name]);
            return type == null ? null : Activator.CreateInstance(type);
        }

        public static Dictionary<string, string> ReadValues(string fileName)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith("#"))
                    result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return result;
        }
    }

    public class Controller
    {
        public const string UI_EN = "UI";

        public Controller(string settingsFile) { PropMan = new PropMan(settingsFile); }

        public PropMan PropMan { get; private set; }
    }

    public class FormFrame
    {
        protected Form form;

        public bool Initialized { get; private set; }

        public virtual void Init(Form form)
        {
            this.form = form;
            Initialized = true;
        }

        public virtual void Adjust(bool material, bool themeChanged) { }

        public virtual void AdjustOnDpiChange() { }

        /// <summary>Repaints the form now.</summary>
        public void Update()
        {
            if (form != null)
                form.Refresh();
        }

        /// <summary>Asks for a repaint of the form.</summary>
        public void Invoke()
        {
            if (form != null)
                form.Invalidate(true);
        }
    }

    /// <summary>Keeps the controls' first sizes and places, so that adjustments start from them.</summary>
    public class LayoutAdjusterBase : FormFrame
    {
        protected Dictionary<string, int> initialDimensions;
        protected Dictionary<string, Point> initialLocations;

        public override void Init(Form form)
        {
            initialDimensions = new Dictionary<string, int>();
            initialLocations = new Dictionary<string, Point>();
            base.Init(form);
        }

        protected virtual void AdjustOnThemeChange(bool material) { }
    }

    /// <summary>Stand-in for sound and shutdown: devices, so it logs what it would do.</summary>
    public static class Functions
    {
        public enum FinishSound { Success, Stopped }

        public static void PlayFinishSound(FinishSound sound)
        {
            DvsMain.Log.Info("Finish sound: " + sound);
        }

        public static void Shutdown(bool force, bool ask)
        {
            DvsMain.Log.Info("Shut down requested (force " + force + ", ask " + ask + "): the machine is not shut down");
        }
    }

    /// <summary>The base of the program's main form.</summary>
    public class DvsMain : LocalizableForm
    {
        public static readonly Logger Log = LogManager.GetLogger("FreeVideoToApp");
        public static readonly string App_Title_PN = "App.Title";
        public static readonly string App_TagsEditingEnabled_EN = "App.TagsEditingEnabled";
        public static readonly string PresetEditor_PN = "App.PresetEditor";
        public static readonly string CurrentTheme_RN = Defs.PN.CurrentTheme.ToString();
        public static readonly string DefaultThemeId = "Classic";
        /// <summary>Set by Restart(true) for the new process: configuration is required.</summary>
        public const string ConfigurationRequired_EV = "FREEVIDEOTOAPP_CONFIGURE";

        protected Controller controller;
        protected PropMan propman;
        protected LocalizationManager locMgr;
        protected RegistryHelper registry;
        protected ThemeLoader themeLoader;
        protected List<string> availableThemes;
        protected string currentTheme;
        protected string appRegKey;
        protected string appPersonalProfileDir;
        protected string appRoamingPath;
        protected string versionStr;
        protected string appAsmName;
        protected bool isActivated;
        protected bool hasShown;
        protected bool showOfferScreen;
        public bool visualStylesEnabled;
        protected Action<bool> systemThemeChangedEvent;
        protected ResourceManager StrResources;
        private PropsProvider provider;

        public DvsMain()
        {
            FormClosing += OnFormClosing;
            Shown += delegate { hasShown = true; };
            SystemEvents.UserPreferenceChanged += delegate { OnSystemThemeChanged(Application.RenderWithVisualStyles); };
        }

        public virtual void Init(bool configurationRequired)
        {
            string appDir = AppDomain.CurrentDomain.BaseDirectory;
            appAsmName = GetType().Assembly.GetName().Name;
            versionStr = GetType().Assembly.GetName().Version.ToString(3);
            controller = new Controller(Path.Combine(appDir, appAsmName + ".settings"));
            propman = controller.PropMan;
            appRegKey = "Software\\" + appAsmName;
            registry = new RegistryHelper(appRegKey);
            locMgr = new LocalizationManager(registry);
            locMgr.Add(this);
            appPersonalProfileDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), appAsmName) + "\\";
            appRoamingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appAsmName) + "\\";
            Directory.CreateDirectory(appRoamingPath);
            themeLoader = new ThemeLoader(Path.Combine(appDir, "Themes"));
            availableThemes = themeLoader.GetAvailableThemes();
            StrResources = new ResourceManager(GetType().Namespace + ".Properties.Resources", GetType().Assembly);
            Programs.CompanyRootUrl = propman["CompanyRootUrl"];
            visualStylesEnabled = Application.RenderWithVisualStyles;
            provider = new PropsProvider(new RegistryPropsReader(appRegKey));
            ReadSubscriptionInfo(false);
            CheckForPrerequisites();
            LoadPresets();
            if (configurationRequired)
                ShowOptions();
        }

        /// <summary>The options dialog before the main window, for a restart that asks for it.</summary>
        private void ShowOptions()
        {
            LoadConfiguration();
            OptionsForm options = new OptionsForm(this);
            PropsProvider settings = new PropsProvider(new RegistryPropsReader(appRegKey));
            settings.AddStorableValue(Defs.PN.CreateITunesPlaylist, 1);
            settings.AddStorableValue(Defs.PN.ShutDown, 0);
            settings.AddStorableValue(Defs.PN.CurrentTheme, DefaultThemeId);
            settings.Set(options.ITunesInstalled_PN, false);
            settings.Set(Defs.PN.AvailableThemes, availableThemes);
            settings.Set(Defs.PN.CurrentCulture, locMgr.CurrentCulture);
            settings.Set(Defs.PN.VersionStr, versionStr);
            // The forms take the culture when the main window is shown.
            options.CultureChanged += delegate(string culture)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                locMgr.WriteCurrentCulture();
            };
            options.CheckUpdatesClicked += delegate { CheckForUpdates(false); };
            if (options.ShowModal(settings) == DialogResult.OK)
                settings.SaveTo(new RegistryPropsWriter(appRegKey));
        }

        protected virtual void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (provider != null)
                provider.SaveTo(new RegistryPropsWriter(appRegKey));
        }

        public override void OnSystemThemeChanged(bool visualStylesEnabled)
        {
            this.visualStylesEnabled = visualStylesEnabled;
            if (systemThemeChangedEvent != null)
                systemThemeChangedEvent(visualStylesEnabled);
        }

        protected virtual bool LoadPresets() { return true; }

        protected virtual bool CheckForPrerequisites() { return true; }

        public PropsProvider GetProvider() { return provider; }

        /// <summary>Takes the culture stored by the last run.</summary>
        protected void LoadConfiguration()
        {
            string culture = registry.GetValue(LocalizationManager.Culture_RN, null);
            if (!string.IsNullOrEmpty(culture))
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        }

        /// <summary>Applies the loaded theme: its back colour and whether the window has a border.</summary>
        protected void SetTheme(bool themeChanged)
        {
            if (!themeLoader.Loaded)
                return;
            string backColor = themeLoader.GetProperty("BackColor");
            BackColor = string.IsNullOrEmpty(backColor) ? SystemColors.Control : ColorTranslator.FromHtml(backColor);
            FormBorderStyle = themeLoader.IsBorderless ? FormBorderStyle.None : FormBorderStyle.FixedDialog;
            currentTheme = themeLoader.Name;
        }

        protected DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, buttons, icon);
        }

        protected void ShowMessageDialog(string title, string details)
        {
            MessageBox.Show(this, details, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected string GetAppTitleWithVersion()
        {
            return propman[App_Title_PN] + " " + versionStr;
        }

        /// <summary>Stand-in for the taskbar progress: logged.</summary>
        protected void ChangeProgressState(UIProgressState state)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Progress state " + state);
        }

        protected void DisplayProgress(float value)
        {
            Text = (int)value + "% " + GetAppTitleWithVersion();
        }

        /// <summary>Stand-in for the beep: logged.</summary>
        protected void PlayBeep(bool enabled)
        {
            if (enabled)
                Log.Info("Beep");
        }

        /// <summary>
        /// Stand-in for the update server: the setting UpdateUrl names a file on this machine that
        /// holds the latest version, which is compared with this one.
        /// </summary>
        protected void CheckForUpdates(bool silent)
        {
            Version latest;
            try
            {
                latest = new Version(File.ReadAllText(Path.Combine(propman[Defs.PN.AppPath.ToString()], propman["UpdateUrl"])).Trim());
            }
            catch (Exception ex)
            {
                Log.Error("Cannot check for updates: " + ex.Message);
                if (!silent)
                    ShowMessage("Cannot check for updates.", GetAppTitleWithVersion(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            bool newer = latest > new Version(versionStr);
            Log.Info("Latest version " + latest + ", this one " + versionStr);
            if (newer || !silent)
                ShowMessage(newer ? "Version " + latest + " is available." : "You have the latest version.",
                    GetAppTitleWithVersion(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Starts the program again and closes this one.</summary>
        protected void Restart(bool configurationRequired)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, appAsmName + ".exe");
            ProcessStartInfo info = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + exe + "\"") : new ProcessStartInfo(exe);
            info.UseShellExecute = false;
            info.EnvironmentVariables[ConfigurationRequired_EV] = configurationRequired ? "1" : "0";
            Log.Info("Restart, configuration required: " + configurationRequired);
            Process.Start(info);
            Close();
        }

        /// <summary>Stand-in for the licence server: always unpaid, no activation value.</summary>
        protected void ReadSubscriptionInfo(bool reload)
        {
            isActivated = false;
            Log.Info("Subscription: not activated");
        }

        protected Form GetOwnerForm() { return this; }

        /// <summary>Runs the handler once the form is shown (at once if it is already).</summary>
        protected void AddCallbackNotifier(Form form, EventHandler handler)
        {
            if (form.Visible)
                handler(form, EventArgs.Empty);
            else
                form.Shown += handler;
        }

        protected string GetTempDirectory()
        {
            return Path.Combine(Path.GetTempPath(), appAsmName);
        }

        protected string GetInputFileFilter() { return propman["InputFileFilter"]; }

        protected string GetProfileXmlFileName() { return "profiles.xml"; }

        protected object GetConfigObj() { return propman; }
    }
}
