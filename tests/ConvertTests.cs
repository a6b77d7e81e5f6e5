using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.DialogForms;
using Xunit;

namespace FreeVideoToApp.Tests
{
    public class ConvertTests
    {
        private static readonly string A = App.Clip("a.mp4"), C = App.Clip("c.avi");

        [Fact]
        public void ConvertMakesThePresetsOutputsAndShowsTheSummary()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    File.Delete(Path.Combine(App.OutputDir, "a.mp4"));
                    app.Call("AddItemToList", A);
                    app.Call("AddItemToList", C);
                    app.Convert();
                    Assert.False(app.Get<bool>("isActivated"));
                    Assert.Equal(new[] { A, C, "All files were converted successfully." }, app.ProgressLines);
                    foreach (string name in new[] { "a.mp4", "c.mp4" })
                        Assert.Contains("width=480\nheight=320", App.Probe(Path.Combine(App.OutputDir, name)));
                }
            });
        }

        [Fact]
        public void AFileThatFailsGetsAnErrorLineAndTheSummaryCountsIt()
        {
            Ui.Run(() =>
            {
                string bad = Path.Combine(App.Work, "bad.mp4");
                File.Copy(A, bad, true);
                using (App app = new App())
                {
                    app.Call("AddItemToList", bad);
                    File.WriteAllText(bad, "broken since it was added");
                    app.Convert();
                    Assert.Equal(new[] { bad, "Error: No file was converted." }, app.ProgressLines);
                    Assert.Equal(Color.Red, Ui.Find<ListView>(app.Get<Form>("progressForm")).Items[0].ForeColor);

                    app.Call("AddItemToList", C);
                    app.Convert();
                    Assert.Equal(new[] { bad, C, "Info: Some files were not converted." }, app.ProgressLines);
                }
            });
        }

        [Fact]
        public void CancelStopsTheConversionAndClearsTheWindow()
        {
            Ui.Run(() =>
            {
                string clip = App.Clip("long.mkv", 120);
                using (App app = new App())
                {
                    File.Delete(Path.Combine(App.OutputDir, "long.mp4"));
                    app.Get<ComboBox>("categoryCombo").SelectedIndex = 1;
                    app.Call("AddItemToList", clip);
                    app.Click("ConvertClicked");
                    FormProgress progress = app.Get<FormProgress>("progressForm");
                    Ui.WaitFor(() => Ui.Find<ProgressBar>(progress).Value > 0);
                    Ui.Click(progress, "Stop");
                    Ui.WaitFor(() => !progress.Visible);
                    Assert.Empty(app.ProgressLines);
                    Assert.False(File.Exists(Path.Combine(App.OutputDir, "long.mp4")));
                }
            });
        }
    }
}
