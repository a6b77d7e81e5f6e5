/*
 * Reports conversion progress and results in the progress dialog, and fills the category and
 * preset combo boxes. Item-start events are moved onto the UI thread, where each one replaces the
 * in-progress line with the current file name. On completion, non-null error entries are counted,
 * a finish sound plays and the app extender is notified. Then the machine shuts down, or a
 * success, partial-failure or all-failed line is shown and the dialog may close. FillCategories
 * repopulates localized category names and restores a selection, FillPresets lists that category's
 * presets, and InitializeControls sets up button images and the add-files filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;

namespace FreeVideoToApp
{
    public sealed partial class Main : DvsMain
    {
        /// <summary>
        /// e.Value is the index into conversionItems of the item that just started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConversionItemStarted(object sender, DVDVideoSoft.Utils.EventArgs<int> e)
        {
            // The event can arrive from a worker thread, so the handler re-invokes itself on the
            // UI thread and returns; the body below only ever runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<DVDVideoSoft.Utils.EventArgs<int>>(OnConversionItemStarted), new object[] { sender, e });
                return;
            }

            // Each call ends by adding an in-progress marker, so removing the last string here
            // drops the previous item's marker before the new file name and a fresh marker are
            // added.
            progressDialog.RemoveLastProcessString();
            progressDialog.SetProgress(1);
            progressDialog.AddProcessString(new ProcessingString(conversionItems[e.Value].FileName, progressDialog.GetColor(ProgressColorKind.Current)));
            progressDialog.AddProcessString(new ProcessingString(ProcessingString.StringKind.InProgress));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConversionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Log.IsTraceEnabled)
            {
                Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1058));
            }

            progressDialog.RemoveLastProcessString();
            Text = GetAppTitleWithVersion();
            ChangeProgressState(UIProgressState.NoProgress);

            // A cancelled run hides the dialog and returns early, so no sound, extender action,
            // shutdown or result line follows.
            if (e.Cancelled)
            {
                FormProgress.HideAndClear();
                showOfferScreen = false;
                return;
            }

            showOfferScreen = true;

            // Only non-null entries count as errors; for example, entries {info, null, info} give
            // errorCount 2.
            int errorCount = 0;
            foreach (BasicErrorInfo errorInfo in AVConverterInstance.ErrorInfos)
            {
                if (errorInfo != null)
                {
                    errorCount++;
                }
            }

            StringBuilder message = new StringBuilder();
            Functions.FinishSound sound;
            if (errorCount > 0)
            {
                sound = Functions.FinishSound.Stopped;
                // The error message is built from a format resource with the error count and the
                // total file count, then logged at error level.
                AppendFormatted(message, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1104), errorCount.ToString(), GetFileCount());
                if (Log.IsErrorEnabled)
                {
                    Log.Error(message.ToString());
                }
            }
            else
            {
                sound = Functions.FinishSound.Success;
                AppendValue(message, GetConversionSucceededText());
                if (Log.IsInfoEnabled)
                {
                    Log.Info(message.ToString());
                }
            }

            Functions.PlayFinishSound(sound);

            if (Log.IsTraceEnabled)
            {
                Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1196));
            }

            // The selected preset's video width and height are passed to the extender as a Point.
            appExtender.DoAction(Defs.ACT.OnAllItemsComplete, null, new Point(GetSelectedPreset().VideoWidth, GetSelectedPreset().VideoHeight), null);

            if (Log.IsTraceEnabled)
            {
                Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1270));
            }

            appExtender.DoAction(Defs.ACT.PostConvert, this, GetSelectedOutputPath(), errorCount);

            object completed = appExtender.Get(Defs.PN.Completed);
            // closeWhenDone stays true only if it was already true and the extender returns a
            // boxed true for Completed; a null or false result clears it.
            closeWhenDone = closeWhenDone && completed != null && (bool)completed;

            // A ShutDown option of 1 takes precedence: the dialog is hidden, shutdown is requested
            // and the animation is started toward 50, and the method returns before the result
            // line and close handling.
            if (optionsProvider.Get(Defs.PN.ShutDown, 0) == 1)
            {
                FormProgress.HideAndClear();
                if (Log.IsTraceEnabled)
                {
                    Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1330));
                }

                Functions.Shutdown(false, true);
                StartProgressAnimation(50);
                return;
            }

            // Exactly one result line is added: none failed gives success, errors at least equal
            // to the list item count give the all-failed error, and anything between (for example,
            // 2 errors out of 5 items) gives the partial-failure info line.
            if (errorCount == 0)
            {
                FormProgress.AddProcessString(new ProcessingString(ProcessingString.StringKind.Success));
            }
            else if (errorCount >= GetListItemCount(GetListItems(fileListView)))
            {
                FormProgress.AddProcessString(GetAllFilesFailedText(), FormProgress.CommonIcons.Error, FormProgress.GetColor(ProgressColorKind.Error));
            }
            else
            {
                FormProgress.AddProcessString(GetSomeFilesFailedText(), FormProgress.CommonIcons.Info, FormProgress.GetColor(ProgressColorKind.Current));
            }

            FormProgress.DisplayMode = ProgressDisplayMode.Completed;

            // When the close condition survives, the dialog is hidden and the animation is started
            // toward 0.
            if (closeWhenDone)
            {
                FormProgress.HideAndClear();
                if (Log.IsTraceEnabled)
                {
                    Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1388));
                }

                StartProgressAnimation(0);
            }

            if (Log.IsTraceEnabled)
            {
                Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1440));
            }
        }

        /// <summary>
        /// Each call resets the elapsed counter and replaces the target, so a later call overrides
        /// an animation already running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartProgressAnimation(int value)
        {
            if (InvokeRequired)
            {
                Invoke(new VoidIntDelegate(StartProgressAnimation), new object[] { value });
                return;
            }

            animationElapsed = 0;
            animationTarget = value;
            animationTimer.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillCategories()
        {
            // The selection is saved first because clearing the items resets SelectedIndex to -1.
            int index = categoryCombo.SelectedIndex;
            categoryCombo.Items.Clear();

            foreach (string category in presetCollection.Categories)
            {
                // The localized name is shown when the lookup gives text; otherwise the raw
                // category name is used.
                string localized = (string)stringResources.GetObject(category);
                categoryCombo.Items.Add(string.IsNullOrEmpty(localized) ? category : localized);
            }

            // On a first fill nothing was selected, so the stored LastCategoryIndex is used, and
            // it defaults to -1 because the combo was just cleared.
            if (index == -1)
            {
                index = GetProvider().Get(Defs.PN.LastCategoryIndex, categoryCombo.SelectedIndex);
            }

            // An out-of-range or still-unset index falls back to the default category's position,
            // which GetCategoryIndex finds by its displayed text.
            if (index >= categoryCombo.Items.Count || index == -1)
            {
                categoryCombo.SelectedIndex = GetCategoryIndex(presetCollection.DefaultCategory);
                return;
            }

            categoryCombo.SelectedIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillPresets(int categoryIndex)
        {
            // An index past the end is clamped to the first category, while -1 means no category
            // and leaves the preset list unchanged.
            if (categoryIndex >= presetCollection.Categories.Count)
            {
                categoryIndex = 0;
            }

            if (categoryIndex == -1)
            {
                return;
            }

            int selectedIndex = presetCombo.SelectedIndex;
            IList<Preset> presets = presetCollection.Presets;
            // Presets are matched by exact category string and keep the collection's order.
            IList<Preset> categoryPresets = new List<Preset>();
            string category = presetCollection.Categories[categoryIndex];

            foreach (Preset preset in presets)
            {
                if (preset.Category == category)
                {
                    categoryPresets.Add(preset);
                }
            }

            presetCombo.SetItems(GuiLib.CreateCustomItemsList(categoryPresets));

            // The previous selection is kept if still in range; otherwise the stored
            // LastPresetIndex is used when valid, else item 0. For example, with 4 items and a
            // stored 6, item 0 is selected. An empty list leaves the selection alone.
            if (selectedIndex >= presetCombo.Items.Count || selectedIndex == -1)
            {
                if (presetCombo.Items.Count > 0)
                {
                    int lastPresetIndex = GetProvider().Get(Defs.PN.LastPresetIndex, 0);
                    if (lastPresetIndex == -1 || presetCombo.Items.Count <= lastPresetIndex)
                    {
                        presetCombo.SelectedIndex = 0;
                    }
                    else
                    {
                        presetCombo.SelectedIndex = lastPresetIndex;
                    }
                }
            }
            else
            {
                presetCombo.SelectedIndex = selectedIndex;
            }

            RefreshComboBox(presetCombo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetCategoryIndex(string category)
        {
            // The name is converted to its displayed form exactly as FillCategories does, so
            // IndexOf matches the combo text; -1 is returned when it is absent.
            string localized = (string)stringResources.GetObject(category);
            if (!string.IsNullOrEmpty(localized))
            {
                category = localized;
            }

            return categoryCombo.Items.IndexOf(category);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeControls()
        {
            // Any failure loading the embedded images is swallowed, and the affected buttons keep
            // their current images.
            try
            {
                SetButtonImage(moveUpButton, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1486))));
                SetButtonImage(moveDownButton, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1552))));
                SetButtonImage(presetsButton, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1622))));
                SetButtonImage(optionsButton, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1720))));
            }
            catch
            {
            }

            // The tags button is hidden unless the tags-editing property holds a value that
            // IsTrueValue accepts.
            if (!FormattingFunctions.IsTrueValue(propman[DvsMain.App_TagsEditingEnabled_EN]))
            {
                SetControlVisible(tagsButton, false);
            }

            // An empty or null input filter falls back to the generic all-video-formats filter.
            addFilesDialog.Filter = GetInputFileFilter();
            if (string.IsNullOrEmpty(addFilesDialog.Filter))
            {
                addFilesDialog.Filter = VideoDefs.AllVideoFormatsFileDialogFilter;
            }
        }
    }
}
