using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using AlnoZa.AppFx;
using AlnoZa.AppFxApi;
using AlnoZa.Controls;
using AlnoZa.DialogForms;
using AlnoZa.PresetEditor;
using AlnoZa.Utils;
using AlnoZa.VideoUtils;

namespace FreeVideoToApp
{
    public sealed partial class Main : BrareniaMain
    {
        private bool m_bCancel;
        private PresetCollection m_PresetCollection;
        private IAVConverter m_InputExtDecoder;
        private IMediaTagsWriter m_MediaTagsWriter;
        private IAppExtender m_AppExtender;
        private bool m_bMenuOpened;
        private object conversionInProgress;
        private ResourceManager m_AppResources;
        private ResourceManager m_LangResources;

        public static readonly string iTunesPlaylistEnabled_PN;

        private FormProgress m_FormProgress;
        private OptionsForm m_FormOptions;

        private NameFormatForm m_NameFormatForm;
        private TagsForm m_TagsForm;

        private IPresetEditor m_PresetEditor;

        private AudioFilePlayer m_MediaPlayer;
        private IProgressDlg m_ProgressDlg;
        private PropsProvider m_RegProvider;
        private PropsProvider m_PropsProvider;
        private PropsProvider m_FileProvider;
        private IList<ConversionItem> conversionItemList;
        private FormFrame m_FormFrame;

        private string m_CommandLine;

        private ToolTip toolTip;

        private bool draggingInProgress;

        private int conversionErrorsCount;

        private int maxFileLength;

        private int maxPresetTitleLength;

        private bool autoTitle;

        private bool windowResizable;

        private int autoTitleMaxLength;

        private IList<Control> m_ConversionControls;

        private IContainer components;

        #region Win controls

        #region Win controls

        private System.Windows.Forms.TextBox txtOutputFolder;
        private System.Windows.Forms.Button tbBrowseOutput;
        private System.Windows.Forms.Button buttonSettings;
        private FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private SkinListView fileListViewFiles;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button btnMoveUp;
        private Button btnCancel;
        private Button btnConvert;
        private Button btnMoveDown;
        private Label SourceFilesLbl;
        private Label OutputFolderLbl;
        private ContextMenuStrip fileListPopupMenu;
        private ToolStripMenuItem toolStripMenuItemRemove;
        private ToolStripMenuItem toolStripMenuItemSelectAll;
        private ToolStripMenuItem toolStripMenuItemClearAll;
        private ToolStripMenuItem toolStripMenuItemAddFiles;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemAbout;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem toolStripMenuItemMoveUp;
        private OpenFileDialog openFileDialog2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemRemoveSelected;
        private ComboBox cbQualityList;
        private DoubleCombo dcPresets;
        private Button btnPresetList;
        private Button btnSubTitles;
        private Button btnApplyTags;
        private Timer updateTimer;
        private Button btnCodecs;
        private Label lbNameTemplate;
        private Label OutputFormatLbl;
        private ToolStripMenuItem toolStripMenuItemRenameTitle;
        private ToolTip m_ToolTip;
        private Timer dragTimer;
        private ToolStripMenuItem toolStripMenuAudioOutput;
        private ToolStripSeparator tsMetadata;
        private ToolStripSeparator toolStripSeparatorSorting;
        private ToolStripMenuItem toolStripMenuItemSortBySourceOrdering;
        private ToolStripMenuItem toolStripMenuItemSortByDateAdded;
        #endregion

        #endregion

        /// <summary>
        /// Builds the form on top of base.Init, then loads settings and extender.
        /// </summary>
        public override void Init(bool configurationRequired)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Application Started");
            base.Init(configurationRequired);
            Icon = FreeVideoToApp.Properties.Resources.FormIcon;
            this.Text = controller.PropMan[App_Title_PN];
            // m_PresetCollection must be set after base.Init. Without it startup stops with an
            // InitException.
            if (m_PresetCollection == null)
            {
                throw new InitException("No configuration file found");
            }
            if (Log != null)
            {
                LoadSettings();
            }
            this.draggingInProgress = true;
            if (Log.IsTraceEnabled)
                Log.Trace("Application initialized");
        }        

        void LoadSettings()
        {
            this.m_AppExtender = (propman.GetCodeObject("Main.InputExtDecoder") as IAppExtender);
            GetProvider();
            // Without an extender a DummyExtender is used, so later DoAction and Get calls need no
            // null checks.
            if (this.m_AppExtender == null)
                this.m_AppExtender = new DummyExtender();

            LoadConfiguration();

            GetProvider().AddStorableValue(Defs.PN.LastPresetIndex, 0);
            GetProvider().AddStorableValue(Defs.PN.LastCategoryIndex, 0);

            // Only a real extender is initialized.
            if (!(this.m_AppExtender is DummyExtender))
            {
                if (Log.IsTraceEnabled)
                    Log.Trace("Initializing application extender");
                this.m_AppExtender.Init(Log, this, locMgr, GetProvider(), appRegKey);
            }

            this.txtOutputFolder.ReadOnly = true;

            string outputFolder = registry.GetValue(Defs.PN.LastOutputFolder.ToString(), appPersonalProfileDir);
            // Keeps a trailing backslash on the folder, so "C:\Out" becomes "C:\Out\".
            if (!outputFolder.EndsWith("\\"))
                outputFolder = outputFolder + "\\";
            // The profile folder is written as the default only when no last output folder is
            // stored yet.
            if (!registry.IsValueExists(Defs.PN.LastOutputFolder.ToString()))
                GetProvider().Set(Defs.PN.LastOutputFolder, appPersonalProfileDir);

            this.txtOutputFolder.Text = outputFolder;
            // Runs the change handler before GetOutputFolder is stored as the default below.
            txtOutputFolder_TextChanged(this.txtOutputFolder, new EventArgs());
            GetProvider().AddStorableValue(Defs.PN.LastOutputFolder, GetOutputFolder());

            this.m_RegProvider = new PropsProvider(new RegistryPropsReader(appRegKey));
            this.m_RegProvider.AddStorableValue(Defs.PN.CreateITunesPlaylist, 1);
            this.m_RegProvider.AddStorableValue(Defs.PN.ShutDown, 0);
            this.m_RegProvider.AddStorableValue(Defs.PN.CurrentTheme, DefaultThemeId);
        }

        /// <summary>
        /// Applies the theme, culture, column widths and frame, then enables controls, loads
        /// presets and hands the progress form to the extender.
        /// </summary>
        private void Main_Shown(object sender, EventArgs e)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Form Shown");

            this.currentTheme = registry.GetValue(CurrentTheme_RN, DefaultThemeId);
            bool themeLoaded = false;
            if (availableThemes.Contains(this.currentTheme))
                themeLoaded = themeLoader.Load(this.currentTheme);

            if (Log.IsTraceEnabled)
                Log.Trace("Theme loaded");

            this.m_AppExtender.DoAction(Defs.ACT.ModifyForm, this, null, this.themeLoader);

            this.cbQualityList.SelectedIndexChanged += this.cbQualityList_SelectedIndexChanged;

            locMgr.ApplyCultureForAll(null);            

            // Sizes the duration column to 1.3 times the width of "00:00:00" in the list font, so
            // a 50 px measurement gives 65 px. The name column gets the rest, less 4 px.
            this.columnHeader2.Width = (int)(this.fileListViewFiles.CreateGraphics().MeasureString("00:00:00", this.fileListViewFiles.Font).Width * 1.3);
            this.columnHeader1.Width = this.fileListViewFiles.Width - columnHeader2.Width - 4;          

            // Adjust runs only if the frame was initialized, either earlier or by the Init call
            // just above.
            if (!m_FormFrame.Initialized)
                m_FormFrame.Init(this);

            if (m_FormFrame.Initialized)
                m_FormFrame.Adjust(themeLoader.IsBorderless, true);

            // The default theme is tried only when the stored theme is unavailable or failed to
            // load. If that fails too, SetTheme is not called.
            if (themeLoaded)
            {
                SetTheme(true);
            }
            else if (availableThemes.Contains(DefaultThemeId))
            {
                if (themeLoader.Load(DefaultThemeId))
                    SetTheme(true);
            }

            this.EnableConversionControls(true);

            // Presets are set up after the quality list handler is attached.
            this.InitPresets();

            if (GetProgressForm() != null)
            {
                if (Log.IsTraceEnabled)
                    Log.Trace("Setting progress form");
                this.m_AppExtender.DoAction(Defs.ACT.SetProgressForm, this, GetProgressForm(), null);
            }

            if (Log.IsTraceEnabled)
                Log.Trace("Form Shown finished");
        }

        /// <summary>
        /// Notifies the extender, then hides the popup menu items it names.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            string[] arrayItemNames;

            if (Log.IsTraceEnabled)
                Log.Trace("Notifying extender");

            this.m_AppExtender.DoAction(Defs.ACT.OnShown, this, null, null);

            object itemsToHide = this.m_AppExtender.Get(Defs.PN.ItemsToHide);
            if (itemsToHide != null)
            {
                // ItemsToHide is a '|'-separated list of item names. Names are matched exactly and
                // case-sensitively against the popup menu items, and unknown names are ignored.
                arrayItemNames = ((string)itemsToHide).Split(new char[] { '|' });
                foreach (string name in arrayItemNames)
                {
                    foreach (ToolStripItem item in this.fileListPopupMenu.Items)
                    {
                        if (item.Name.Equals(name))
                        {
                            item.Visible = false;
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Replaces the caller's list contents with the command-line arguments, in their given
        /// order.
        /// </summary>
        void CollectFiles(IList<string> files)
        {
            List<string> fileList = new List<string>();
            // Environment.GetCommandLineArgs puts the program path at index 0, so copying starts
            // at 1; with no arguments the list stays empty.
            fileList.InsertRange(0, Environment.GetCommandLineArgs());

            files.Clear();
            for (int i = 1; i < fileList.Count; i++)
                files.Add(fileList[i]);
        }

        private void OpenCommandLineFiles(object sender, EventArgs e)
        {
            // Runs only while m_bMenuOpened is set and clears it first, so each time the flag is
            // set the command line is handled once.
            if (!this.m_bMenuOpened)
                return;

            this.m_bMenuOpened = false;

            List<String> files = new List<String>();
            CollectFiles(files);

            // Here m_bCancel means arguments were given; it alone decides whether conversion
            // starts at the end, even if no path turned out to exist.
            this.m_bCancel = files.Count > 0;

            try
            {
                foreach (string file in files)
                {
                    // Paths that do not exist are skipped. An exception from AddItemToList ends
                    // the adding of the remaining files without reaching the caller.
                    if (File.Exists(file))
                        AddItemToList(file);
                }
            }
            catch
            {
            }

            // Selects the last item so the most recently added file is highlighted.
            if (this.fileListViewFiles.Items.Count > 0)
                this.fileListViewFiles.Items[this.fileListViewFiles.Items.Count - 1].Selected = true;

            this.m_FormFrame.Update();

            if (!this.m_bCancel)
                return;

            btnConvert_Click(null, null);
        }
    }
}
