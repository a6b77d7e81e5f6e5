// Replacement of the maker's AppFxApi library: the extender contract and the shared names.
using System.Windows.Forms;
using NLog;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFxApi
{
    public interface IAppExtender
    {
        void Init(Logger log, Form form, LocalizationManager locMgr, PropsProvider provider, string regKey);
        object DoAction(Defs.ACT action, object sender, object a, object b);
        object Get(Defs.PN name);
        object Get(string name);
    }

    /// <summary>The extender used when the settings name none: it does nothing and knows nothing.</summary>
    public class DummyExtender : IAppExtender
    {
        public void Init(Logger log, Form form, LocalizationManager locMgr, PropsProvider provider, string regKey) { }
        public object DoAction(Defs.ACT action, object sender, object a, object b) { return null; }
        public object Get(Defs.PN name) { return null; }
        public object Get(string name) { return null; }
    }

    public static class Defs
    {
        public enum PN
        {
            LastPresetIndex, LastCategoryIndex, LastOutputFolder, CreateITunesPlaylist, ShutDown, CurrentTheme,
            ItemsToHide, IsRelocatingControlsEnabled, RelocatedControls, Completed, AppPath, AvailableThemes,
            CurrentCulture, VersionStr
        }

        public enum ACT
        {
            ModifyForm, SetProgressForm, OnShown, SaveState, OnItemComplete, OnAllItemsComplete, PostConvert,
            CheckButtonsState, OnFinalCultureChanged, OnAppThemeChanged, OnProcessingCancelled, OnCultureChanged,
            OnMainAction, OnCreateConversionItems, ItemsChanged, ModifyOptionsForm, BeforeConfigurationChanged,
            ConfigurationChanged
        }

        public static class REG
        {
            public const string LASTAUTONAMINGFORMAT = "LastAutoNamingFormat";
        }
    }
}
