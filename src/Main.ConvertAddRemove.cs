/*
 * Handles the main window's events for the file list: converting, adding files, removing selected
 * or all rows, choosing an audio track, and the refresh timer. At several points the app extender
 * gets a chance to act through appExtender.DoAction: before conversion starts, after the
 * conversion items are built, and after files are added or the selected rows are removed. The add
 * and remove handlers leave a row selected and focused, then call formFrame.Invoke.
 * UpdateSelectedIndex keeps singleSelectedIndex in step with the selection and refreshes the track
 * menu and buttons. The track menu writes the chosen track into the selected item's
 * ConversionInfo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using DVDVideoSoft.Controls;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;

namespace FreeVideoToApp
{
    /// <summary>
    /// Класс Main представляет основное окно приложения.
    /// </summary>
    public sealed partial class Main : DvsMain
    {
        #region Events
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertClicked(Object sender, EventArgs e)
        {
            if (Log.IsTraceEnabled)
            {
                Log.Trace("Convert button clicked");
            }

            #region [ Invoke "OnMainAction" handler if set ]
            if (Log.IsTraceEnabled)
            {
                Log.Trace("Invoking OnMainAction handler");
            }
            // If the extender returns true, it has taken over the conversion and the handler stops
            // here. A null or false result lets the built-in conversion run.
            object act_result = appExtender.DoAction(Defs.ACT.OnMainAction, this, GetConfigObj(), null);
            if (act_result != null && (bool)act_result == true)
            {
                if (Log.IsInfoEnabled)
                {
                    Log.Info("Conversion was handled by the extender");
                }
                return; // Nothing to do converter exited
            }
            #endregion

            GetOwnerForm().Activate();

            FormProgress.DisplayMode = (fileListView.SelectedItems.Count > 1) ?
                ProgressDisplayMode.ProgressDetailed : ProgressDisplayMode.ProgressSimple;

            conversionItems = CreateListOfFiles(false);

            StringBuilder sb = new StringBuilder();

            if (Log.IsDebugEnabled)
            {
                Log.Debug("Conversion items:");
            }

            foreach (ConversionItem c_item in conversionItems)
            {
                // One StringBuilder is reused for every item, so it is emptied before each line is
                // written.
                sb.Remove(0, sb.Length);
                sb.AppendFormat("Output File:  {0}", c_item.OutFileName);

                TrackSet set = c_item.TrackSet as TrackSet;
                if (set != null)
                {
                    // The stream count is logged only when a track set holds zero or several
                    // tracks. For example, three tracks give "Output File:  x.mp4  3 Audio
                    // streams", while a single track adds nothing.
                    if (set.Tracks.Count > 1 || set.Tracks.Count == 0)
                    {
                        sb.AppendFormat("  {0} Audio streams", set.Tracks.Count);
                    }
                }

                if (Log.IsDebugEnabled)
                {
                    Log.Debug(sb.ToString());
                }
            }

            if (Log.IsTraceEnabled)
            {
                Log.Trace("Conversion will be started right now");
            }

            #region [ Invoke "OnCreateConversionItems" handler if set ]
            // The extender receives the list itself and may change it before conversion starts.
            // That is why the display mode below is chosen from the final count.
            appExtender.DoAction(Defs.ACT.OnCreateConversionItems, this, conversionItems, null);
            #endregion

            // For example, two items give the detailed progress view and one item gives the simple
            // one.
            FormProgress.DisplayMode = (conversionItems.Count > 1) ?
                ProgressDisplayMode.ProgressDetailed : ProgressDisplayMode.ProgressSimple;

            StartConversion(conversionItems);

            FormProgress.ShowProgressForm(GetOwnerForm());

            // The field keeps the list while the conversion runs: the item events read it.
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFilesClicked(Object sender, EventArgs e)
        {
            addFilesDialog.CheckFileExists = true;
            addFilesDialog.Multiselect = true;
            addFilesDialog.Filter = GetInputFileFilter();
            // FilterIndex counts from 1, so this selects the first filter in the string from
            // GetInputFileFilter.
            addFilesDialog.FilterIndex = 1;
            addFilesDialog.Title = this.StrResources.GetString("strOFDSelectFiles");

            StringBuilder errBuf = new StringBuilder();

            if (addFilesDialog.ShowDialog() == DialogResult.OK)
            {
                this.UseWaitCursor = true;
                this.Refresh();
                Cursor.Current = Cursors.WaitCursor;

                // When the list would hold more than 10 items, it is disabled during the
                // additions. It is enabled again below whether or not the dialog was confirmed.
                if (addFilesDialog.FileNames.Length > 10 ||
                    addFilesDialog.FileNames.Length + fileListView.Items.Count > 10)
                {
                    fileListView.Enabled = false;
                }

                // Each file is added on its own, so a failure is recorded in errBuf and the
                // remaining files are still tried.
                foreach (string fileName in addFilesDialog.FileNames)
                {
                    try
                    {
                        AddItemToList(fileName);
                    }
                    catch (FileAdditionException exc)
                    {
                        errBuf.Append(this.StrResources.GetString("strErrorAddingFile") + ": " +
                                        Path.GetFileNameWithoutExtension(fileName));

                        // Only a duplicate file gets an extra reason in the message. Other error
                        // types add just the file name to the message and are written to the log.
                        switch (exc.ErrorType)
                        {
                            case FileAdditionException.ErrorTypeEnum.AlreadyExist:
                                errBuf.Append(" " + StrResources.GetString("strErrorFileExists"));
                                break;
                            default:
                                if (Log.IsErrorEnabled)
                                {
                                    Log.Error("FileAdditionException.ErrorType: " + exc.ErrorType.ToString());
                                }
                                break;
                        }
                    }
                    catch (Exception exc)
                    {
                        errBuf.Append(this.StrResources.GetString("strErrorAddingFile") + ": " +
                                        Path.GetFileNameWithoutExtension(fileName));

                        if (Log.IsErrorEnabled)
                        {
                            Log.Error("Error adding file => FileName: " + fileName + "  Message: " + exc.Message);
                        }
                    }
                }
            }

            fileListView.Enabled = true;

            // After an addition the last row is selected, focused and scrolled into view. This
            // happens even when the dialog was cancelled, as long as the list is not empty.
            if (fileListView.Items.Count > 0)
            {
                fileListView.SelectedItems.Clear();
                fileListView.Items[fileListView.Items.Count - 1].Selected = true;
                fileListView.Focus();
                fileListView.Items[fileListView.Items.Count - 1].Focused = true;
                fileListView.EnsureVisible(fileListView.Items.Count - 1);
                formFrame.Invoke();
            }

            Cursor.Current = Cursors.Default;
            this.UseWaitCursor = false;

            //=== Show error message ===
            if (errBuf.Length > 0)
            {
                // All failures are shown together in one message after the loop has finished.
                ShowMessage(errBuf.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            //==========================

            if (Log.IsTraceEnabled)
            {
                Log.Trace("Files were added to the list");
            }

            // The extender is notified even if no file was added, for example when the dialog was
            // cancelled.
            appExtender.DoAction(Defs.ACT.ItemsChanged, this, null, null);
        }

        /// <summary>
        /// Stores the index of the single selected item, or -1.
        /// The track menu and the buttons follow the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSelectedIndex()
        {
            // The value stays -1 when the list is empty or when zero or several rows are selected.
            singleSelectedIndex = -1;

            if (fileListView.Items.Count != 0 && fileListView.SelectedItems.Count == 1)
            {
                singleSelectedIndex = fileListView.SelectedItems[0].Index;
            }

            UpdateTrackMenu();
            UpdateButtonsState();
        }

        /// <summary>
        /// The Remove clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveClicked(Object sender, EventArgs e)
        {
            // Pause listView repainting
            fileListView.BeginUpdate();

            int selectedCount = fileListView.SelectedItems.Count;
            // The early return still calls EndUpdate, so the BeginUpdate above is always balanced.
            if (selectedCount < 1)
            {
                fileListView.EndUpdate();
                return;
            }

            // The index of the first selected row is kept so that a nearby row can be selected
            // after the removal.
            int indx = fileListView.SelectedItems[0].Index;

            // Removing a row also removes it from SelectedItems, so index 0 points to the next
            // selected row each time. The loop runs selectedCount times, which was captured before
            // any removal.
            for (int i = 0; i < selectedCount; i++)
            {
                // If the file being played is about to leave the list, playback is stopped first.
                if (filePlayer.FileName == fileListView.SelectedItems[0].Name)
                {
                    StopMenuItemClicked(playMenuItem, new EventArgs());
                }

                fileListView.SelectedItems[0].Remove();
            }

            // Resume listView repainting
            // before the reselection: Mono gives the rows their new positions only then.
            fileListView.EndUpdate();

            if (fileListView.Focused && fileListView.FocusedItem != null)
            {
                fileListView.FocusedItem.Selected = true;
                fileListView.FocusedItem.EnsureVisible();
            }
            else if (fileListView.Items.Count != 0)
            {
                // The saved index is clamped to the new end of the list. For example, removing
                // rows 3 and 4 of five leaves three rows, so index 3 becomes 2.
                if (indx >= fileListView.Items.Count)
                {
                    indx = fileListView.Items.Count - 1;
                }

                fileListView.Items[indx].Focused = true;
                fileListView.Items[indx].Selected = true;
            }

            fileListView.Focus();

            formFrame.Invoke();
            // After the removal the selection may have changed, so the index, the track menu and
            // the buttons are brought up to date.
            UpdateSelectedIndex();

            if (Log.IsTraceEnabled)
            {
                Log.Trace("Selected files were removed from the list");
            }

            appExtender.DoAction(Defs.ACT.ItemsChanged, this, null, null);
        }

        /// <summary>
        /// The refresh timer tick.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshTimerTick(Object sender, EventArgs e)
        {
            // Stopping and starting the timer restarts its interval from this tick.
            refreshTimer.Stop();
            refreshTimer.Start();

            fileListView.Refresh(false);

            // If the player is open, it is closed and the play button goes back to its play image.
            if (filePlayer.IsOpen)
            {
                filePlayer.Close();
                playMenuItem.Image = GetPlayImage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TrackMenu_Click(object sender, EventArgs e)
        {
            ConversionItem conversionItem = GetSelectedConversionItem();
            // Nothing changes unless exactly one conversion item is selected.
            if (conversionItem == null)
            {
                return;
            }

            // The clicked item's Tag holds the track's index; the track menu itself, also wired
            // here, holds none, and a click on it changes nothing.
            if (!((sender as ToolStripItem).Tag is int))
            {
                return;
            }

            int trackNumber = (int)(sender as ToolStripItem).Tag;

            (conversionItem.Info as ConversionInfo).SelectedAudioTrackIds[0] = trackNumber;

            ToolStripMenuItem menuEntry = sender as ToolStripMenuItem;
            // Only the clicked entry is marked as checked here.
            menuEntry.Checked = true;
        }

        /// <summary>
        /// The File->Remove all menu item was clicked by user
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveAllMenuItemClicked(Object sender, EventArgs e)
        {
            fileListView.Items.Clear();

            formFrame.Invoke();

            // With the list now empty, the stored index becomes -1 and the track menu and buttons
            // are refreshed.
            UpdateSelectedIndex();
        }
        #endregion
    }
}
