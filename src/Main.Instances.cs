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

		protected override void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if (DvsMain.Log.IsTraceEnabled)
				DvsMain.Log.Trace("Main is closing");

			// State is saved first, while the controls still hold their current values.
			xY6rnowg28.DoAction(Defs.ACT.SaveState, null, null, null);

			// Raised by hand so the file name field's pending text is applied before closing.
			folderTextField_Leave(oRZrS9bffy, new EventArgs());

			if (GetProvider() != null)
			{
				GetProvider().Set(Defs.PN.LastCategoryIndex, LFfg5fnxZV.SelectedIndex);
				GetProvider().Set(Defs.PN.LastPresetIndex, WKtgfGJhLh.SelectedIndex);
			}

			showOfferScreen = false;

			base.OnFormClosing(sender, e);
		}

		public override void OnSystemThemeChanged(bool visualStylesEnabled)
		{
			base.OnSystemThemeChanged(visualStylesEnabled);

			WKtgfGJhLh.AdjustTheme();
			// Controls are refreshed both before and after the theme is applied so layout matches
			// the new style.
			UpdateThemeLabels(true);

			terrMycqZH = !this.visualStylesEnabled;

			if (Ov4rep36Vp.Initialized)
				Ov4rep36Vp.Adjust(themeLoader.IsBorderless, true);

			SetTheme(false);
			UpdateThemeLabels(true);
		}

		#endregion //Overridden methods

		#region Private methods

		private IList<Control> GetRelocatedControls()
		{
			bool b = true;

			// Relocation stays enabled unless the setting is present and false.
			object obj = xY6rnowg28.Get(Defs.PN.IsRelocatingControlsEnabled);
			if (obj != null)
				b = (bool)obj;

			if (! b)
				return new List<Control>();

			// The list is built once and cached, so custom controls reported later are not added.
			if (Lp7rdEq5EK == null)
			{
				Lp7rdEq5EK = new List<Control>();
				Lp7rdEq5EK.Add(oRZrS9bffy);
				Lp7rdEq5EK.Add(TMKgrL69ft);

				if(xY6rnowg28 != null)
				{
					IList<Control> customs = xY6rnowg28.Get(Defs.PN.RelocatedControls.ToString())
						as IList<Control>;
					if (customs != null)
						foreach (Control cntr in customs) 
							Lp7rdEq5EK.Add(cntr);
				}
			}

			return Lp7rdEq5EK;
		}

		private IAVConverter AVConverterInstance
		{
			get
			{
				// Fails early when conversion support could not be initialised, before any
				// converter is created.
				if (!BUYroxTI0h)
					throw new InitException(Strings.CANTINITAVCONVERTER);

				if (JfQrLkiwCN == null)
				{
					JfQrLkiwCN = new AVConverter(DvsMain.Log);

					// The tag writer may be null if it failed to initialise; the activation value
					// is passed only when the application is activated.
					JfQrLkiwCN.Init(TagsWriterInstance, isActivated ? sehr88ZOo4 : null, false);

					JfQrLkiwCN.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(UpdateProgress);
					JfQrLkiwCN.Complete += new EventHandler<RunWorkerCompletedEventArgs>(OnConversionCompleted);
					JfQrLkiwCN.ItemProcessed += new EventHandler<ItemProcessedEventArgs>(OnItemProcessed);
					JfQrLkiwCN.ProceedToNextItem += new EventHandler<EventArgs<int>>(OnConversionItemStarted);

					this.AddCallbackNotifier(this.FormProgress,
						new EventHandler(JfQrLkiwCN.ClientIsReadyToReceiveNotifications));
				}

				// The temp path is set on every access so a changed temp directory takes effect on
				// the next conversion.
				JfQrLkiwCN.SetTempPath(GetTempDirectory());

				return JfQrLkiwCN;
			}
		}

		private FormProgress FormProgress
		{
			get
			{
				if (Grsrcjk82h == null)
				{
					Grsrcjk82h = new FormProgress(new FormProgress.StopProgressHandler(CancelProcessing), this);
					soWr6SPKrs = Grsrcjk82h;

					Grsrcjk82h.ShowProgressInCaption = false;

					Grsrcjk82h.Icon = Icon;
					locMgr.Add(Grsrcjk82h);
				}
				return Grsrcjk82h;
			}
		}

		private IMediaTagsWriter TagsWriterInstance
		{
			get
			{
				if (Mmkr46kGPH == null)
				{
					Mmkr46kGPH = new MediaTagsWriter();
					Mmkr46kGPH.Init(sehr88ZOo4);
				}

				// A writer that failed to initialise is kept but never handed out, so later calls
				// retry nothing and return null.
				if (Mmkr46kGPH == null || !Mmkr46kGPH.Initialized)
					return null;
				return Mmkr46kGPH;
			}
		}

		private IPresetEditor PresetEditor
		{
			get
			{
				// Fetched on the first access only, so the editor is subscribed to theme changes
				// once and the provider keeps its entries.
				if (n0grvFsfJo != null)
					return n0grvFsfJo;
				n0grvFsfJo = propman.GetCodeObject(Main.PresetEditor_PN) as IPresetEditor;

				if (n0grvFsfJo != null)
				{
					systemThemeChangedEvent += (n0grvFsfJo as ILocalizable).OnSystemThemeChanged;

					locMgr.Add((ILocalizable)n0grvFsfJo);

					n0grvFsfJo.Icon = Icon;
				}

				NEUr33c9JV = new PropsProvider(new RegistryPropsReader(appRegKey));
				q = new ToolTip(W0kruuBtk3);

				return n0grvFsfJo;
			}
		}

		private OptionsForm OptionsForm
		{
			get
			{
				if (eSxrZb8T5a == null)
				{
					eSxrZb8T5a = new OptionsForm(this);

					eSxrZb8T5a.Icon = Icon;

					eSxrZb8T5a.CultureChanged += new VoidStringDelegate(ApplyCulture);
					eSxrZb8T5a.AppThemeChanged += new VoidStringDelegate(LoadTheme);
					eSxrZb8T5a.CheckUpdatesClicked +=
						new EventHandler<EventArgs>(miCheckForUpdates_Click);

					DvsMain.Log.Trace(APP_INF.STRINGS.FRMNOPTIONS);

					xY6rnowg28.DoAction(Defs.ACT.ModifyOptionsForm, eSxrZb8T5a, null, null);

					locMgr.Add(eSxrZb8T5a);
				}

				return eSxrZb8T5a;
			}
		}

		private NameFormatForm NameFormatForm
		{
			get
			{
				if (d0NrhcEsDB == null)
				{
					d0NrhcEsDB = new NameFormatForm(Defs.REG.LASTAUTONAMINGFORMAT, appRegKey, false);
					
					d0NrhcEsDB.Icon = Icon;
					locMgr.Add(d0NrhcEsDB);
				}
				return d0NrhcEsDB;
			}
		}

		private TagsForm TagsForm
		{
			get
			{
				if (n == null)
				{
					n = new TagsForm();

					n.Icon = Icon;
					locMgr.Add(n);

					p = new PropsProvider(new RegistryPropsReader(appRegKey));
				}
				return n;
			}
		}

		private Boolean HasAny3gpConversions
		{
			get
			{
				bool b = false;
				
				foreach(ListViewItem item in NafrKYLxxV.Items)
					b |= VideoDefs.IsTaggableFormat(((ConversionItem)item.Tag).OutFileName);

				// Returns true only when no output file is a taggable format; an empty list also
				// gives true.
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

			// The caption progress follows the total, or the only item when the list holds a
			// single file, so one-file runs still show progress.
			if (state.IsTotal || NafrKYLxxV.Items.Count == 1)
				DisplayProgress((float)state.Value);

			if (state.IsTotal)
				soWr6SPKrs.SetTotalProgress((int)state.Value);
			else
				soWr6SPKrs.SetProgress((int)state.Value);

			if (e.ProgressPercentage == 100)
				PlayBeep(y0yrpIPyJZ);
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

			// The item is reported before the error handling, passing whether the item failed as
			// the last argument.
			xY6rnowg28.DoAction(Defs.ACT.OnItemComplete, null, aycrk6dSRv[e.Index], (e.State as BasicErrorInfo) != null);

			BasicErrorInfo errorInfo = e.State as BasicErrorInfo;
			if (errorInfo != null)
			{
				// Two strings are removed because the last item added both its own line and an
				// in-progress line; both are replaced by the error line and a new in-progress
				// line.
				soWr6SPKrs.RemoveLastProcessString();
				soWr6SPKrs.RemoveLastProcessString();

				StringBuilder message = new StringBuilder(aycrk6dSRv[e.Index].FileName);

				MediaConvertionException exc = errorInfo.Exc as MediaConvertionException;
				if (exc != null && (VideoDefs.DVSConverterError)exc.Code == VideoDefs.DVSConverterError.INVALID_PRESET)
					message.AppendFormat("", "");

				soWr6SPKrs.AddProcessString(new ProcessingString(message.ToString(), soWr6SPKrs.GetColor(ProgressColorKind.Error)));
				soWr6SPKrs.AddProcessString(new ProcessingString(ProcessingString.StringKind.InProgress));
			}

			if (DvsMain.Log.IsTraceEnabled)
				DvsMain.Log.Trace("");
		}

		#endregion //Private methods
   }
}
