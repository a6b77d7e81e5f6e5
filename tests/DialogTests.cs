using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeVideoToApp.Tests
{
    public class DialogTests
    {
        private static readonly string A = App.Clip("a.mp4");

        [Fact]
        public void PresetEditorDeletesAPresetForGoodAndSelectsThePickedOne()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Ui.OnModal(f =>
                    {
                        ListBox list = Ui.Find<ListBox>(f);
                        list.SelectedIndex = 1;
                        Ui.Click(f, "Delete");
                        Ui.Find<ComboBox>(f).SelectedIndex = 2;
                        list.SelectedIndex = 0;
                        Ui.Click(f, "OK");
                    });
                    app.Click("btnPresets_Click");
                    Assert.Equal("Web", app.Get<ComboBox>("categoryCombo").SelectedItem);
                    Assert.Equal("Web, AVI 640x360", ((Preset)app.Call("GetSelectedPreset")).Title);
                }
                using (App app = new App(fresh: false))
                {
                    app.Get<ComboBox>("categoryCombo").SelectedIndex = 0;
                    Assert.Equal(new[] { "Phone, MP4 480x320" }, app.Get<ComboBox>("presetCombo").Items.Cast<object>().Select(i => i.ToString()));
                }
            });
        }

        [Fact]
        public void OptionsApplyThemeAndCultureAtOnceAndAreStoredOnOkOnly()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Ui.OnModal(f =>
                    {
                        Ui.All<CheckBox>(f)[0].Checked = true;
                        Ui.All<ComboBox>(f)[1].SelectedIndex = 1;
                        Ui.Click(f, "Cancel");
                    });
                    app.Click("btnOptions_Click");
                    Assert.Null(App.RegistryValue("ShutDown"));
                    Assert.Equal("Phones", app.Get<ComboBox>("categoryCombo").Items[0]);

                    string updates = null;
                    Ui.OnModal(f =>
                    {
                        Assert.False(Ui.All<CheckBox>(f)[1].Enabled);
                        Ui.All<CheckBox>(f)[0].Checked = true;
                        Ui.All<ComboBox>(f)[0].SelectedItem = "Material";
                        Ui.All<ComboBox>(f)[1].SelectedIndex = 1;
                        Ui.OnModal(box => { updates = Ui.MessageText(box); box.Close(); });
                        Ui.Click(f, "Check for updates");
                        Ui.Click(f, "OK");
                    });
                    app.Click("btnOptions_Click");
                    Assert.Equal("You have the latest version.", updates);
                    Assert.Equal(1, App.RegistryValue("ShutDown"));
                    Assert.Equal("Material", App.RegistryValue("CurrentTheme"));
                    Assert.Equal("ru", App.RegistryValue("Culture"));
                    Assert.Equal(FormBorderStyle.None, app.Main.FormBorderStyle);
                    Assert.False(app.Get<Label>("sourceFilesLabel").Visible);
                    Assert.Equal("Телефоны", app.Get<ComboBox>("categoryCombo").Items[0]);
                }
            });
        }

        [Fact]
        public void NameFormatIsStoredAndNamesTheOutputs()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    string example = null;
                    Ui.OnModal(f =>
                    {
                        Ui.Find<TextBox>(f).Text = "%name%-small";
                        example = string.Join("|", Ui.All<Label>(f).Select(l => l.Text));
                        Ui.Click(f, "OK");
                    });
                    app.Click("btnNameFormat_Click");
                    Assert.Contains("video-small.mp4", example);
                    Assert.Equal("%name%-small", App.RegistryValue("LastAutoNamingFormat"));
                    app.Call("AddItemToList", A);
                    IList<ConversionItem> items = (IList<ConversionItem>)app.Call("CreateListOfFiles", false);
                    Assert.EndsWith("FreeVideoToApp\\a-small.mp4", items[0].OutFileName);
                }
            });
        }

        [Fact]
        public void TagsAreKeptOnTheRowAndWrittenIntoTheOutput()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    app.Call("AddItemToList", A);
                    app.List.Items[0].Selected = true;
                    Ui.OnModal(f =>
                    {
                        Ui.All<TextBox>(f)[0].Text = "Sea";
                        Ui.All<TextBox>(f)[1].Text = "Crew";
                        Ui.Click(f, "OK");
                    });
                    app.Click("btnTags_Click");
                    Assert.Equal("Sea", ((ConversionItem)app.List.Items[0].Tag).Tags["title"]);
                    app.Convert();
                    string tags = App.Probe(Path.Combine(App.OutputDir, "a.mp4"));
                    Assert.Contains("TAG:title=Sea", tags);
                    Assert.Contains("TAG:artist=Crew", tags);
                }
            });
        }
    }
}
