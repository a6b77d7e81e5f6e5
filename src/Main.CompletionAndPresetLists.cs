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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConversionItemStarted(object sender, DVDVideoSoft.Utils.EventArgs<int> e)
        {
            // Conversion events may arrive on a worker thread; marshal to the UI thread before
            // touching controls.
            if (InvokeRequired)
            {
                EventHandler<DVDVideoSoft.Utils.EventArgs<int>> handler = new EventHandler<DVDVideoSoft.Utils.EventArgs<int>>(OnConversionItemStarted);
                object[] args = new object[] { sender, e };
                Invoke(handler, args);
                return;
            }

            // Drops the trailing in-progress marker of the previous item so only one is shown; the
            // file name for the new item is then added with the in-progress marker after it.
            soWr6SPKrs.RemoveLastProcessString();
            soWr6SPKrs.SetProgress(1);
            soWr6SPKrs.AddProcessString(new ProcessingString(aycrk6dSRv[e.Value].FileName, soWr6SPKrs.GetColor(ProgressColorKind.Current)));
            soWr6SPKrs.AddProcessString(new ProcessingString(ProcessingString.StringKind.InProgress));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConversionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Log.IsTraceEnabled)
            {
                Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1058));
            }

            soWr6SPKrs.RemoveLastProcessString();
            Text = GetAppTitleWithVersion();
            ChangeProgressState(UIProgressState.NoProgress);

            // A cancelled batch clears the progress form and disables the offer screen before any
            // sound, log summary or post-convert action runs.
            if (e.Cancelled)
            {
                FormProgress.HideAndClear();
                showOfferScreen = false;
                return;
            }

            showOfferScreen = true;

            int errorCount = 0;
            // Null entries in ErrorInfos are skipped, so the count is the number of non-null error
            // records, not the list length.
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
                QKYyl6ta8A9bGWLF2m(message, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1104), errorCount.ToString(), RUhE42DHZ7fYJkXk9Z());
                if (Log.IsErrorEnabled)
                {
                    Log.Error(message.ToString());
                }
            }
            else
            {
                sound = Functions.FinishSound.Success;
                Il4bT3aCAFAoU4nYj9(message, qrvgc29QCG6aBttqXf());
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

            xY6rnowg28.DoAction(Defs.ACT.OnAllItemsComplete, null, new Point(ah().VideoWidth, ah().VideoHeight), null);

            if (Log.IsTraceEnabled)
            {
                Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1270));
            }

            xY6rnowg28.DoAction(Defs.ACT.PostConvert, this, GetSelectedOutputPath(), errorCount);

            object completed = xY6rnowg28.Get(Defs.PN.Completed);
            // Stays true only if it was already true and the post-convert action reported a boxed
            // true under Completed; a null or missing value turns it off.
            CZCrq5M7ik = CZCrq5M7ik && completed != null && (bool)completed;

            // A ShutDown setting of 1 ends here: the progress form is cleared, a shutdown is
            // requested and the animation restarts at 50, so no result string or completed mode is
            // shown.
            if (gPgr7qNCJN.Get(Defs.PN.ShutDown, 0) == 1)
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

            // Zero errors shows success; an error count at or above the computed threshold shows
            // the error icon; fewer errors than that shows an info line.
            if (errorCount == 0)
            {
                FormProgress.AddProcessString(new ProcessingString(ProcessingString.StringKind.Success));
            }
            else if (errorCount >= BpxjOekAbThhbm1eDb(lEU3rAdyBDEcjmVoQo(NafrKYLxxV)))
            {
                FormProgress.AddProcessString((string)uRFJlumXqqsmWjQVaA(), FormProgress.CommonIcons.Error, FormProgress.GetColor(ProgressColorKind.Error));
            }
            else
            {
                FormProgress.AddProcessString((string)cfU0NW58cCquBVCBRo(), FormProgress.CommonIcons.Info, FormProgress.GetColor(ProgressColorKind.Current));
            }

            FormProgress.DisplayMode = ProgressDisplayMode.Completed;

            if (CZCrq5M7ik)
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartProgressAnimation(int value)
        {
            if (InvokeRequired)
            {
                VoidIntDelegate handler = new VoidIntDelegate(StartProgressAnimation);
                Invoke(handler, new object[] { value });
                return;
            }

            // Resets the animation step counter and stores the target before enabling the timer,
            // so each start runs from the beginning.
            gMYrB0ZT4S = 0;
            r = value;
            V5mg4HYDVp.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillCategories()
        {
            int index = LFfg5fnxZV.SelectedIndex;
            LFfg5fnxZV.Items.Clear();

            foreach (string category in B44rOk62VA.Categories)
            {
                string localized = (string)UQnrEP3cnv.GetObject(category);
                LFfg5fnxZV.Items.Add(string.IsNullOrEmpty(localized) ? category : localized);
            }

            // With nothing selected before refilling, fall back to the saved category index,
            // defaulting to -1 when none is stored.
            if (index == -1)
            {
                index = GetProvider().Get(Defs.PN.LastCategoryIndex, LFfg5fnxZV.SelectedIndex);
            }

            // An out-of-range or missing index selects the default category, looked up through its
            // localized name.
            if (index >= LFfg5fnxZV.Items.Count || index == -1)
            {
                LFfg5fnxZV.SelectedIndex = GetCategoryIndex(B44rOk62VA.DefaultCategory);
                return;
            }

            LFfg5fnxZV.SelectedIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillPresets(int categoryIndex)
        {
            // An index past the end wraps to the first category; -1 means no category and leaves
            // the preset list untouched.
            if (categoryIndex >= B44rOk62VA.Categories.Count)
            {
                categoryIndex = 0;
            }

            if (categoryIndex == -1)
            {
                return;
            }

            int selectedIndex = WKtgfGJhLh.SelectedIndex;
            IList<Preset> presets = B44rOk62VA.Presets;
            IList<Preset> categoryPresets = new List<Preset>();
            string category = B44rOk62VA.Categories[categoryIndex];

            foreach (Preset preset in presets)
            {
                if (preset.Category == category)
                {
                    categoryPresets.Add(preset);
                }
            }

            WKtgfGJhLh.SetItems(GuiLib.CreateCustomItemsList(categoryPresets));

            // Keep the previous preset selection if it still fits the new list; otherwise use the
            // saved preset index, or 0 when that is -1 or too large. An empty list gets no
            // selection.
            if (selectedIndex >= WKtgfGJhLh.Items.Count || selectedIndex == -1)
            {
                if (WKtgfGJhLh.Items.Count > 0)
                {
                    int lastPresetIndex = GetProvider().Get(Defs.PN.LastPresetIndex, 0);
                    if (lastPresetIndex == -1 || WKtgfGJhLh.Items.Count <= lastPresetIndex)
                    {
                        WKtgfGJhLh.SelectedIndex = 0;
                    }
                    else
                    {
                        WKtgfGJhLh.SelectedIndex = lastPresetIndex;
                    }
                }
            }
            else
            {
                WKtgfGJhLh.SelectedIndex = selectedIndex;
            }

            ax(WKtgfGJhLh);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetCategoryIndex(string category)
        {
            // Items are stored by localized name when one exists, so the lookup must translate
            // first; returns -1 if the category is absent.
            string localized = (string)UQnrEP3cnv.GetObject(category);
            if (!string.IsNullOrEmpty(localized))
            {
                category = localized;
            }

            return LFfg5fnxZV.Items.IndexOf(category);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeControls()
        {
            // Missing or unreadable image resources are ignored, leaving the buttons without these
            // images.
            try
            {
                ay(hiugOeNZQ8, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1486))));
                ay(KfcgLqaM8s, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1552))));
                ay(D5wgq3fcnA, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1622))));
                ay(tu3gnNs5Oc, new Bitmap(typeof(Main).Assembly.GetManifestResourceStream(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(1720))));
            }
            catch
            {
            }

            if (!FormattingFunctions.IsTrueValue(propman[DvsMain.App_TagsEditingEnabled_EN]))
            {
                J2Q0sHrE2ksK6Oq5PnS(w, false);
            }

            uWKrs8IpWX.Filter = GetInputFileFilter();
            // Falls back to the all-video-formats filter when no input filter is configured.
            if (string.IsNullOrEmpty(uWKrs8IpWX.Filter))
            {
                uWKrs8IpWX.Filter = VideoDefs.AllVideoFormatsFileDialogFilter;
            }
        }
    }
}
