// Replacement of the maker's DialogForms library: the progress window and the options, file-name format and tags dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    public enum ProgressColorKind { Current, Error }

    public enum ProgressDisplayMode { ProgressSimple, ProgressDetailed, Completed }

    /// <summary>A line of the progress window: a text in a colour, the in-progress marker or the success line.</summary>
    public class ProcessingString
    {
        public enum StringKind { Text, InProgress, Success }

        public ProcessingString(string text, Color color)
        {
            Kind = StringKind.Text;
            Text = text;
            Color = color;
        }

        public ProcessingString(StringKind kind)
        {
            Kind = kind;
            Text = kind == StringKind.Success ? "All files were converted successfully." : kind == StringKind.InProgress ? "..." : "";
            Color = kind == StringKind.Success ? Color.Green : Color.Black;
        }

        public string Text { get; private set; }
        public Color Color { get; private set; }
        public StringKind Kind { get; private set; }
    }

    public interface IProgressDlg
    {
        void SetProgress(int value);
        void SetTotalProgress(int value);
        void RemoveLastProcessString();
        void AddProcessString(ProcessingString s);
        Color GetColor(ProgressColorKind kind);
    }

    /// <summary>Shared settings of the dialogs.</summary>
    internal static class DialogSetup
    {
        public static void Init(Form form, string text, int width, int height)
        {
            form.Text = text;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
        }

        public static T Add<T>(Form form, T control, int x, int y, int width, int height, string text) where T : Control
        {
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            if (text != null)
                control.Text = text;
            form.Controls.Add(control);
            return control;
        }

        /// <summary>Adds OK and Cancel at the bottom right; OK closes by itself only when closeOnOk.</summary>
        public static Button AddOkCancel(Form form, bool closeOnOk)
        {
            int y = form.ClientSize.Height - 35;
            Button ok = Add(form, new Button(), form.ClientSize.Width - 170, y, 75, 25, "OK");
            Button cancel = Add(form, new Button(), form.ClientSize.Width - 87, y, 75, 25, "Cancel");
            if (closeOnOk)
                ok.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return ok;
        }
    }

    /// <summary>The progress window of a conversion: the processed files and the progress bars.</summary>
    public class FormProgress : LocalizableForm, IProgressDlg
    {
        public delegate void StopProgressHandler();

        public enum CommonIcons { Info, Error }

        private readonly StopProgressHandler stopHandler;
        private readonly ListView list;
        private readonly ProgressBar currentBar;
        private readonly ProgressBar totalBar;
        private readonly Label currentLabel;
        private readonly Label totalLabel;
        private readonly Button stopButton;
        private ProgressDisplayMode displayMode = ProgressDisplayMode.ProgressSimple;
        private string captionBase = "Progress";
        private bool completed;

        public FormProgress(StopProgressHandler stopHandler, Form owner)
        {
            this.stopHandler = stopHandler;
            Owner = owner;
            DialogSetup.Init(this, captionBase, 460, 300);
            list = DialogSetup.Add(this, new ListView(), 10, 10, 440, 150, null);
            list.View = View.Details;
            list.HeaderStyle = ColumnHeaderStyle.None;
            list.FullRowSelect = true;
            list.MultiSelect = false;
            list.Columns.Add("", 415);
            currentLabel = DialogSetup.Add(this, new Label(), 10, 170, 440, 16, "Current file:");
            currentBar = DialogSetup.Add(this, new ProgressBar(), 10, 188, 440, 18, null);
            totalLabel = DialogSetup.Add(this, new Label(), 10, 212, 440, 16, "Total:");
            totalBar = DialogSetup.Add(this, new ProgressBar(), 10, 230, 440, 18, null);
            stopButton = DialogSetup.Add(this, new Button(), 375, 263, 75, 25, "Stop");
            stopButton.Click += delegate { OnStop(); };
            DisplayMode = ProgressDisplayMode.ProgressSimple;
        }

        public bool ShowProgressInCaption { get; set; }

        public ProgressDisplayMode DisplayMode
        {
            get { return displayMode; }
            set
            {
                displayMode = value;
                if (value == ProgressDisplayMode.Completed)
                {
                    completed = true;
                    currentBar.Value = 100;
                    totalBar.Value = 100;
                }
                totalLabel.Visible = value != ProgressDisplayMode.ProgressSimple;
                totalBar.Visible = value != ProgressDisplayMode.ProgressSimple;
                stopButton.Text = value == ProgressDisplayMode.Completed ? "Close" : "Stop";
                UpdateCaption();
            }
        }

        public void ShowProgressForm(Form owner)
        {
            if (completed)
                Clear();
            if (!Visible)
                Show(owner);
            Activate();
        }

        public void HideAndClear()
        {
            Hide();
            Clear();
        }

        public void SetProgress(int value)
        {
            currentBar.Value = Math.Max(0, Math.Min(100, value));
            UpdateCaption();
        }

        public void SetTotalProgress(int value)
        {
            totalBar.Value = Math.Max(0, Math.Min(100, value));
            UpdateCaption();
        }

        public void RemoveLastProcessString()
        {
            if (list.Items.Count > 0)
                list.Items.RemoveAt(list.Items.Count - 1);
        }

        public void AddProcessString(ProcessingString s)
        {
            ListViewItem item = new ListViewItem(s.Text);
            item.ForeColor = s.Color;
            item.Tag = s;
            list.Items.Add(item);
            item.EnsureVisible();
        }

        public void AddProcessString(string text, CommonIcons icon, Color color)
        {
            AddProcessString(new ProcessingString((icon == CommonIcons.Error ? "Error: " : "Info: ") + text, color));
        }

        public Color GetColor(ProgressColorKind kind)
        {
            return kind == ProgressColorKind.Error ? Color.Red : Color.Black;
        }

        public void SetCaptionBase(string caption, bool refresh)
        {
            captionBase = caption ?? "";
            UpdateCaption();
            if (refresh)
                Refresh();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                OnStop();
            }
        }

        private void OnStop()
        {
            if (displayMode == ProgressDisplayMode.Completed)
                Hide();
            else if (stopHandler != null)
                stopHandler();
        }

        private void Clear()
        {
            completed = false;
            list.Items.Clear();
            currentBar.Value = 0;
            totalBar.Value = 0;
            UpdateCaption();
        }

        private void UpdateCaption()
        {
            int percent = displayMode == ProgressDisplayMode.ProgressDetailed ? totalBar.Value : currentBar.Value;
            Text = ShowProgressInCaption && displayMode != ProgressDisplayMode.Completed ? percent + "% " + captionBase : captionBase;
        }
    }

    /// <summary>The options dialog: theme, language, shutdown, iTunes playlist, version and updates.</summary>
    public class OptionsForm : LocalizableForm
    {
        private static readonly string[] LanguageNames = { "English", "Русский" };
        private static readonly string[] LanguageCodes = { "en", "ru" };

        private readonly ComboBox themeCombo;
        private readonly ComboBox languageCombo;
        private readonly CheckBox shutDownCheck;
        private readonly CheckBox iTunesCheck;
        private readonly Label versionLabel;

        public OptionsForm(Form owner)
        {
            Owner = owner;
            DialogSetup.Init(this, "Options", 380, 240);
            DialogSetup.Add(this, new Label(), 12, 15, 100, 20, "Theme:");
            themeCombo = DialogSetup.Add(this, new ComboBox(), 120, 12, 245, 21, null);
            themeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            DialogSetup.Add(this, new Label(), 12, 45, 100, 20, "Language:");
            languageCombo = DialogSetup.Add(this, new ComboBox(), 120, 42, 245, 21, null);
            languageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            languageCombo.Items.AddRange(LanguageNames);
            shutDownCheck = DialogSetup.Add(this, new CheckBox(), 12, 75, 355, 22, "Shut down the computer when conversion is done");
            iTunesCheck = DialogSetup.Add(this, new CheckBox(), 12, 102, 355, 22, "Create an iTunes playlist");
            versionLabel = DialogSetup.Add(this, new Label(), 12, 140, 200, 20, "Version:");
            Button update = DialogSetup.Add(this, new Button(), 235, 135, 130, 25, "Check for updates");
            update.Click += delegate
            {
                if (CheckUpdatesClicked != null)
                    CheckUpdatesClicked(this, EventArgs.Empty);
            };
            DialogSetup.AddOkCancel(this, true);
        }

        public string ITunesInstalled_PN { get { return "Options.ITunesInstalled"; } }

        public event VoidStringDelegate CultureChanged;
        public event VoidStringDelegate AppThemeChanged;
        public event EventHandler<EventArgs> CheckUpdatesClicked;

        public DialogResult ShowModal(PropsProvider provider)
        {
            string theme = provider.GetString(Defs.PN.CurrentTheme);
            themeCombo.Items.Clear();
            IList<string> themes = provider.Get(Defs.PN.AvailableThemes.ToString()) as IList<string>;
            if (themes != null)
                foreach (string id in themes)
                    themeCombo.Items.Add(id);
            themeCombo.SelectedIndex = themeCombo.Items.IndexOf(theme);

            string culture = provider.GetString(Defs.PN.CurrentCulture);
            string language = culture.Length >= 2 ? culture.Substring(0, 2).ToLowerInvariant() : "en";
            int languageIndex = Math.Max(0, Array.IndexOf(LanguageCodes, language));
            languageCombo.SelectedIndex = languageIndex;

            shutDownCheck.Checked = provider.Get(Defs.PN.ShutDown, 0) != 0;
            iTunesCheck.Checked = provider.Get(Defs.PN.CreateITunesPlaylist, 0) != 0;
            object installed = provider.Get(ITunesInstalled_PN);
            iTunesCheck.Enabled = installed is bool && (bool)installed;
            versionLabel.Text = "Version: " + provider.GetString(Defs.PN.VersionStr);

            DialogResult result = ShowDialog(Owner);
            if (result != DialogResult.OK)
                return result;

            string newTheme = themeCombo.SelectedIndex >= 0 ? (string)themeCombo.SelectedItem : theme;
            provider.Set(Defs.PN.ShutDown, shutDownCheck.Checked ? 1 : 0);
            provider.Set(Defs.PN.CreateITunesPlaylist, iTunesCheck.Checked ? 1 : 0);
            provider.Set(Defs.PN.CurrentTheme, newTheme);
            if (newTheme != theme && AppThemeChanged != null)
                AppThemeChanged(newTheme);
            if (languageCombo.SelectedIndex != languageIndex && CultureChanged != null)
                CultureChanged(LanguageCodes[languageCombo.SelectedIndex]);
            return result;
        }
    }

    /// <summary>Edits the output file-name format and makes output names from it.</summary>
    public class NameFormatForm : LocalizableForm
    {
        private const string DefaultFormat = "%name%";

        private readonly string regValueName;
        private readonly string regKey;
        private readonly TextBox formatBox;
        private readonly Label exampleLabel;

        public NameFormatForm(string regValueName, string regKey, bool unused)
        {
            this.regValueName = regValueName;
            this.regKey = regKey;
            Extension = "";
            DialogSetup.Init(this, "File name format", 380, 150);
            DialogSetup.Add(this, new Label(), 12, 12, 355, 18, "File name format:");
            formatBox = DialogSetup.Add(this, new TextBox(), 12, 32, 355, 20, null);
            DialogSetup.Add(this, new Label(), 12, 60, 355, 18, "%name% - source file name, %date% - today's date");
            exampleLabel = DialogSetup.Add(this, new Label(), 12, 82, 355, 18, null);
            formatBox.TextChanged += delegate { UpdateExample(); };
            Button ok = DialogSetup.AddOkCancel(this, false);
            ok.Click += delegate
            {
                if (!IsValid(formatBox.Text))
                {
                    formatBox.Focus();
                    return;
                }
                new RegistryPropsWriter(regKey).Write(regValueName, formatBox.Text);
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>The current preset's output extension, like ".mp4".</summary>
        public string Extension { get; set; }

        /// <summary>The output name (without extension) that the stored format gives for the source file.</summary>
        public string MakeFileName(string sourceFileName)
        {
            return Apply(ReadFormat(), System.IO.Path.GetFileNameWithoutExtension(sourceFileName));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
                formatBox.Text = ReadFormat();
            base.OnVisibleChanged(e);
        }

        private string ReadFormat()
        {
            object value = new RegistryPropsReader(regKey).Read(regValueName);
            string format = value == null ? null : value.ToString();
            return string.IsNullOrEmpty(format) ? DefaultFormat : format;
        }

        private static string Apply(string format, string name)
        {
            return format.Replace("%name%", name).Replace("%date%", DateTime.Today.ToString("yyyy-MM-dd"));
        }

        private static bool IsValid(string format)
        {
            if (string.IsNullOrEmpty(format))
                return false;
            string rest = format.Replace("%name%", "").Replace("%date%", "");
            return rest.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }

        private void UpdateExample()
        {
            bool valid = IsValid(formatBox.Text);
            exampleLabel.ForeColor = valid ? SystemColors.ControlText : Color.Red;
            exampleLabel.Text = valid ? "Example: " + Apply(formatBox.Text, "video") + Extension
                : "The format is empty or has characters not allowed in file names.";
        }
    }

    /// <summary>Edits the tags of the files to convert.</summary>
    public class TagsForm : LocalizableForm
    {
        private static readonly string[] Keys = { "title", "artist", "album", "date", "genre" };
        private static readonly string[] Captions = { "Title:", "Artist:", "Album:", "Year:", "Genre:" };

        private readonly TextBox[] boxes = new TextBox[Keys.Length];

        public TagsForm()
        {
            DialogSetup.Init(this, "Tags", 360, 200);
            for (int i = 0; i < Keys.Length; i++)
            {
                DialogSetup.Add(this, new Label(), 12, 15 + i * 28, 70, 20, Captions[i]);
                boxes[i] = DialogSetup.Add(this, new TextBox(), 90, 12 + i * 28, 255, 20, null);
            }
            DialogSetup.AddOkCancel(this, true);
        }

        public bool ShowModal(Form owner, IList<ConversionItem> items)
        {
            int count = items == null ? 0 : items.Count;
            Text = "Tags of " + count + " files";
            for (int i = 0; i < Keys.Length; i++)
            {
                string value = null;
                if (count > 0)
                    items[0].Tags.TryGetValue(Keys[i], out value);
                boxes[i].Text = value ?? "";
            }
            if (ShowDialog(owner) != DialogResult.OK)
                return false;
            for (int n = 0; n < count; n++)
            {
                for (int i = 0; i < Keys.Length; i++)
                {
                    string value = boxes[i].Text.Trim();
                    if (value.Length > 0)
                        items[n].Tags[Keys[i]] = value;
                    else
                        items[n].Tags.Remove(Keys[i]);
                }
            }
            return true;
        }
    }
}
