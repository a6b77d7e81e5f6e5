/*
 * Closing, theme changes and lazily built helpers of the main form, plus the converter's event
 * handlers. AVConverterInstance creates the converter on first use, giving it TagsWriterInstance
 * and registering a callback on FormProgress. Building FormProgress also sets progressDialog,
 * which UpdateProgress and OnItemProcessed write to. Those two handlers may run on a worker
 * thread, so they re-invoke themselves on the UI thread before touching controls. The other form
 * properties each build their form once, set its icon and register it with locMgr so it follows
 * language changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.AVConverter;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Controls;

namespace FreeVideoToApp
{
	public sealed partial class Main : DvsMain
	{
		#region Overridden methods

		/// <summary>
		/// Before the base handler runs, this saves extender state and commits the output folder
		/// box. It also stores the selected category and preset indices, but only when a provider
		/// exists.
		/// </summary>
		protected override void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if (DvsMain.Log.IsTraceEnabled)
				DvsMain.Log.Trace("Main is closing");

			appExtender.DoAction(Defs.ACT.SaveState, null, null, null);

			// Calling the Leave handler treats a folder that was typed but never left as if focus
			// had moved away.
			folderTextField_Leave(outputFolderBox, new EventArgs());

			if (GetProvider() != null)
			{
				GetProvider().Set(Defs.PN.LastCategoryIndex, categoryCombo.SelectedIndex);
				GetProvider().Set(Defs.PN.LastPresetIndex, presetCombo.SelectedIndex);
			}

			showOfferScreen = false;

			base.OnFormClosing(sender, e);
		}

		/// <summary>
		/// The base call must come first because noVisualStyles is read from the field that the
		/// base call updates.
		/// </summary>
		public override void OnSystemThemeChanged(bool visualStylesEnabled)
		{
			base.OnSystemThemeChanged(visualStylesEnabled);

			presetCombo.AdjustTheme();
			UpdateThemeLabels(true);

			noVisualStyles = !this.visualStylesEnabled;

			if (formFrame.Initialized)
				formFrame.Adjust(themeLoader.IsBorderless, true);

			SetTheme(false);
			UpdateThemeLabels(true);
		}

		#endregion //Overridden methods

		#region Private methods

		/// <summary>
		/// A null extender value counts as enabled, while false yields a new empty list that is not
		/// cached. Otherwise the list is built once from the folder box, its label and any controls
		/// the extender supplies, then reused.
		/// </summary>
		private IList<Control> GetRelocatedControls()
		{
			bool b = true;

			object obj = appExtender.Get(Defs.PN.IsRelocatingControlsEnabled);
			if (obj != null)
				b = (bool)obj;

			if (! b)
				return new List<Control>();

			if (relocatedControls == null)
			{
				relocatedControls = new List<Control>();
				relocatedControls.Add(outputFolderBox);
				relocatedControls.Add(outputFolderLabel);

				if(appExtender != null)
				{
					IList<Control> customs = appExtender.Get(Defs.PN.RelocatedControls.ToString())
						as IList<Control>;
					if (customs != null)
						foreach (Control cntr in customs) 
							relocatedControls.Add(cntr);
				}
			}

			return relocatedControls;
		}

		/// <summary>
		/// Throws InitException until conversionSupportInitialized is set. sehr88ZOo4 is passed to
		/// Init only when isActivated, and TagsWriterInstance may be null here. The temp path is
		/// set again on every access, so a changed temp directory applies to the next conversion.
		/// </summary>
		private IAVConverter AVConverterInstance
		{
			get
			{
				if (!conversionSupportInitialized)
					throw new InitException(Strings.CANTINITAVCONVERTER);

				if (avConverter == null)
				{
					avConverter = new AVConverter(DvsMain.Log);

					avConverter.Init(TagsWriterInstance, isActivated ? sehr88ZOo4 : null, false);

					avConverter.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(UpdateProgress);
					avConverter.Complete += new EventHandler<RunWorkerCompletedEventArgs>(OnConversionCompleted);
					avConverter.ItemProcessed += new EventHandler<ItemProcessedEventArgs>(OnItemProcessed);
					avConverter.ProceedToNextItem += new EventHandler<EventArgs<int>>(OnConversionItemStarted);

					// Reading FormProgress here creates the progress form, which also sets
					// progressDialog for the progress handlers.
					this.AddCallbackNotifier(this.FormProgress,
						new EventHandler(avConverter.ClientIsReadyToReceiveNotifications));
				}

				avConverter.SetTempPath(GetTempDirectory());

				return avConverter;
			}
		}

		private FormProgress FormProgress
		{
			get
			{
				if (progressForm == null)
				{
					progressForm = new FormProgress(new FormProgress.StopProgressHandler(CancelProcessing), this);
					progressDialog = progressForm;

					progressForm.ShowProgressInCaption = false;

					progressForm.Icon = Icon;
					locMgr.Add(progressForm);
				}
				return progressForm;
			}
		}

		/// <summary>
		/// The writer is kept even when Init leaves it uninitialized, so Init is not retried.
		/// Callers then get null on every access.
		/// </summary>
		private IMediaTagsWriter TagsWriterInstance
		{
			get
			{
				if (tagsWriter == null)
				{
					tagsWriter = new MediaTagsWriter();
					tagsWriter.Init(sehr88ZOo4);
				}

				if (tagsWriter == null || !tagsWriter.Initialized)
					return null;
				return tagsWriter;
			}
		}

		private IPresetEditor PresetEditor
		{
			get
			{
				// Fetched on the first access only, so the editor is subscribed to theme changes
				// once and the provider keeps its entries.
				if (presetEditor != null)
					return presetEditor;
				presetEditor = propman.GetCodeObject(Main.PresetEditor_PN) as IPresetEditor;

				if (presetEditor != null)
				{
					// Theme changes raised through systemThemeChangedEvent reach the editor from
					// now on.
					systemThemeChangedEvent += (presetEditor as ILocalizable).OnSystemThemeChanged;

					locMgr.Add((ILocalizable)presetEditor);

					presetEditor.Icon = Icon;
				}

				// This runs whenever no editor is cached, including when GetCodeObject returned
				// null.
				presetEditorProvider = new PropsProvider(new RegistryPropsReader(appRegKey));
				presetEditorToolTip = new ToolTip(components);

				return presetEditor;
			}
		}

		private OptionsForm OptionsForm
		{
			get
			{
				if (optionsForm == null)
				{
					optionsForm = new OptionsForm(this);

					optionsForm.Icon = Icon;

					optionsForm.CultureChanged += new VoidStringDelegate(ApplyCulture);
					optionsForm.AppThemeChanged += new VoidStringDelegate(LoadTheme);
					optionsForm.CheckUpdatesClicked +=
						new EventHandler<EventArgs>(miCheckForUpdates_Click);

					DvsMain.Log.Trace(APP_INF.STRINGS.FRMNOPTIONS);

					// The extender may change the new form before it is registered for
					// localization.
					appExtender.DoAction(Defs.ACT.ModifyOptionsForm, optionsForm, null, null);

					locMgr.Add(optionsForm);
				}

				return optionsForm;
			}
		}

		private NameFormatForm NameFormatForm
		{
			get
			{
				if (nameFormatForm == null)
				{
					nameFormatForm = new NameFormatForm(Defs.REG.LASTAUTONAMINGFORMAT, appRegKey, false);
					
					nameFormatForm.Icon = Icon;
					locMgr.Add(nameFormatForm);
				}
				return nameFormatForm;
			}
		}

		private TagsForm TagsForm
		{
			get
			{
				if (tagsForm == null)
				{
					tagsForm = new TagsForm();

					tagsForm.Icon = Icon;
					locMgr.Add(tagsForm);

					// The tags provider is created together with the form, so it exists only after
					// the first access.
					tagsProvider = new PropsProvider(new RegistryPropsReader(appRegKey));
				}
				return tagsForm;
			}
		}

		/// <summary>
		/// This ORs IsTaggableFormat over every item's output name and returns the negation. An
		/// empty list gives true. Each item's Tag must be a ConversionItem, or the cast throws.
		/// </summary>
		private Boolean HasAny3gpConversions
		{
			get
			{
				bool b = false;
				
				foreach(ListViewItem item in fileListView.Items)
					b |= VideoDefs.IsTaggableFormat(((ConversionItem)item.Tag).OutFileName);

				return !b;
			}
		}

		private void UpdateProgress(object sender, ProgressChangedEventArgs e)
		{
			ProgressState state = e.UserState as ProgressState;

			if (InvokeRequired)
			{
				Invoke(new EventHandler<ProgressChangedEventArgs>(UpdateProgress), new object[] { sender, e });
				return;
			}

			// With a single file, that item's progress equals the overall progress, so per-item
			// values are shown as well.
			if (state.IsTotal || fileListView.Items.Count == 1)
				DisplayProgress((float)state.Value);

			// The float value is cast to int, dropping the fraction, for the dialog's total or
			// per-item bar.
			if (state.IsTotal)
				progressDialog.SetTotalProgress((int)state.Value);
			else
				progressDialog.SetProgress((int)state.Value);

			if (e.ProgressPercentage == 100)
				PlayBeep(beepAtCompletion);
		}

		private void OnItemProcessed(object sender, ItemProcessedEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler<ItemProcessedEventArgs>(OnItemProcessed), new object[] { sender, e });
				return;
			}

			if (DvsMain.Log.IsTraceEnabled)
				DvsMain.Log.Trace("");

			// The extender receives the finished item and true when State carries a
			// BasicErrorInfo, meaning the item failed.
			appExtender.DoAction(Defs.ACT.OnItemComplete, null, conversionItems[e.Index], (e.State as BasicErrorInfo) != null);

			BasicErrorInfo errorInfo = e.State as BasicErrorInfo;
			// On failure, the dialog's two latest lines are replaced by the file name in the error
			// colour, followed by a new in-progress line.
			if (errorInfo != null)
			{
				progressDialog.RemoveLastProcessString();
				progressDialog.RemoveLastProcessString();

				StringBuilder message = new StringBuilder(conversionItems[e.Index].FileName);

				MediaConvertionException exc = errorInfo.Exc as MediaConvertionException;
				if (exc != null && (VideoDefs.DVSConverterError)exc.Code == VideoDefs.DVSConverterError.INVALID_PRESET)
					message.AppendFormat("", "");

				progressDialog.AddProcessString(new ProcessingString(message.ToString(), progressDialog.GetColor(ProgressColorKind.Error)));
				progressDialog.AddProcessString(new ProcessingString(ProcessingString.StringKind.InProgress));
			}

			if (DvsMain.Log.IsTraceEnabled)
				DvsMain.Log.Trace("");
		}

		#endregion //Private methods
   }
}
