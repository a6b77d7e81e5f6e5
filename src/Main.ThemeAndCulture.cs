using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace FreeVideoToApp
{
	public sealed partial class Main : DvsMain
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PopulatePresets()
		{
			terrMycqZH = NativeMethods.IsThemeActive() == 0;

			// The handler is detached while the items are rebuilt, so clearing and refilling the
			// list does not raise selection changes against a half-built list.
			LFfg5fnxZV.SelectedIndexChanged -= new EventHandler(profileBox_SelectedIndexChanged);
			LFfg5fnxZV.Items.Clear();
			foreach (string presetCategory in B44rOk62VA.Categories)
			{
				string categoryText = UQnrEP3cnv.GetString(presetCategory);
				// A category with no localized text shows its raw key, so the entry is never
				// blank.
				LFfg5fnxZV.Items.Add(String.IsNullOrEmpty(categoryText) ? presetCategory : categoryText);
			}
			LFfg5fnxZV.SelectedIndexChanged += new EventHandler(profileBox_SelectedIndexChanged);

			FillCategories();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateThemeLabels(bool adjust)
		{
			string labelValue;

			if (adjust)
				Ov4rep36Vp.Adjust(themeLoader.IsBorderless, adjust);

			labelValue = null;
			if (themeLoader.Loaded)
				labelValue = themeLoader.GetProperty("LabelVisible");

			// Labels stay visible unless the theme explicitly sets LabelVisible to a false value;
			// a missing or empty property counts as visible.
			rjCgxGC2oB.Visible = String.IsNullOrEmpty(labelValue) || !FormattingFunctions.IsFalseValue(labelValue);
			g66g00JQM6.Visible = rjCgxGC2oB.Visible;

			if (adjust)
				ydT69V8D6nCRc9dpsd(Ov4rep36Vp);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool LoadPresets()
		{
			// Load presets

			string profileFileName, fileName, fileNameInAppFolder;

			// A fresh collection on every call, so a retry after a failed load does not keep
			// partly parsed presets.
			B44rOk62VA = new PresetCollection();

			profileFileName = GetProfileXmlFileName();
			fileName = appRoamingPath + profileFileName;
			fileNameInAppFolder = propman[Defs.PN.AppPath.ToString()] + profileFileName;

			// First run: the roaming copy is seeded from the copy shipped in the application
			// folder; later runs keep the user's edited file.
			if (!File.Exists(fileName))
			{
				try
				{
					File.Copy(fileNameInAppFolder, fileName);
				}
				catch
				{
					if (Log.IsErrorEnabled)
						Log.Error("Perhaps the " + fileNameInAppFolder + " file cannot be saved to the " + fileName + "." +
							" Check AppPath in the Registry for the correct location.");
					// Presets cannot be loaded without a roaming copy, so the caller gets false
					// instead of an empty list.
					return false;
				}
			}

			try
			{
				B44rOk62VA.Load(fileName);
			}
			catch (Exception)
			{
				// The flag allows one repair attempt per session: an unreadable file is moved
				// aside and the shipped copy is seeded again by the recursive call. A second
				// failure returns false instead of recursing forever.
				if (!s)
				{
					s = true;

					// For example, profiles.xml becomes profiles.bak.xml in the same folder; an
					// index is appended when that name is taken, so older backups are kept.
					string backupFileName = Path.GetDirectoryName(fileName) + "\\" +
						Path.GetFileNameWithoutExtension(fileName) + ".bak" + Path.GetExtension(fileName);
					backupFileName = FileUtils.AppendIndexToFileName(backupFileName);
					File.Move(fileName, backupFileName);

					return LoadPresets();
				}
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateButtonsState()
		{
			v.Enabled = (NafrKYLxxV.SelectedIndices.Count > 0);

			// With no real extender the second button follows the first; otherwise the extenders
			// decide its state.
			if (xY6rnowg28 is DummyExtender)
			{
				w.Enabled = v.Enabled;
			}
			else
			{
				if (Log.IsTraceEnabled)
					Log.Trace("Send CheckButtonsState to extenders");
				xY6rnowg28.DoAction(Defs.ACT.CheckButtonsState, null, null, null);
			}

			v0ArjKP2n2.Enabled = (NafrKYLxxV.Items.Count > 0);

			KfcgLqaM8s.Enabled = NafrKYLxxV.Items.Count > 1 && NafrKYLxxV.SelectedItems.Count == 1;
			hiugOeNZQ8.Enabled = KfcgLqaM8s.Enabled;

			// The two assignments above are overwritten here and below. The first button is
			// disabled when any selected item is already last, the second when any is first, so a
			// selection at the edge cannot move past the end.
			KfcgLqaM8s.Enabled = NafrKYLxxV.SelectedIndices.Count != 0 && NafrKYLxxV.Items.Count > 1;
			foreach (int index in NafrKYLxxV.SelectedIndices)
			{
				if (index == NafrKYLxxV.Items.Count - 1)
					KfcgLqaM8s.Enabled = false;
			}

			hiugOeNZQ8.Enabled = NafrKYLxxV.SelectedIndices.Count != 0 && NafrKYLxxV.Items.Count > 1;
			foreach (int index in NafrKYLxxV.SelectedIndices)
			{
				if (index == 0)
					hiugOeNZQ8.Enabled = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetSelectedOutputPath()
		{
			if (GetProvider() == null ||
				String.IsNullOrEmpty(GetProvider().GetString(Defs.PN.LastOutputFolder)))
				return appPersonalProfileDir;

			// The separator is added based on the text box contents, not on the stored folder
			// string.
			return GetProvider().GetString(Defs.PN.LastOutputFolder) +
				(oRZrS9bffy.Text.EndsWith("\\") ? "" :"\\");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyCulture(string culture)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("Apply culture " + culture);

			locMgr.WriteCurrentCulture();
			locMgr.ApplyCultureForAll(culture);

			if (Log.IsTraceEnabled)
				Log.Trace("Send OnFinalCultureChanged to extenders");

			xY6rnowg28.DoAction(Defs.ACT.OnFinalCultureChanged, this, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadTheme(string themeFileName)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("Load theme from " + themeFileName);

			themeLoader.Load(themeFileName);

			if (Ov4rep36Vp.Initialized)
				Ov4rep36Vp.Adjust(themeLoader.IsBorderless, true);

			SetTheme(true);
			UpdateThemeLabels(true);

			if (Log.IsTraceEnabled)
				Log.Trace("Send OnAppThemeChanged to extenders");
			xY6rnowg28.DoAction(Defs.ACT.OnAppThemeChanged, this, themeLoader, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void miCheckForUpdates_Click(object sender, EventArgs e)
		{
			CheckForUpdates(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelProcessing()
		{
			AVConverterInstance.Cancel();

			if (Log.IsTraceEnabled)
				Log.Trace("Send OnProcessingCancelled to extenders");

			xY6rnowg28.DoAction(Defs.ACT.OnProcessingCancelled, this, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool CheckForPrerequisites()
		{
			bool ok = VideoFunctions.CheckForAVConverter();
			if (!ok)
			{
				throw new ModuleMissingException("Cannot access the necessary DVDVideoSoft.AVConverter.dll module");
			}

			return ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BeforeSetCulture()
		{
			PkWOmYrc1bURmYYUguo(this);

			// Controls are hidden while texts change and are shown again in AfterSetCulture, so
			// these two calls must stay paired.
			foreach (Control control in GetRelocatedControls())
			{
				control.Visible = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AfterSetCulture()
		{
			foreach (Control control in GetRelocatedControls())
			{
				control.Visible = true;
			}

			C2a6oUrnX1DN6OYJNcH(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetCulture(string culture)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("Set culture " + culture);

			Text = GetAppTitleWithVersion();

			if (Ov4rep36Vp.Initialized)
				AsjIUvrZjIDk1LitwV0(Ov4rep36Vp,
					B44rOk62VA.Categories.Count == 1 && B44rOk62VA.Categories[0] == "Default");

			FormProgress.SetCaptionBase((string)l42a50rY32CG8ImQ2q3(), true);

			LFfg5fnxZV.SelectedIndexChanged -= new EventHandler(profileBox_SelectedIndexChanged);
			FillCategories();
			LFfg5fnxZV.SelectedIndexChanged += new EventHandler(profileBox_SelectedIndexChanged);

			if (Ov4rep36Vp.Initialized)
			{
				THkZgDrlrDiL0fhQe3i(Ov4rep36Vp, themeLoader.IsBorderless);
				Ov4rep36Vp.AdjustOnDpiChange();
			}

			if (Log.IsTraceEnabled)
				Log.Trace("Send OnCultureChanged to extenders");
			xY6rnowg28.DoAction(Defs.ACT.OnCultureChanged, this, hasShown, null);

			// Rerun with an empty list this would have nothing to refresh, so it runs only when
			// items exist.
			if (NafrKYLxxV.Items.Count > 0)
				onSelectedIndexChanged(NafrKYLxxV, new EventArgs());
		}
	}
}
