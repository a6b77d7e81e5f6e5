using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.DialogForms;
using NLog;
using NLog.Targets;
using Xunit;

namespace FreeVideoToApp.Tests
{
    public class EntryTests
    {
        [Fact]
        public void OtherProgramAndHelpOpenTheirPagesThroughTheUrlOpener()
        {
            MemoryTarget log = new MemoryTarget { Layout = "${message}" };
            LogManager.Configuration.AddRuleForAllLevels(log);
            LogManager.ReconfigExistingLoggers();
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    app.Click("lnkDvdVideoConverter_Click");
                    app.Click("OnHelpSupport");
                }
            });
            Assert.Contains("Open URL: http://localhost/freedvdvideoconverter.htm", log.Logs);
            Assert.Contains("Open URL: http://localhost/", log.Logs);
        }

        [Fact]
        public void PreferencesRestartTheProgramWithTheOptionsFirst()
        {
            Ui.Run(() =>
            {
                App.Clean();
                Main first = new Main();
                Form shown = null;
                string updates = null;
                Ui.OnModal(f =>
                {
                    shown = f;
                    Ui.OnModal(box => { updates = Ui.MessageText(box); box.Close(); });
                    Ui.Click(f, "Check for updates");
                    Ui.Click(f, "Cancel");
                });
                first.Init(true);
                Assert.IsType<OptionsForm>(shown);
                Assert.Equal("You have the latest version.", updates);
                first.Dispose();

                using (App app = new App(fresh: false))
                {
                    app.Click("OnPreferences");
                    Assert.True(app.Main.IsDisposed || !app.Main.Visible);
                }
                string restarted = Directory.GetDirectories("/proc").FirstOrDefault(d =>
                    File.Exists(d + "/cmdline") && File.ReadAllText(d + "/cmdline").Contains("FreeVideoToApp.exe")
                    && File.ReadAllText(d + "/environ").Contains("FREEVIDEOTOAPP_CONFIGURE=1"));
                Assert.NotNull(restarted);
                Process.GetProcessById(int.Parse(Path.GetFileName(restarted))).Kill();
            });
        }

        [Fact]
        public void ClosingAppliesTheFolderEditAndStoresTheChoices()
        {
            Ui.Run(() =>
            {
                string folder = Path.Combine(App.Work, "closing" + Guid.NewGuid().ToString("N"));
                using (App app = new App())
                {
                    TextBox box = app.Get<TextBox>("outputFolderBox");
                    box.Text = folder;
                    box.Tag = true;
                    app.Get<ComboBox>("categoryCombo").SelectedIndex = 2;
                }
                Assert.True(Directory.Exists(folder));
                Assert.Equal(folder + "\\", App.RegistryValue("LastOutputFolder"));
                Assert.Equal(2, App.RegistryValue("LastCategoryIndex"));
            });
        }
    }
}
