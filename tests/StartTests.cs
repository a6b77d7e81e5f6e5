using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using Xunit;

namespace FreeVideoToApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsCategoriesPresetsAndFolderAndRemembersTheChoice()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    ComboBox categories = app.Get<ComboBox>("categoryCombo");
                    DoubleCombo presets = app.Get<DoubleCombo>("presetCombo");
                    Assert.Equal(new[] { "Phones", "Tablets", "Web" }, categories.Items.Cast<string>());
                    Assert.Equal("Phones", categories.SelectedItem);
                    Assert.Equal(2, presets.Items.Count);
                    Assert.EndsWith("FreeVideoToApp\\", app.Get<TextBox>("outputFolderBox").Text);
                    Assert.True(File.Exists(Path.Combine(App.RoamingDir, "profiles.xml")));
                    categories.SelectedIndex = 1;
                    presets.SelectedIndex = 1;
                }
                using (App app = new App(fresh: false))
                {
                    Assert.Equal(1, app.Get<ComboBox>("categoryCombo").SelectedIndex);
                    Assert.Equal(1, app.Get<DoubleCombo>("presetCombo").SelectedIndex);
                    Assert.Equal("Tablet, MKV 800x600", app.Call("GetSelectedPreset").GetType().GetProperty("Title").GetValue(app.Call("GetSelectedPreset")));
                }
            });
        }

        [Fact]
        public void UnreadableProfileIsMovedAsideAndSeededAgainOnlyOnce()
        {
            Ui.Run(() =>
            {
                string shipped = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "profiles.xml");
                string copy = Path.Combine(App.RoamingDir, "profiles.xml");
                App.Clean();
                Directory.CreateDirectory(App.RoamingDir);
                File.WriteAllText(copy, "not a profile");
                using (App app = new App(fresh: false))
                {
                    Assert.True(File.Exists(Path.Combine(App.RoamingDir, "profiles.bak.xml")));
                    Assert.Equal(File.ReadAllText(shipped), File.ReadAllText(copy));
                    Assert.Equal(3, app.Get<ComboBox>("categoryCombo").Items.Count);
                }

                string good = File.ReadAllText(shipped);
                try
                {
                    File.WriteAllText(shipped, "not a profile either");
                    File.WriteAllText(copy, "not a profile");
                    Main main = new Main();
                    main.Init(false);
                    Assert.False((bool)typeof(Main).GetMethod("LoadPresets", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, null));
                    Assert.Equal(new[] { "profiles.bak (1).xml", "profiles.bak.xml", "profiles.xml" },
                        Directory.GetFiles(App.RoamingDir).Select(Path.GetFileName).OrderBy(n => n));
                    main.Dispose();
                }
                finally
                {
                    File.WriteAllText(shipped, good);
                }
            });
        }
    }
}
