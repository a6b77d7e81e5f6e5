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
			noVisualStyles = NativeMethods.IsThemeActive() == 0;

			// The handler is detached while the items are rebuilt, so clearing and refilling the
			// list does not raise selection changes against a half-built list.
			categoryCombo.SelectedIndexChanged -= new EventHandler(profileBox_SelectedIndexChanged);
			categoryCombo.Items.Clear();
			foreach (string presetCategory in presetCollection.Categories)
			{
				string categoryText = stringResources.GetString(presetCategory);
				// A category with no localized text shows its raw key, so the entry is never
				// blank.
				categoryCombo.Items.Add(String.IsNullOrEmpty(categoryText) ? presetCategory : categoryText);
			}
			categoryCombo.SelectedIndexChanged += new EventHandler(profileBox_SelectedIndexChanged);

			FillCategories();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateThemeLabels(bool adjust)
		{
			string labelValue;

			if (adjust)
				formFrame.Adjust(themeLoader.IsBorderless, adjust);

			labelValue = null;
			if (themeLoader.Loaded)
				labelValue = themeLoader.GetProperty("LabelVisible");

			// Labels stay visible unless the theme explicitly sets LabelVisible to a false value;
			// a missing or empty property counts as visible.
			sourceFilesLabel.Visible = String.IsNullOrEmpty(labelValue) || !FormattingFunctions.IsFalseValue(labelValue);
			presetLabel.Visible = sourceFilesLabel.Visible;

			if (adjust)
				UpdateFrameColumnWidth(formFrame);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool LoadPresets()
		{
			// Load presets

			string profileFileName, fileName, fileNameInAppFolder;

			// A fresh collection on every call, so a retry after a failed load does not keep
			// partly parsed presets.
			presetCollection = new PresetCollection();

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
				presetCollection.Load(fileName);
			}
			catch (Exception)
			{
				// The flag allows one repair attempt per session: an unreadable file is moved
				// aside and the shipped copy is seeded again by the recursive call. A second
				// failure returns false instead of recursing forever.
				if (!presetsRepaired)
				{
					presetsRepaired = true;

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
			removeButton.Enabled = (fileListView.SelectedIndices.Count > 0);

			// With no real extender the second button follows the first; otherwise the extenders
			// decide its state.
			if (appExtender is DummyExtender)
			{
				tagsButton.Enabled = removeButton.Enabled;
			}
			else
			{
				if (Log.IsTraceEnabled)
					Log.Trace("Send CheckButtonsState to extenders");
				appExtender.DoAction(Defs.ACT.CheckButtonsState, null, null, null);
			}

			convertButton.Enabled = (fileListView.Items.Count > 0);

			moveDownButton.Enabled = fileListView.Items.Count > 1 && fileListView.SelectedItems.Count == 1;
			moveUpButton.Enabled = moveDownButton.Enabled;

			// The two assignments above are overwritten here and below. The first button is
			// disabled when any selected item is already last, the second when any is first, so a
			// selection at the edge cannot move past the end.
			moveDownButton.Enabled = fileListView.SelectedIndices.Count != 0 && fileListView.Items.Count > 1;
			foreach (int index in fileListView.SelectedIndices)
			{
				if (index == fileListView.Items.Count - 1)
					moveDownButton.Enabled = false;
			}

			moveUpButton.Enabled = fileListView.SelectedIndices.Count != 0 && fileListView.Items.Count > 1;
			foreach (int index in fileListView.SelectedIndices)
			{
				if (index == 0)
					moveUpButton.Enabled = false;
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
				(outputFolderBox.Text.EndsWith("\\") ? "" :"\\");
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

			appExtender.DoAction(Defs.ACT.OnFinalCultureChanged, this, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadTheme(string themeFileName)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("Load theme from " + themeFileName);

			themeLoader.Load(themeFileName);

			if (formFrame.Initialized)
				formFrame.Adjust(themeLoader.IsBorderless, true);

			SetTheme(true);
			UpdateThemeLabels(true);

			if (Log.IsTraceEnabled)
				Log.Trace("Send OnAppThemeChanged to extenders");
			appExtender.DoAction(Defs.ACT.OnAppThemeChanged, this, themeLoader, null);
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

			appExtender.DoAction(Defs.ACT.OnProcessingCancelled, this, null, null);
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
			SuspendControlLayout(this);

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

			ResumeSuspendedLayout(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetCulture(string culture)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("Set culture " + culture);

			Text = GetAppTitleWithVersion();

			if (formFrame.Initialized)
				ArrangeFrameCombos(formFrame,
					presetCollection.Categories.Count == 1 && presetCollection.Categories[0] == "Default");

			FormProgress.SetCaptionBase(GetProgressCaption(), true);

			categoryCombo.SelectedIndexChanged -= new EventHandler(profileBox_SelectedIndexChanged);
			FillCategories();
			categoryCombo.SelectedIndexChanged += new EventHandler(profileBox_SelectedIndexChanged);

			if (formFrame.Initialized)
			{
				AdjustFrameBoxLayout(formFrame, themeLoader.IsBorderless);
				formFrame.AdjustOnDpiChange();
			}

			if (Log.IsTraceEnabled)
				Log.Trace("Send OnCultureChanged to extenders");
			appExtender.DoAction(Defs.ACT.OnCultureChanged, this, hasShown, null);

			// Rerun with an empty list this would have nothing to refresh, so it runs only when
			// items exist.
			if (fileListView.Items.Count > 0)
				onSelectedIndexChanged(fileListView, new EventArgs());
		}
	}
}
