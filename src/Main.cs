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
        private bool m_bCancel;
        private PresetCollection B44rOk62VA;
        private IAVConverter JfQrLkiwCN;
        private IMediaTagsWriter Mmkr46kGPH;
        private IAppExtender xY6rnowg28;
        private bool m_bMenuOpened;
        private object conversionInProgress;
        private ResourceManager m_AppResources;
        private ResourceManager UQnrEP3cnv;

        public static readonly string iTunesPlaylistEnabled_PN;

        private FormProgress Grsrcjk82h;
        private OptionsForm eSxrZb8T5a;

        private NameFormatForm d0NrhcEsDB;
        private TagsForm n;

        private IPresetEditor n0grvFsfJo;

        private AudioFilePlayer jLgrag3Pr1;
        private IProgressDlg soWr6SPKrs;
        private PropsProvider gPgr7qNCJN;
        private PropsProvider NEUr33c9JV;
        private PropsProvider p;
        private IList<ConversionItem> aycrk6dSRv;
        private FormFrame Ov4rep36Vp;

        private string m_CommandLine;

        private ToolTip q;

        private bool BUYroxTI0h;

        private int conversionErrorsCount;

        private int maxFileLength;

        private int maxPresetTitleLength;

        private bool autoTitle;

        private bool windowResizable;

        private int autoTitleMaxLength;

        private IList<Control> Lp7rdEq5EK;

        // Close when done, no visual styles, presets repaired once, beep at 100 %.
        private bool CZCrq5M7ik;
        private bool terrMycqZH;
        private bool s;
        private bool y0yrpIPyJZ;

        // Closing animation steps and target, and the single selected row.
        private int gMYrB0ZT4S;
        private int r;
        private int t;

        // The activation value: stays null, the licence stand-in answers unpaid.
        private string sehr88ZOo4;

        private Image playImage;

        private IContainer W0kruuBtk3;

        #region Win controls

        #region Win controls

        private System.Windows.Forms.TextBox oRZrS9bffy;
        private System.Windows.Forms.Button bHnrHcD1LU;
        private System.Windows.Forms.Button tu3gnNs5Oc;
        private FolderBrowserDialog plDrYMjrmH;
        private System.Windows.Forms.Button WJXrbb3Q8Z;
        private System.Windows.Forms.OpenFileDialog uWKrs8IpWX;
        private SkinListView NafrKYLxxV;
        private ColumnHeader u;
        private ColumnHeader GJnriWUojd;
        private Button hiugOeNZQ8;
        private Button v;
        private Button v0ArjKP2n2;
        private Button KfcgLqaM8s;
        private Label rjCgxGC2oB;
        private Label TMKgrL69ft;
        private ContextMenuStrip kEjggYEmL3;
        private ToolStripMenuItem sm6g8iRPxs;
        private ToolStripMenuItem Q1LgRKrERZ;
        private ToolStripMenuItem NP2gVnV67c;
        private ToolStripMenuItem tD0gNNiVIL;
        private ToolStripSeparator BNZgCxXmHF;
        private ToolStripSeparator aa;
        private ToolStripMenuItem y;
        private SaveFileDialog PXbgTO3gs9;
        private ToolStripMenuItem CtjgcK2Wb9;
        private OpenFileDialog z;
        private ToolStripSeparator x;
        private ToolStripMenuItem KJdglpId39;
        private ComboBox LFfg5fnxZV;
        private DoubleCombo WKtgfGJhLh;
        private Button D5wgq3fcnA;
        private Button qWmrmTHUHc;
        private Button w;
        private Timer V5mg4HYDVp;
        private Button BUcrwxRmRb;
        private Label g66g00JQM6;
        private Label aXHgWjbSnk;
        private ToolStripMenuItem mWfgPHkxHr;
        private ToolTip e4RgF8EaGc;
        private Timer fwHgEWoNtI;
        private ToolStripMenuItem ab;
        private ToolStripSeparator lF8ghs0UUQ;
        private ToolStripSeparator XqIgZCokq1;
        private ToolStripMenuItem tEJgGuTECY;
        private ToolStripMenuItem g4tgvYjq6M;
        #endregion

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Main()
        {
            InitializeComponent();
            this.Ov4rep36Vp = new LayoutAdjuster();
            this.jLgrag3Pr1 = new AudioFilePlayer();
        }

        /// <summary>
        /// Builds the form on top of base.Init, then loads settings and extender.
        /// </summary>
        public override void Init(bool configurationRequired)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Application Started");
            base.Init(configurationRequired);
            this.UQnrEP3cnv = StrResources;
            Icon = FreeVideoToApp.Properties.Resources.FormIcon;
            this.Text = controller.PropMan[App_Title_PN];
            // B44rOk62VA must be set after base.Init. Without it startup stops with an
            // InitException.
            if (B44rOk62VA == null)
            {
                throw new InitException("No configuration file found");
            }
            if (Log != null)
            {
                LoadSettings();
            }
            this.BUYroxTI0h = true;
            // Set once, so the first activation opens the command-line files.
            this.m_bMenuOpened = true;
            if (Log.IsTraceEnabled)
                Log.Trace("Application initialized");
        }        

        void LoadSettings()
        {
            this.xY6rnowg28 = (propman.GetCodeObject("Main.InputExtDecoder") as IAppExtender);
            GetProvider();
            // Without an extender a DummyExtender is used, so later DoAction and Get calls need no
            // null checks.
            if (this.xY6rnowg28 == null)
                this.xY6rnowg28 = new DummyExtender();

            LoadConfiguration();

            GetProvider().AddStorableValue(Defs.PN.LastPresetIndex, 0);
            GetProvider().AddStorableValue(Defs.PN.LastCategoryIndex, 0);

            // Only a real extender is initialized.
            if (!(this.xY6rnowg28 is DummyExtender))
            {
                if (Log.IsTraceEnabled)
                    Log.Trace("Initializing application extender");
                this.xY6rnowg28.Init(Log, this, locMgr, GetProvider(), appRegKey);
            }

            this.oRZrS9bffy.ReadOnly = true;

            string outputFolder = registry.GetValue(Defs.PN.LastOutputFolder.ToString(), appPersonalProfileDir);
            // Keeps a trailing backslash on the folder, so "C:\Out" becomes "C:\Out\".
            if (!outputFolder.EndsWith("\\"))
                outputFolder = outputFolder + "\\";
            // The profile folder is written as the default only when no last output folder is
            // stored yet.
            if (!registry.IsValueExists(Defs.PN.LastOutputFolder.ToString()))
                GetProvider().Set(Defs.PN.LastOutputFolder, appPersonalProfileDir);

            this.oRZrS9bffy.Text = outputFolder;
            // Runs the change handler before GetSelectedOutputPath is stored as the default below.
            folderTextField_Leave(this.oRZrS9bffy, new EventArgs());
            GetProvider().AddStorableValue(Defs.PN.LastOutputFolder, GetSelectedOutputPath());

            this.gPgr7qNCJN = new PropsProvider(new RegistryPropsReader(appRegKey));
            this.gPgr7qNCJN.AddStorableValue(Defs.PN.CreateITunesPlaylist, 1);
            this.gPgr7qNCJN.AddStorableValue(Defs.PN.ShutDown, 0);
            this.gPgr7qNCJN.AddStorableValue(Defs.PN.CurrentTheme, DefaultThemeId);
        }

        /// <summary>
        /// Applies the theme, culture, column widths and frame, then enables controls, loads
        /// presets and hands the progress form to the extender.
        /// </summary>
        private void Main_Shown(object sender, EventArgs e)
        {
            if (Log.IsTraceEnabled)
                Log.Trace("Form Shown");

            q8vs2TgSKR4aLbAUInh(fwHgEWoNtI);
            InitializeControls();

            this.currentTheme = registry.GetValue(CurrentTheme_RN, DefaultThemeId);
            bool themeLoaded = false;
            if (availableThemes.Contains(this.currentTheme))
                themeLoaded = themeLoader.Load(this.currentTheme);

            if (Log.IsTraceEnabled)
                Log.Trace("Theme loaded");

            this.xY6rnowg28.DoAction(Defs.ACT.ModifyForm, this, null, this.themeLoader);

            this.LFfg5fnxZV.SelectedIndexChanged += this.qualityBox_SelectedIndexChanged;

            locMgr.ApplyCultureForAll(null);            

            // Sizes the duration column to 1.3 times the width of "00:00:00" in the list font, so
            // a 50 px measurement gives 65 px. The name column gets the rest, less 4 px.
            using (Graphics listGraphics = this.NafrKYLxxV.CreateGraphics())
                this.GJnriWUojd.Width = (int)(listGraphics.MeasureString("00:00:00", this.NafrKYLxxV.Font).Width * 1.3);
            this.u.Width = this.NafrKYLxxV.Width - GJnriWUojd.Width - 4;          

            // Adjust runs only if the frame was initialized, either earlier or by the Init call
            // just above.
            if (!Ov4rep36Vp.Initialized)
                Ov4rep36Vp.Init(this);

            if (Ov4rep36Vp.Initialized)
                Ov4rep36Vp.Adjust(themeLoader.IsBorderless, true);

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
            this.PopulatePresets();

            if (FormProgress != null)
            {
                if (Log.IsTraceEnabled)
                    Log.Trace("Setting progress form");
                this.xY6rnowg28.DoAction(Defs.ACT.SetProgressForm, this, FormProgress, null);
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

            this.xY6rnowg28.DoAction(Defs.ACT.OnShown, this, null, null);

            object itemsToHide = this.xY6rnowg28.Get(Defs.PN.ItemsToHide);
            if (itemsToHide != null)
            {
                // ItemsToHide is a '|'-separated list of item names. Names are matched exactly and
                // case-sensitively against the popup menu items, and unknown names are ignored.
                arrayItemNames = ((string)itemsToHide).Split(new char[] { '|' });
                foreach (string name in arrayItemNames)
                {
                    foreach (ToolStripItem item in this.kEjggYEmL3.Items)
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
            if (this.NafrKYLxxV.Items.Count > 0)
                this.NafrKYLxxV.Items[this.NafrKYLxxV.Items.Count - 1].Selected = true;

            this.Ov4rep36Vp.Update();

            if (!this.m_bCancel)
                return;

            ConvertClicked(null, null);
        }

        /// <summary>
        /// Adds a row for the file: its name, its duration, and its conversion item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddItemToList(string path)
        {
            if (this.NafrKYLxxV.Items.ContainsKey(path))
                throw new FileAdditionException(FileAdditionException.ErrorTypeEnum.AlreadyExist, path);

            TrackSet tracks = TrackSet.Read(path);
            if (tracks == null)
                throw new FileAdditionException(FileAdditionException.ErrorTypeEnum.NotMedia, path);

            ListViewItem item = new ListViewItem(Path.GetFileName(path));
            item.Name = path;
            item.Tag = new ConversionItem(path, tracks);
            item.SubItems.Add(tracks.Duration.ToString(@"hh\:mm\:ss"));
            this.NafrKYLxxV.Items.Add(item);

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
            foreach (ListViewItem row in selectedOnly ? (IEnumerable)this.NafrKYLxxV.SelectedItems : this.NafrKYLxxV.Items)
            {
                ConversionItem item = (ConversionItem)row.Tag;
                item.Preset = ah();
                item.OutFileName = GetSelectedOutputPath() + NameFormatForm.MakeFileName(item.FileName) + NlHkuLHyY();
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
            if (this.NafrKYLxxV.SelectedItems.Count != 1)
                return null;
            return this.NafrKYLxxV.SelectedItems[0].Tag as ConversionItem;
        }

        /// <summary>
        /// The audio track menu is offered for a single file with more than one track.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTrackMenu()
        {
            ConversionItem item = GetSelectedConversionItem();
            this.ab.Enabled = item != null && ((TrackSet)item.TrackSet).Tracks.Count > 1;
        }

        /// <summary>
        /// Stops the preview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopMenuItemClicked(object sender, EventArgs e)
        {
            this.jLgrag3Pr1.Close();
            this.CtjgcK2Wb9.Checked = false;
            this.CtjgcK2Wb9.Image = GetPlayImage();
        }

        /// <summary>
        /// A play triangle, drawn once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Image GetPlayImage()
        {
            if (this.playImage == null)
            {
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
            foreach (Control control in new Control[] { this.v0ArjKP2n2, this.LFfg5fnxZV, this.WKtgfGJhLh, this.D5wgq3fcnA, this.oRZrS9bffy, this.bHnrHcD1LU })
                control.Enabled = enable;
            if (enable)
                UpdateButtonsState();
        }

        /// <summary>
        /// Browse for the output folder: the choice goes into the folder box as an edit, which
        /// folderTextField_Leave checks and stores.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rO1rxmm5jb(object sender, EventArgs e)
        {
            this.plDrYMjrmH.SelectedPath = this.oRZrS9bffy.Text;
            if (this.plDrYMjrmH.ShowDialog(this) != DialogResult.OK)
                return;

            this.oRZrS9bffy.Text = this.plDrYMjrmH.SelectedPath;
            this.oRZrS9bffy.Tag = true;
            folderTextField_Leave(this.oRZrS9bffy, EventArgs.Empty);
        }

        /// <summary>
        /// The selected preset, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Preset ah()
        {
            CustomListItem<CustomListItemRow> item = this.WKtgfGJhLh.SelectedItem as CustomListItem<CustomListItemRow>;
            return item == null ? null : item.Object as Preset;
        }

        /// <summary>
        /// The output extension of the selected preset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string NlHkuLHyY()
        {
            return ah() == null ? "" : ah().Extension;
        }

        /// <summary>
        /// Selects the preset's category, then the preset with its title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tAjXL3MVB(Preset preset)
        {
            this.LFfg5fnxZV.SelectedIndex = GetCategoryIndex(preset.Category);
            for (int i = 0; i < this.WKtgfGJhLh.Items.Count; i++)
            {
                Preset item = (this.WKtgfGJhLh.Items[i] as CustomListItem<CustomListItemRow>).Object as Preset;
                if (item.Category == preset.Category && item.Title == preset.Title)
                    this.WKtgfGJhLh.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Keeps the items with their edited tags on their rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Do47RY19d(IList<ConversionItem> items)
        {
            foreach (ConversionItem item in items)
            {
                if (this.NafrKYLxxV.Items.ContainsKey(item.FileName))
                    this.NafrKYLxxV.Items[item.FileName].Tag = item;
            }
        }

        /// <summary>
        /// Whether iTunes is installed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsEIsMZbu()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Apple Computer, Inc.\\iTunes"))
                return key != null;
        }

        /// <summary>
        /// The progress window's caption: the program's title.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string l42a50rY32CG8ImQ2q3()
        {
            return propman[App_Title_PN];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string uRFJlumXqqsmWjQVaA()
        {
            return StrResources.GetString("strAllFilesFailed");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string cfU0NW58cCquBVCBRo()
        {
            return StrResources.GetString("strSomeFilesFailed");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string qrvgc29QCG6aBttqXf()
        {
            return StrResources.GetString("strConversionSucceeded");
        }

        /// <summary>
        /// The number of files, for the error summary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int RUhE42DHZ7fYJkXk9Z()
        {
            return this.NafrKYLxxV.Items.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OptionsForm kTZAAEKms()
        {
            return OptionsForm;
        }
    }
}
