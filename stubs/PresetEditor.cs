// Replacement of the maker's preset editor: lists the presets by category, edits, adds and deletes them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.PresetEditor
{
    public interface IPresetEditor
    {
        Icon Icon { get; set; }
        object Presets { get; set; }
        string CapabilityEntryName { get; }
        string ExtenderEntryName { get; }
        bool ShowModal(Form owner, PropsProvider provider, Preset current, out Preset selected);
    }

    /// <summary>Edits a copy of the presets; the program takes the copy when OK reports a change.</summary>
    public class PresetEditorForm : LocalizableForm, IPresetEditor
    {
        private readonly ComboBox categoryBox, categoryField, extensionField;
        private readonly ListBox presetList;
        private readonly TextBox titleField, descriptionField, videoBitrateField, audioBitrateField;
        private readonly NumericUpDown widthField, heightField;
        private readonly Button deleteButton;
        private readonly Control[] fields;
        private PresetCollection original, copy;
        /// <summary>The preset whose values the fields show.</summary>
        private Preset shown;
        private bool loading, changed;

        public PresetEditorForm()
        {
            Text = "Presets";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(520, 368);

            Place(new Label { Text = "Category:" }, 12, 14, 200, 18);
            categoryBox = Place(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 12, 32, 200);
            presetList = Place(new ListBox { DisplayMember = "Title", IntegralHeight = false }, 12, 62, 200, 256);
            Button addButton = Place(new Button { Text = "Add" }, 12, 330, 95, 25);
            deleteButton = Place(new Button { Text = "Delete" }, 117, 330, 95, 25);

            categoryField = Field("Category:", 32, new ComboBox());
            titleField = Field("Title:", 62, new TextBox());
            descriptionField = Field("Description:", 92, new TextBox());
            extensionField = Field("Extension:", 122, new ComboBox());
            widthField = Field("Width:", 152, new NumericUpDown { Maximum = 4096 });
            heightField = Field("Height:", 182, new NumericUpDown { Maximum = 4096 });
            videoBitrateField = Field("Video bit rate:", 212, new TextBox());
            audioBitrateField = Field("Audio bit rate:", 242, new TextBox());
            fields = new Control[] { categoryField, titleField, descriptionField, extensionField,
                widthField, heightField, videoBitrateField, audioBitrateField };

            Button okButton = Place(new Button { Text = "OK", DialogResult = DialogResult.OK }, 330, 330, 85, 25);
            Button cancelButton = Place(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, 423, 330, 85, 25);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            foreach (Control field in fields.Where(f => !(f is NumericUpDown)))
                field.TextChanged += (s, e) => StoreFields();
            widthField.ValueChanged += (s, e) => StoreFields();
            heightField.ValueChanged += (s, e) => StoreFields();
            categoryField.SelectedIndexChanged += (s, e) =>
            {
                if (!loading && IsHandleCreated)
                    BeginInvoke(new Action(CategoryCommitted));
            };
            categoryField.Leave += (s, e) => CategoryCommitted();
            categoryBox.SelectedIndexChanged += (s, e) =>
            {
                if (!loading)
                    ShowAll(categoryBox.SelectedItem as string, null);
            };
            presetList.SelectedIndexChanged += (s, e) =>
            {
                if (!loading)
                    LoadFields(presetList.SelectedItem as Preset);
            };
            addButton.Click += (s, e) => AddPreset();
            deleteButton.Click += (s, e) => DeletePreset();
            okButton.Click += (s, e) => StoreFields();
        }

        public string CapabilityEntryName { get { return "PresetEditor.Capability"; } }

        public string ExtenderEntryName { get { return "PresetEditor.Extender"; } }

        /// <summary>Set: the program's collection, of which a copy is edited. Get: the edited copy.</summary>
        public object Presets
        {
            get { return copy; }
            set
            {
                original = value as PresetCollection;
                copy = original == null ? null : original.Clone();
            }
        }

        public bool ShowModal(Form owner, PropsProvider provider, Preset current, out Preset selected)
        {
            if (copy == null)
                copy = new PresetCollection();
            string[] extensions = (provider == null ? null : provider.Get(CapabilityEntryName)) as string[]
                ?? copy.Presets.Select(p => p.Extension).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToArray();
            extensionField.Items.Clear();
            extensionField.Items.AddRange(extensions);

            int index = original == null ? -1 : original.Presets.ToList().FindIndex(p => ReferenceEquals(p, current));
            Preset start = index >= 0 && index < copy.Presets.Count ? copy.Presets[index] : null;
            changed = false;
            ShowAll(start == null ? null : start.Category, start);
            ActiveControl = presetList;

            bool ok = ShowDialog(owner) == DialogResult.OK;
            selected = ok ? presetList.SelectedItem as Preset : null;
            return ok && changed;
        }

        private T Place<T>(T control, int x, int y, int width, int height = 0) where T : Control
        {
            control.Location = new Point(x, y);
            control.Size = new Size(width, height > 0 ? height : control.Height);
            Controls.Add(control);
            return control;
        }

        private T Field<T>(string label, int y, T control) where T : Control
        {
            Place(new Label { Text = label }, 230, y + 3, 95, 18);
            return Place(control, 328, y, 180);
        }

        /// <summary>Refills both category lists, shows the category (or the first) and selects the preset.</summary>
        private void ShowAll(string category, Preset select)
        {
            loading = true;
            object[] categories = copy.Categories.Cast<object>().ToArray();
            categoryBox.Items.Clear();
            categoryBox.Items.AddRange(categories);
            categoryField.Items.Clear();
            categoryField.Items.AddRange(categories);
            int i = Array.IndexOf(categories, category);
            categoryBox.SelectedIndex = i < 0 && categories.Length > 0 ? 0 : i;
            category = categoryBox.SelectedItem as string;

            presetList.Items.Clear();
            foreach (Preset preset in copy.Presets.Where(p => p.Category == category))
                presetList.Items.Add(preset);
            i = select == null ? -1 : presetList.Items.IndexOf(select);
            presetList.SelectedIndex = i < 0 && presetList.Items.Count > 0 ? 0 : i;
            LoadFields(presetList.SelectedItem as Preset);
        }

        private void LoadFields(Preset preset)
        {
            loading = true;
            shown = preset;
            Preset p = preset ?? new Preset();
            categoryField.Text = p.Category ?? "";
            titleField.Text = p.Title ?? "";
            descriptionField.Text = p.Description ?? "";
            extensionField.Text = p.Extension ?? "";
            widthField.Value = Math.Max(0, Math.Min(4096, p.VideoWidth));
            heightField.Value = Math.Max(0, Math.Min(4096, p.VideoHeight));
            videoBitrateField.Text = p.VideoBitrate ?? "";
            audioBitrateField.Text = p.AudioBitrate ?? "";
            foreach (Control field in fields)
                field.Enabled = preset != null;
            deleteButton.Enabled = preset != null;
            loading = false;
        }

        /// <summary>Writes the fields into the shown preset; a new title is shown in the list at once.</summary>
        private void StoreFields()
        {
            if (loading || shown == null)
                return;
            string before = Key(shown), title = shown.Title;
            string extension = extensionField.Text.Trim();
            shown.Category = categoryField.Text.Trim();
            shown.Title = titleField.Text;
            shown.Description = descriptionField.Text;
            shown.Extension = extension.Length > 0 && !extension.StartsWith(".") ? "." + extension : extension;
            shown.VideoWidth = (int)widthField.Value;
            shown.VideoHeight = (int)heightField.Value;
            shown.VideoBitrate = videoBitrateField.Text.Trim();
            shown.AudioBitrate = audioBitrateField.Text.Trim();
            if (Key(shown) == before)
                return;
            changed = true;
            int i = presetList.Items.IndexOf(shown);
            if (shown.Title != title && i >= 0)
            {
                loading = true;
                presetList.Items[i] = shown;
                presetList.SelectedIndex = i;
                loading = false;
            }
        }

        private static string Key(Preset p)
        {
            return string.Join("\n", p.Category, p.Title, p.Description, p.Extension,
                p.VideoWidth, p.VideoHeight, p.VideoBitrate, p.AudioBitrate);
        }

        /// <summary>After the category of the shown preset changed: refreshes the categories and follows the preset.</summary>
        private void CategoryCommitted()
        {
            if (loading || shown == null)
                return;
            StoreFields();
            if (shown.Category != categoryBox.SelectedItem as string
                || !copy.Categories.SequenceEqual(categoryBox.Items.Cast<string>()))
                ShowAll(shown.Category, shown);
        }

        /// <summary>Adds "New preset" to the shown category with the settings of the selected preset.</summary>
        private void AddPreset()
        {
            string category = categoryBox.SelectedItem as string
                ?? (string.IsNullOrEmpty(copy.DefaultCategory) ? "General" : copy.DefaultCategory);
            Preset preset = shown != null ? shown.Clone() : new Preset
            {
                Description = "", VideoBitrate = "", AudioBitrate = "",
                Extension = extensionField.Items.Count > 0 ? (string)extensionField.Items[0] : ".mp4"
            };
            preset.Category = category;
            preset.Title = "New preset";
            copy.Presets.Insert(shown != null ? copy.Presets.IndexOf(shown) + 1 : copy.Presets.Count, preset);
            changed = true;
            ShowAll(category, preset);
            titleField.Focus();
            titleField.SelectAll();
        }

        private void DeletePreset()
        {
            if (shown == null)
                return;
            List<Preset> rest = presetList.Items.Cast<Preset>().Where(p => p != shown).ToList();
            int i = Math.Min(Math.Max(presetList.SelectedIndex, 0), rest.Count - 1);
            copy.Presets.Remove(shown);
            changed = true;
            ShowAll(categoryBox.SelectedItem as string, i >= 0 ? rest[i] : null);
        }
    }
}
