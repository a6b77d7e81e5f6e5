/*
 * The main window of a media converter: it loads settings and an optional extender, builds the
 * form, fills a file list and hands the chosen rows to the converter. Init runs base setup,
 * requires presetCollection, then calls LoadSettings. LoadSettings sets appExtender, which
 * Main_Load and OnFormShown use afterwards, so Init must come before the form loads. Each list row
 * is keyed by the file's full path and carries a ConversionItem in its Tag. CreateListOfFiles
 * gives those items the selected preset and an output name, and StartConversion passes them to
 * AVConverterInstance. OpenCommandLineFiles, guarded by commandLinePending, adds the files named
 * on the command line and starts conversion when any argument was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace FreeVideoToApp
{
    public sealed partial class Main : DvsMain
    {
        /// <summary>
        /// True when at least one argument followed the program path; set by OpenCommandLineFiles
        /// to decide whether conversion starts on its own.
        /// </summary>
        private bool commandLineFilesGiven;
        private PresetCollection presetCollection;
        private IAVConverter avConverter;
        private IMediaTagsWriter tagsWriter;
        private IAppExtender appExtender;
        /// <summary>
        /// Set to true at the end of Init and cleared by OpenCommandLineFiles before that method
        /// does any work.
        /// </summary>
        private bool commandLinePending;
        private object conversionInProgress;
        private ResourceManager m_AppResources;
        private ResourceManager stringResources;

        public static readonly string iTunesPlaylistEnabled_PN;

        private FormProgress progressForm;
        private OptionsForm optionsForm;

        private NameFormatForm nameFormatForm;
        private TagsForm tagsForm;

        private IPresetEditor presetEditor;

        private AudioFilePlayer filePlayer;
        private IProgressDlg progressDialog;
        /// <summary>
        /// Built in LoadSettings over the registry key appRegKey, with defaults: playlist creation
        /// on (1), shutdown off (0) and the default theme.
        /// </summary>
        private PropsProvider optionsProvider;
        private PropsProvider presetEditorProvider;
        private PropsProvider tagsProvider;
        private IList<ConversionItem> conversionItems;
        private FormFrame formFrame;

        private string m_CommandLine;

        private ToolTip presetEditorToolTip;

        private bool conversionSupportInitialized;

        private int conversionErrorsCount;

        private int maxFileLength;

        private int maxPresetTitleLength;

        private bool autoTitle;

        private bool windowResizable;

        private int autoTitleMaxLength;

        private IList<Control> relocatedControls;

        // Close when done, no visual styles, presets repaired once, beep at 100 %.
        private bool closeWhenDone;
        private bool noVisualStyles;
        private bool presetsRepaired;
        private bool beepAtCompletion;

        // Closing animation steps and target, and the single selected row.
        private int animationElapsed;
        private int animationTarget;
        private int singleSelectedIndex;

        // The activation value: stays null, the licence stand-in answers unpaid.
        private string sehr88ZOo4;

        /// <summary>
        /// Cache for GetPlayImage, filled on the first call and returned on every later call.
        /// </summary>
        private Image playImage;

        private IContainer components;

        #region Win controls

        #region Win controls

        private System.Windows.Forms.TextBox outputFolderBox;
        private System.Windows.Forms.Button browseOutputButton;
        private System.Windows.Forms.Button optionsButton;
        private FolderBrowserDialog outputFolderDialog;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.OpenFileDialog addFilesDialog;
        private SkinListView fileListView;
        private ColumnHeader nameColumn;
        private ColumnHeader durationColumn;
        private Button moveUpButton;
        private Button removeButton;
        private Button convertButton;
        private Button moveDownButton;
        private Label sourceFilesLabel;
        private Label outputFolderLabel;
        private ContextMenuStrip fileListMenu;
        private ToolStripMenuItem loadListMenuItem;
        private ToolStripMenuItem selectAllMenuItem;
        private ToolStripMenuItem clearAllMenuItem;
        private ToolStripMenuItem addFilesMenuItem;
        private ToolStripSeparator tagsSeparator;
        private ToolStripSeparator selectAllSeparator;
        private ToolStripMenuItem saveListMenuItem;
        private SaveFileDialog saveListDialog;
        private ToolStripMenuItem playMenuItem;
        private OpenFileDialog loadListDialog;
        private ToolStripSeparator addFilesSeparator;
        private ToolStripMenuItem removeSelectedMenuItem;
        private ComboBox categoryCombo;
        private DoubleCombo presetCombo;
        private Button presetsButton;
        private Button addFilesButton;
        private Button tagsButton;
        private Timer animationTimer;
        private Button nameFormatButton;
        private Label presetLabel;
        private Label categoryLabel;
        private ToolStripMenuItem tagsMenuItem;
        private ToolTip buttonToolTip;
        private Timer refreshTimer;
        private ToolStripMenuItem audioTrackMenuItem;
        private ToolStripSeparator playSeparator;
        private ToolStripSeparator audioTrackSeparator;
        private ToolStripMenuItem otherProgramMenuItem;
        private ToolStripMenuItem preferencesMenuItem;
        #endregion

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Main()
        {
            InitializeComponent();
            // Main_Load calls Init on this adjuster only while it is not yet initialized, and
            // calls Adjust only once it is.
            this.formFrame = new LayoutAdjuster();
            this.filePlayer = new AudioFilePlayer();
        }

        public override void Init(bool configurationRequired)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Application Started");
            base.Init(configurationRequired);
            // The same string resources are later read by the conversion summary text getters.
            this.stringResources = StrResources;
            Icon = FreeVideoToApp.Properties.Resources.FormIcon;
            // The title comes from the property manager under App_Title_PN, the same key
            // GetProgressCaption reads.
            this.Text = controller.PropMan[App_Title_PN];
            // presetCollection must be set after base.Init. Without it startup stops with an
            // InitException.
            if (presetCollection == null)
            {
                throw new InitException("No configuration file found");
            }
            if (Log != null)
            {
                // Settings, including appExtender and optionsProvider, are loaded only when Log is
                // set.
                LoadSettings();
            }
            this.conversionSupportInitialized = true;
            // Set once, so the first activation opens the command-line files.
            this.commandLinePending = true;
            if (Log.IsTraceEnabled)
                Log.Trace("Application initialized");
        }        

        void LoadSettings()
        {
            // The extender is looked up as the code object "Main.InputExtDecoder". A missing
            // object, or one that is not an IAppExtender, gives null here and is replaced by a
            // DummyExtender, so later DoAction and Get calls need no null check.
            this.appExtender = (propman.GetCodeObject("Main.InputExtDecoder") as IAppExtender);
            GetProvider();
            if (this.appExtender == null)
                this.appExtender = new DummyExtender();

            LoadConfiguration();

            // The last preset and category indices are registered with a default of 0, so a first
            // run starts at the first entry.
            GetProvider().AddStorableValue(Defs.PN.LastPresetIndex, 0);
            GetProvider().AddStorableValue(Defs.PN.LastCategoryIndex, 0);

            // Only a real extender is initialized, and it receives the logger, this form, the
            // localization manager, the provider and the registry key.
            if (!(this.appExtender is DummyExtender))
            {
                if (Log.IsTraceEnabled)
                    Log.Trace("Initializing application extender");
                this.appExtender.Init(Log, this, locMgr, GetProvider(), appRegKey);
            }

            // The box cannot be typed into, so the folder changes through the browse dialog, which
            // calls folderTextField_Leave itself.
            this.outputFolderBox.ReadOnly = true;

            // The folder defaults to the personal profile directory. A trailing backslash is
            // added, so C:\Out becomes C:\Out\ and a file name can be appended directly.
            string outputFolder = registry.GetValue(Defs.PN.LastOutputFolder.ToString(), appPersonalProfileDir);
            if (!outputFolder.EndsWith("\\"))
                outputFolder = outputFolder + "\\";
            // On the first run the profile directory is stored as the last folder, without the
            // added backslash.
            if (!registry.IsValueExists(Defs.PN.LastOutputFolder.ToString()))
                GetProvider().Set(Defs.PN.LastOutputFolder, appPersonalProfileDir);

            this.outputFolderBox.Text = outputFolder;
            // Runs the change handler before GetSelectedOutputPath is stored as the default below.
            folderTextField_Leave(this.outputFolderBox, new EventArgs());
            GetProvider().AddStorableValue(Defs.PN.LastOutputFolder, GetSelectedOutputPath());

            this.optionsProvider = new PropsProvider(new RegistryPropsReader(appRegKey));
            this.optionsProvider.AddStorableValue(Defs.PN.CreateITunesPlaylist, 1);
            this.optionsProvider.AddStorableValue(Defs.PN.ShutDown, 0);
            this.optionsProvider.AddStorableValue(Defs.PN.CurrentTheme, DefaultThemeId);
        }

        private void Main_Load(object sender, EventArgs e)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Form Shown");

            // The refresh timer starts before InitializeControls runs.
            StartTimer(refreshTimer);
            InitializeControls();

            // The saved theme is loaded only if it is among the available themes; otherwise
            // themeLoaded stays false and the default theme is tried further down.
            this.currentTheme = registry.GetValue(CurrentTheme_RN, DefaultThemeId);
            bool themeLoaded = false;
            if (availableThemes.Contains(this.currentTheme))
                themeLoaded = themeLoader.Load(this.currentTheme);

            if (Log.IsTraceEnabled)
                Log.Trace("Theme loaded");

            // The extender may modify the form and receives the theme loader for that.
            this.appExtender.DoAction(Defs.ACT.ModifyForm, this, null, this.themeLoader);

            // The category handler is attached after the extender's ModifyForm action.
            this.categoryCombo.SelectedIndexChanged += this.qualityBox_SelectedIndexChanged;

            locMgr.ApplyCultureForAll(null);            

            // The duration column is 1.3 times the width of "00:00:00" in the list's font. For
            // example, a measured 50 pixels gives 65.
            using (Graphics listGraphics = this.fileListView.CreateGraphics())
                this.durationColumn.Width = (int)(listGraphics.MeasureString("00:00:00", this.fileListView.Font).Width * 1.3);
            // The name column takes the rest minus 4 pixels. For example, a 400 pixel list with a
            // 65 pixel duration column leaves 331.
            this.nameColumn.Width = this.fileListView.Width - durationColumn.Width - 4;          

            if (!formFrame.Initialized)
                formFrame.Init(this);

            if (formFrame.Initialized)
                formFrame.Adjust(themeLoader.IsBorderless, true);

            // When the saved theme did not load, the default theme is applied only if it exists
            // and loads; if neither loads, SetTheme is not called.
            if (themeLoaded)
            {
                SetTheme(true);
            }
            else if (availableThemes.Contains(DefaultThemeId))
            {
                if (themeLoader.Load(DefaultThemeId))
                    SetTheme(true);
            }

            // Conversion controls are enabled, and their button states refreshed, before the
            // preset lists are filled.
            this.EnableConversionControls(true);

            this.PopulatePresets();

            // The progress form is handed to the extender only when one exists.
            if (FormProgress != null)
            {
                if (Log.IsTraceEnabled)
                    Log.Trace("Setting progress form");
                this.appExtender.DoAction(Defs.ACT.SetProgressForm, this, FormProgress, null);
            }

            if (Log.IsTraceEnabled)
                Log.Trace("Form Shown finished");
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            string[] arrayItemNames;

            if (Log.IsTraceEnabled)
                Log.Trace("Notifying extender");

            // The extender is told the form is shown before it is asked which menu items to hide.
            this.appExtender.DoAction(Defs.ACT.OnShown, this, null, null);

            // ItemsToHide is a '|'-separated list of menu item names. For example,
            // "playMenuItem|tagsMenuItem" hides those two items. Matching is exact and
            // case-sensitive, covers only the top-level items of fileListMenu, and names that
            // match nothing are ignored.
            object itemsToHide = this.appExtender.Get(Defs.PN.ItemsToHide);
            if (itemsToHide != null)
            {
                arrayItemNames = ((string)itemsToHide).Split(new char[] { '|' });
                foreach (string name in arrayItemNames)
                {
                    foreach (ToolStripItem item in this.fileListMenu.Items)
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
        /// Element 0 of the command-line arguments is the program itself and is skipped. For
        /// example, [app.exe, a.mp4, b.avi] yields [a.mp4, b.avi]. The target list is cleared
        /// first, so earlier contents never remain.
        /// </summary>
        void CollectFiles(IList<string> files)
        {
            List<string> fileList = new List<string>();
            fileList.InsertRange(0, Environment.GetCommandLineArgs());

            files.Clear();
            for (int i = 1; i < fileList.Count; i++)
                files.Add(fileList[i]);
        }

        private void OpenCommandLineFiles(object sender, EventArgs e)
        {
            // Runs only while the flag is set and clears it first, so each time it is set the
            // command line is handled once.
            if (!this.commandLinePending)
                return;

            this.commandLinePending = false;

            List<String> files = new List<String>();
            CollectFiles(files);

            // Whether arguments were given alone decides whether conversion starts at the end, even
            // if no path turned out to exist.
            this.commandLineFilesGiven = files.Count > 0;

            // Paths that do not exist are skipped silently. The first exception, such as a
            // duplicate or a non-media file, ends the loop without a message, and files added
            // before it stay in the list.
            try
            {
                foreach (string file in files)
                {
                    if (File.Exists(file))
                        AddItemToList(file);
                }
            }
            catch
            {
            }

            // The last row is selected, whether it came from this command line or was already in
            // the list.
            if (this.fileListView.Items.Count > 0)
                this.fileListView.Items[this.fileListView.Items.Count - 1].Selected = true;

            this.formFrame.Update();

            if (!this.commandLineFilesGiven)
                return;

            // Conversion starts with no sender or event arguments.
            ConvertClicked(null, null);
        }

        /// <summary>
        /// Adds a row for the file: its name, its duration, and its conversion item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddItemToList(string path)
        {
            // Rows are keyed by full path, so adding the same path twice throws AlreadyExist
            // before the file is read.
            if (this.fileListView.Items.ContainsKey(path))
                throw new FileAdditionException(FileAdditionException.ErrorTypeEnum.AlreadyExist, path);

            // A file whose track set cannot be read (null) is rejected as NotMedia.
            TrackSet tracks = TrackSet.Read(path);
            if (tracks == null)
                throw new FileAdditionException(FileAdditionException.ErrorTypeEnum.NotMedia, path);

            ListViewItem item = new ListViewItem(Path.GetFileName(path));
            // The full path as Name is the key that ContainsKey here and in KeepEditedItems look
            // up.
            item.Name = path;
            item.Tag = new ConversionItem(path, tracks);
            // The duration is shown as hours, minutes and seconds. For example, 1 h 2 min 3 s
            // becomes "01:02:03".
            item.SubItems.Add(tracks.Duration.ToString(@"hh\:mm\:ss"));
            this.fileListView.Items.Add(item);

            if (Log.IsTraceEnabled)
                Log.Trace("Added " + path);
        }

        /// <summary>
        /// The rows' conversion items (all, or the selected ones) with the selected preset and
        /// their output names in the output folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ConversionItem> CreateListOfFiles(bool selectedOnly)
        {
            List<ConversionItem> items = new List<ConversionItem>();
            // Both collections are non-generic, so they are cast to IEnumerable to share one loop.
            foreach (ListViewItem row in selectedOnly ? (IEnumerable)this.fileListView.SelectedItems : this.fileListView.Items)
            {
                // The item is the object held in the row's Tag, so the preset and output name set
                // below remain on the row.
                ConversionItem item = (ConversionItem)row.Tag;
                item.Preset = GetSelectedPreset();
                // The output name is the output folder, then the name built from the item's file
                // name, then the preset's extension. With no preset selected, the extension is "".
                item.OutFileName = GetSelectedOutputPath() + NameFormatForm.MakeFileName(item.FileName) + GetSelectedExtension();
                items.Add(item);
            }
            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartConversion(IList<ConversionItem> items)
        {
            AVConverterInstance.Start(items);
        }

        /// <summary>
        /// The conversion item of the single selected row, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ConversionItem GetSelectedConversionItem()
        {
            // Returns null for no selection or several selected rows, and also when the Tag is not
            // a ConversionItem.
            if (this.fileListView.SelectedItems.Count != 1)
                return null;
            return this.fileListView.SelectedItems[0].Tag as ConversionItem;
        }

        /// <summary>
        /// The audio track menu is offered for a single file with more than one track.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTrackMenu()
        {
            ConversionItem item = GetSelectedConversionItem();
            // For example, one selected file with two tracks enables the menu, while one track or
            // several selected rows disable it.
            this.audioTrackMenuItem.Enabled = item != null && ((TrackSet)item.TrackSet).Tracks.Count > 1;
        }

        /// <summary>
        /// Stops the preview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopMenuItemClicked(object sender, EventArgs e)
        {
            // Closing the player also unchecks Play and puts its play icon back.
            this.filePlayer.Close();
            this.playMenuItem.Checked = false;
            this.playMenuItem.Image = GetPlayImage();
        }

        /// <summary>
        /// A play triangle, drawn once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Image GetPlayImage()
        {
            if (this.playImage == null)
            {
                // A 16 by 16 bitmap with a green triangle at (4,2), (13,8) and (4,14). The same
                // instance is returned on every call.
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.FillPolygon(Brushes.Green, new Point[] { new Point(4, 2), new Point(13, 8), new Point(4, 14) });
                this.playImage = bitmap;
            }
            return this.playImage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableConversionControls(bool enable)
        {
            // These six controls are switched together. When enabling, UpdateButtonsState then
            // sets the buttons' individual states.
            foreach (Control control in new Control[] { this.convertButton, this.categoryCombo, this.presetCombo, this.presetsButton, this.outputFolderBox, this.browseOutputButton })
                control.Enabled = enable;
            if (enable)
                UpdateButtonsState();
        }

        /// <summary>
        /// Browse for the output folder: the choice goes into the folder box as an edit, which
        /// folderTextField_Leave checks and stores.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BrowseOutputFolderClicked(object sender, EventArgs e)
        {
            // The dialog opens at the folder currently in the box.
            this.outputFolderDialog.SelectedPath = this.outputFolderBox.Text;
            if (this.outputFolderDialog.ShowDialog(this) != DialogResult.OK)
                return;

            this.outputFolderBox.Text = this.outputFolderDialog.SelectedPath;
            this.outputFolderBox.Tag = true;
            folderTextField_Leave(this.outputFolderBox, EventArgs.Empty);
        }

        /// <summary>
        /// The selected preset, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Preset GetSelectedPreset()
        {
            // Null when nothing is selected or the selected entry is not a CustomListItem holding
            // a Preset.
            CustomListItem<CustomListItemRow> item = this.presetCombo.SelectedItem as CustomListItem<CustomListItemRow>;
            return item == null ? null : item.Object as Preset;
        }

        /// <summary>
        /// The output extension of the selected preset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSelectedExtension()
        {
            // Returns "" when no preset is selected.
            return GetSelectedPreset() == null ? "" : GetSelectedPreset().Extension;
        }

        /// <summary>
        /// Selects the preset's category, then the preset with its title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectPreset(Preset preset)
        {
            // The category is selected first, and the loop then scans presetCombo as it stands
            // after that change. If several entries match category and title, the last one wins;
            // if none match, the preset selection is left as it was.
            this.categoryCombo.SelectedIndex = GetCategoryIndex(preset.Category);
            for (int i = 0; i < this.presetCombo.Items.Count; i++)
            {
                Preset item = (this.presetCombo.Items[i] as CustomListItem<CustomListItemRow>).Object as Preset;
                if (item.Category == preset.Category && item.Title == preset.Title)
                    this.presetCombo.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Keeps the items with their edited tags on their rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeepEditedItems(IList<ConversionItem> items)
        {
            // Items are matched to rows by FileName as the row key. Items whose row has been
            // removed in the meantime are dropped.
            foreach (ConversionItem item in items)
            {
                if (this.fileListView.Items.ContainsKey(item.FileName))
                    this.fileListView.Items[item.FileName].Tag = item;
            }
        }

        /// <summary>
        /// Whether iTunes is installed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsITunesInstalled()
        {
            // True when the iTunes key exists under HKEY_LOCAL_MACHINE. OpenSubKey returns null
            // for a missing key, and the key is disposed after the check.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Apple Computer, Inc.\\iTunes"))
                return key != null;
        }

        /// <summary>
        /// The progress window's caption: the program's title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetProgressCaption()
        {
            return propman[App_Title_PN];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetAllFilesFailedText()
        {
            // Each summary text is read from the string resources. ResourceManager.GetString
            // returns null for a missing name.
            return StrResources.GetString("strAllFilesFailed");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSomeFilesFailedText()
        {
            return StrResources.GetString("strSomeFilesFailed");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetConversionSucceededText()
        {
            return StrResources.GetString("strConversionSucceeded");
        }

        /// <summary>
        /// The number of files, for the error summary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetFileCount()
        {
            // Counts every row in the list, not only the selected ones.
            return this.fileListView.Items.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OptionsForm GetOptionsForm()
        {
            return OptionsForm;
        }
    }
}
