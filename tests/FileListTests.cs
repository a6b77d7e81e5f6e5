using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.Utils;
using NLog;
using NLog.Targets;
using Xunit;

namespace FreeVideoToApp.Tests
{
    public class FileListTests
    {
        private static readonly string A = App.Clip("a.mp4"), B = App.Clip("b.mkv", 1, 2), C = App.Clip("c.avi");

        [Fact]
        public void AddFilesListsThemAndNamesTheRefusedOnesInOneMessage()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Ui.AnswerFileDialog(A, B);
                    app.Click("AddFilesClicked");
                    Assert.Equal(new[] { A, B }, app.Rows);
                    Assert.Equal("00:00:01", app.List.Items[0].SubItems[1].Text);

                    string text = null;
                    string notMedia = Path.Combine(App.Work, "notes.txt");
                    File.WriteAllText(notMedia, "text");
                    Ui.AnswerFileDialog(A, notMedia);
                    Ui.OnModal(box => { text = Ui.MessageText(box); box.Close(); });
                    app.Click("AddFilesClicked");
                    Assert.Equal(new[] { A, B }, app.Rows);
                    Assert.Contains("a (it is in the list already)", text);
                    Assert.Contains("notes", text);
                }
            });
        }

        [Fact]
        public void DropAddsTheFilesTheFilterHolds()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    string notes = Path.Combine(App.Work, "notes.txt");
                    File.WriteAllText(notes, "text");
                    DataObject data = new DataObject(DataFormats.FileDrop, new[] { A, notes, C });
                    app.Call("InputItemsListView_DragDrop", app.List, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    Assert.Equal(new[] { A, C }, app.Rows);
                    Assert.True(app.Get<Button>("convertButton").Enabled);
                }
            });
        }

        [Fact]
        public void CommandLineFilesAreListedAndConverted()
        {
            App.Clean();
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FreeVideoToApp", "cmd.mp4");
            File.Delete(output);
            File.Copy(C, Path.Combine(App.Work, "cmd.avi"), true);
            // A window manager activates the window, as on a desktop.
            using (Process manager = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false }))
            using (Process program = Process.Start(new ProcessStartInfo("mono", "FreeVideoToApp.exe \"" + Path.Combine(App.Work, "cmd.avi") + "\"") { UseShellExecute = false }))
            {
                for (int i = 0; i < 600 && !File.Exists(output); i++)
                    Thread.Sleep(100);
                program.Kill();
                if (!manager.HasExited)
                    manager.Kill();
            }
            Assert.True(File.Exists(output));
        }

        [Fact]
        public void RemoveClearAndSelectAllKeepTheButtonsInStep()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Button remove = app.Get<Button>("removeButton"), convert = app.Get<Button>("convertButton");
                    foreach (string file in new[] { A, B, C })
                        app.Call("AddItemToList", file);
                    app.Click("mnuSelectAll_Click");
                    Assert.Equal(3, app.List.SelectedItems.Count);
                    Assert.True(remove.Enabled);

                    app.List.SelectedItems.Clear();
                    app.List.Items[1].Selected = true;
                    app.Click("RemoveClicked");
                    Assert.Equal(new[] { A, C }, app.Rows);

                    app.List.SelectedItems.Clear();
                    Ui.Pump();
                    Assert.False(remove.Enabled);
                    // Remove with nothing selected leaves the list laying out (and drawing) the rows
                    // added next.
                    app.Click("RemoveClicked");
                    app.Call("AddItemToList", B);
                    Assert.Equal(app.List.Items[1].Bounds.Size, app.List.Items[2].Bounds.Size);

                    app.Click("RemoveAllMenuItemClicked");
                    Assert.Empty(app.Rows);
                    Assert.False(convert.Enabled);
                }
            });
        }

        [Fact]
        public void MovesGoOneRowAndStopAtTheEnds()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Button down = app.Get<Button>("moveDownButton"), up = app.Get<Button>("moveUpButton");
                    foreach (string file in new[] { A, B, C })
                        app.Call("AddItemToList", file);
                    app.List.SelectedItems.Clear();
                    app.List.Items[0].Selected = true;
                    app.Click("downButton_Click");
                    Assert.Equal(new[] { B, A, C }, app.Rows);
                    Assert.True(up.Enabled && down.Enabled);
                    app.Click("downButton_Click");
                    Assert.Equal(new[] { B, C, A }, app.Rows);
                    Assert.True(up.Enabled && !down.Enabled);
                    app.Click("upButton_Click");
                    Assert.Equal(new[] { B, A, C }, app.Rows);
                    Assert.True(up.Enabled && down.Enabled);
                    app.Click("upButton_Click");
                    Assert.Equal(new[] { A, B, C }, app.Rows);
                    Assert.False(up.Enabled);
                    // Each row's duration is drawn on its own row.
                    Assert.All(app.List.Items.Cast<ListViewItem>(), row => Assert.Equal(row.Bounds.Y, row.SubItems[1].Bounds.Y));

                    app.List.Items[1].Selected = true;
                    app.Click("downButton_Click");
                    Assert.Equal(new[] { C, A, B }, app.Rows);
                    Assert.Equal(new[] { 1, 2 }, app.List.SelectedIndices.Cast<int>());
                    Assert.Equal(A, ((ConversionItem)app.List.Items[1].Tag).FileName);
                    Assert.True(up.Enabled && !down.Enabled);
                }
            });
        }

        [Fact]
        public void SavedListLoadsBackTheSameRowsAndReportsOnesListed()
        {
            MemoryTarget log = new MemoryTarget { Layout = "${message}" };
            LogManager.Configuration.AddRuleForAllLevels(log);
            LogManager.ReconfigExistingLoggers();
            string missing = Path.Combine(App.Work, "missing.mp4");
            Ui.Run(() =>
            {
                string list = Path.Combine(App.Work, "list.txt");
                File.Delete(list);
                using (App app = new App())
                {
                    app.Call("AddItemToList", B);
                    app.Call("AddItemToList", A);
                    Ui.AnswerFileDialog(list);
                    app.Click("saveListMenuItem_Click");
                    File.AppendAllText(list, A + "\n" + missing + "\n");

                    app.Click("RemoveAllMenuItemClicked");
                    string text = null;
                    Ui.AnswerFileDialog(list);
                    Ui.OnModal(box => { text = Ui.MessageText(box); box.Close(); });
                    app.Click("loadListMenuItem_Click");
                    Assert.Equal(new[] { B, A }, app.Rows);
                    Assert.Equal(" * [" + A + "] - этот файл находится в списке уже.", text);
                    Assert.True(app.Get<Button>("convertButton").Enabled);

                    // A list just saved loads back with no message.
                    File.Delete(list);
                    Ui.AnswerFileDialog(list);
                    app.Click("saveListMenuItem_Click");
                    app.Click("RemoveAllMenuItemClicked");
                    text = null;
                    Ui.AnswerFileDialog(list);
                    Ui.OnModal(box => { text = Ui.MessageText(box); box.Close(); });
                    app.Click("loadListMenuItem_Click");
                    Assert.Equal(new[] { B, A }, app.Rows);
                    Assert.Null(text);
                }
            });
            Assert.Contains(log.Logs, line => line.Contains(missing));
        }

        [Fact]
        public void OutputFolderIsCreatedStoredAndABadOneGivenBack()
        {
            Ui.Run(() =>
            {
                string folder = Path.Combine(App.Work, "out" + Guid.NewGuid().ToString("N"));
                using (App app = new App())
                {
                    TextBox box = app.Get<TextBox>("outputFolderBox");
                    string first = box.Text;
                    box.Text = "relative\\folder";
                    box.Tag = true;
                    app.Click("folderTextField_Leave");
                    Assert.Equal(first, box.Text);

                    Directory.CreateDirectory(folder);
                    box.Text = folder;
                    Ui.OnModal(f => Ui.Click(f, "OK"));
                    app.Click("BrowseOutputFolderClicked");
                    Assert.Equal(folder + "\\", box.Text);
                    Assert.Equal(folder + "\\", App.RegistryValue("LastOutputFolder"));
                }
                using (App app = new App(fresh: false))
                    Assert.Equal(folder + "\\", app.Get<TextBox>("outputFolderBox").Text);
            });
        }

        [Fact]
        public void AudioTrackMenuOffersEachTrackAndKeepsTheChoice()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    app.Call("AddItemToList", B);
                    app.List.Items[0].Selected = true;
                    ToolStripMenuItem tracks = app.Get<ToolStripMenuItem>("audioTrackMenuItem");
                    app.Call("fileListMenu_Opening", app.List, new System.ComponentModel.CancelEventArgs());
                    Assert.Equal(2, tracks.DropDownItems.Count);
                    tracks.DropDownItems[1].PerformClick();
                    ConversionItem item = (ConversionItem)app.List.Items[0].Tag;
                    Assert.Equal(1, ((ConversionInfo)item.Info).SelectedAudioTrackIds[0]);
                    app.Call("fileListMenu_Opening", app.List, new System.ComponentModel.CancelEventArgs());
                    Assert.True(((ToolStripMenuItem)tracks.DropDownItems[1]).Checked);
                }
            });
        }

        [Fact]
        public void PlayOpensTheFileInThePlayerAndStopCloses()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    app.Call("AddItemToList", A);
                    app.List.Items[0].Selected = true;
                    app.Get<ToolStripMenuItem>("playMenuItem").PerformClick();
                    DVDVideoSoft.VideoUtils.AudioFilePlayer player = app.Get<DVDVideoSoft.VideoUtils.AudioFilePlayer>("filePlayer");
                    Assert.Equal(A, player.FileName);
                    app.Click("StopMenuItemClicked");
                    Assert.False(player.IsOpen);
                }
            });
        }
    }
}
