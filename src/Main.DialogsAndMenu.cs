using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.Utils;

namespace FreeVideoToApp
{
    public sealed partial class Main : DVDVideoSoft.AppFx.DvsMain
	{
		// -------- EVENT HANDLERS --------
		/// <summary>
		/// Handles "Presets" button Click event
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void btnPresets_Click(object sender, EventArgs e)
		{
			IPresetEditor editor = PresetEditor;
			if (editor == null)
				return;

			// Both selections are read before the editor runs, because the lists are cleared and
			// refilled afterwards and the old positions would be lost.
			int index = fl7kMV6Wfx0KHSLRUH(categoryCombo);
			int presetIndex = fl7kMV6Wfx0KHSLRUH(presetCombo);

			presetEditorProvider.Set((string)qh26A9g0593o4Wr9RHn(editor), (object)AVConverterInstance.GetCapability());
			// The extender is added only when it is not a DummyExtender and only when no entry
			// under that key exists yet, so an earlier value is never overwritten.
			if (!(appExtender is DummyExtender) && !presetEditorProvider.ContainsKey((string)FrSOv3gF2wqPHlMTD8T(editor)))
				presetEditorProvider.Set((string)FrSOv3gF2wqPHlMTD8T(editor), (object)appExtender);

			fSmGo8gVxR2G759nshC(editor, presetCollection);

			// User can select a preset for edit / view or leave all unchanged
			Preset current;
			// With no preset selected, the editor opens on a new empty Preset instead of null.
			if (UMosXyrGat0fdoR2sdx(presetCombo) != null)
				current = (UMosXyrGat0fdoR2sdx(presetCombo) as CustomListItem<CustomListItemRow>).Object as Preset;
			else
				current = new Preset();

			Preset selPreset;
			if (editor.ShowModal(this, presetEditorProvider, current, out selPreset))
			{
				// process selected preset
				presetCollection = (PresetCollection)VjLIMfgjwA72VRFObdQ(editor);
				presetCollection.Save();

				// prepare categories
				FillPresets(fl7kMV6Wfx0KHSLRUH(categoryCombo));
				JGV3uyrrsfdw8XxJ3It(wrhDNkrxvJiTCEBTsBR(categoryCombo));
				foreach (string category in presetCollection.Categories) {
					cHa1wxrK1YgA7TgrDUf(wrhDNkrxvJiTCEBTsBR(categoryCombo), category);
				}

				// The category list was rebuilt from the saved collection, so an index taken
				// before editing can now point past its end; fall back to the first category.
				if (index >= XC9T0TrW3c4AO4XPd4L(wrhDNkrxvJiTCEBTsBR(categoryCombo)))
					index = 0;

				FillCategories();
				QuGYeyrbqNdFCs2rjr2(categoryCombo, index);

				// Restore the old preset selection only when it still fits the rebuilt list and is
				// above zero; otherwise fall back to the first preset, or to no selection (-1)
				// when the list is empty.
				if (presetIndex < XC9T0TrW3c4AO4XPd4L(wrhDNkrxvJiTCEBTsBR(presetCombo)) && presetIndex > 0)
					QuGYeyrbqNdFCs2rjr2(presetCombo, presetIndex);
				else
					QuGYeyrbqNdFCs2rjr2(presetCombo, XC9T0TrW3c4AO4XPd4L(wrhDNkrxvJiTCEBTsBR(presetCombo)) > 0 ? 0 : -1);

				ax(presetCombo);
				ax(categoryCombo);
			}

			// A preset the user picked is applied even when the editor reports no change, so
			// viewing a preset and choosing it still takes effect.
			if (selPreset != null)
				tAjXL3MVB(selPreset);
		}

		/// <summary>
		/// Handles System.Windows.Forms.Timer Tick event
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void timer_Tick(object sender, EventArgs e)
		{
			animationElapsed += dwjKLqg35MkVNugIh4A(sender as System.Windows.Forms.Timer);

			// The timer adds its interval on every tick and closes the form once the running total
			// exceeds the target.
			if (animationElapsed > animationTarget)
				Pk7qLqgMy458lw3yuTJ(this);
		}

		/// <summary>
		/// Handles "Options" button Click event
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void btnOptions_Click(object sender, EventArgs e)
		{
			if (DvsMain.Log.IsDebugEnabled) {
				DvsMain.Log.Debug(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4098));
			}

			string val = propman[iTunesPlaylistEnabled_PN];
			// The detected iTunes state is passed only when the playlist setting is non-empty and
			// passes both checks against the two stored strings; in every other case the dialog is
			// told iTunes is not installed.
			if (!tD4niJrNP3pptciiakx(val) &&
			    bs(val, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4146)) &&
			    bs(val, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4160))) {
				optionsProvider.Set(OptionsForm.ITunesInstalled_PN, (object)IsEIsMZbu());
			} else {
				optionsProvider.Set(OptionsForm.ITunesInstalled_PN, (object)false);
			}

			optionsProvider.Set(((object)DVDVideoSoft.AppFxApi.Defs.PN.AvailableThemes).ToString(), (object)availableThemes);
			optionsProvider.Set(((object)DVDVideoSoft.AppFxApi.Defs.PN.CurrentTheme).ToString(), themeLoader != null ? themeLoader.Name : "");
			optionsProvider.Set(((object)DVDVideoSoft.AppFxApi.Defs.PN.CurrentCulture).ToString(), locMgr.CurrentCulture);
			optionsProvider.Set(((object)DVDVideoSoft.AppFxApi.Defs.PN.VersionStr).ToString(), versionStr);

			kTZAAEKms();

			if (DvsMain.Log.IsTraceEnabled) {
				DvsMain.Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4166));
			}

			// BeforeConfigurationChanged is raised before the dialog opens and
			// ConfigurationChanged after it, whether the user pressed OK or cancelled.
			appExtender.DoAction(DVDVideoSoft.AppFxApi.Defs.ACT.BeforeConfigurationChanged, this, this.GetProvider(), null);

			// Settings are written to the registry only when the dialog returns OK.
			if (kTZAAEKms().ShowModal(optionsProvider) == System.Windows.Forms.DialogResult.OK) {
				((DVDVideoSoft.Utils.IPropsSaveToHelper)optionsProvider).SaveTo((DVDVideoSoft.Utils.IPropsWriter)new DVDVideoSoft.Utils.RegistryPropsWriter(appRegKey));
			}

			if (DvsMain.Log.IsTraceEnabled) {
				DvsMain.Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4256));
			}

			appExtender.DoAction(DVDVideoSoft.AppFxApi.Defs.ACT.ConfigurationChanged, this, this.GetProvider(), null);

			if (DvsMain.Log.IsDebugEnabled) {
				DvsMain.Log.Debug(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4334));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			NameFormatForm.Extension = NlHkuLHyY();
			bt(NameFormatForm, this);
		}


		/// <summary>
		/// Handles "Add" button Click event
		/// </summary>		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnAdd_Click(object sender, EventArgs e)
		{
			IList<ConversionItem> files = CreateListOfFiles(true);

			if (TagsForm.ShowModal(this, files))
				Do47RY19d(files);
		}

		/// <summary>
		/// Handles ContextMenuStrip Opening event
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void mnuFile_Opening(object sender, CancelEventArgs e)
		{
			KoPb4ygtXZRCe7kFhfP(removeSelectedMenuItem, Yfm7narJBYWK9RhnawW(vs8bg6PmJCEZ7XTPkv(fileListView)) == 1);
			KoPb4ygtXZRCe7kFhfP(tagsMenuItem, OnVuo0g96Sxa5JVCYy9(removeSelectedMenuItem) && bb(tagsButton));
			KoPb4ygtXZRCe7kFhfP(selectAllMenuItem, (BpxjOekAbThhbm1eDb(lEU3rAdyBDEcjmVoQo(fileListView)) > 0));
			KoPb4ygtXZRCe7kFhfP(clearAllMenuItem, OnVuo0g96Sxa5JVCYy9(selectAllMenuItem));

			bool singleSelected = Yfm7narJBYWK9RhnawW(vs8bg6PmJCEZ7XTPkv(fileListView)) == 1;

			// "Play file" availability
			KoPb4ygtXZRCe7kFhfP(playMenuItem, singleSelected && AudioFormat.IsPlayable((string)D0UEk4r6PblB1wkRA6n(EPGfQtrvSWNaVM0RvvH(vs8bg6PmJCEZ7XTPkv(fileListView), 0))));
			KoPb4ygtXZRCe7kFhfP(playSeparator, OnVuo0g96Sxa5JVCYy9(playMenuItem));

			TtOxGVg5jSjwfFpnEOE(cFexY5ga2HCFixOVg1C(audioTrackMenuItem));

			// Audio track choices are built only for exactly one selected file; the track submenu
			// is cleared before this check, so it stays empty when several files are selected.
			if (!singleSelected)
				return;

			ConversionItem	item		= (ConversionItem)XNGw4Ni5TcO8MpHDKn(EPGfQtrvSWNaVM0RvvH(vs8bg6PmJCEZ7XTPkv(fileListView), 0));
			TrackSet		trackSet	= item.TrackSet as TrackSet;

			// render "select audio track" menu
			foreach (TrackSet.BasicTrackInfo trackInfo in trackSet.Tracks) {
				ToolStripItem menu = (ToolStripItem)uQBTUdgmZWLrVj23b3Y(cFexY5ga2HCFixOVg1C(audioTrackMenuItem), trackInfo.Name, null, new EventHandler(TrackMenu_Click));
				// The track's internal index is stored on the menu item so the click handler can
				// tell which track was chosen.
				bu(menu, (object)trackInfo.InternalIndex);
			}

			ConversionInfo info = (ConversionInfo)item.Info;
			// Only the first selected audio track id is shown as checked.
			if (RS6R3oNxQ4sinuP1yRf(info.SelectedAudioTrackIds) > 0) {
				ToolStripMenuItem menuSelectTrack = l3XpwANrh7JDHsZBM8W(cFexY5ga2HCFixOVg1C(audioTrackMenuItem), info.SelectedAudioTrackIds[0]) as ToolStripMenuItem;
				lmCupRgfrIjowAfWWlm(menuSelectTrack, true);
			}
		}

		/// <summary>
		/// Opens the DVD converter program if it is installed, otherwise its web page
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void lnkDvdVideoConverter_Click(object sender, EventArgs e)
		{
			Process process = new Process();

			Qr2PJ4NNdWjvxm9GvJS(HgqBGoNg91otX6ZPks4(process), DVDVideoSoft.Utils.Programs.GetAppPath(appAsmName));

			// When the converter's path is found, it is started with the current UI culture as its
			// argument; otherwise the program's web page opens.
			if (InnuYXliLKmFG5xCoT(rYi7hxNKySB7vTfkPTh(HgqBGoNg91otX6ZPks4(process)))) {
				nAqaVsN1var8Y9rHPfZ(HgqBGoNg91otX6ZPks4(process), y7QnLTNyh0G3D7l1Afn(BjaP7WNb0GrQbDMfM7U(ogy17ANWpiYy9xAKKkd())));
				w4rhS6Now3luUCQg3wt(process);
				return;
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder(DVDVideoSoft.Utils.Programs.CompanyRootUrl);

			string localeID = DVDVideoSoft.Utils.LocaleUtils.GetDvsLocaleId((string)y7QnLTNyh0G3D7l1Afn(BjaP7WNb0GrQbDMfM7U(ogy17ANWpiYy9xAKKkd())), false);
			// The locale part goes into the URL only when a locale id is found for the current
			// culture.
			if (!tD4niJrNP3pptciiakx(localeID))
				aw(sb, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4382), localeID);

			Il4bT3aCAFAoU4nYj9(sb, DVDVideoSoft.Utils.Programs.GetProgramPageUrlSubstring(DVDVideoSoft.Utils.Programs.ID.FreeDVDVideoConverter));

			KXnxJWNeb1xdGI0kddn(sb.ToString());
		}

		/// <summary>
		/// Checks all items of the file list
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void mnuCheckAll_Click(object sender, EventArgs e) 
		{
			foreach (ListViewItem item in lEU3rAdyBDEcjmVoQo(fileListView)) {
				Rxua81RbXdpNe0bp6v(item, true);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lvFiles_MouseUp(object sender, MouseEventArgs e)
        {
            // When nothing is selected after a mouse-up and the list has items, the last item is
            // selected.
            if (nMplF5r4T0puR5Nl0kO(JUtnInrUEl56jdtKcpQ(fileListView)) == 0 && BpxjOekAbThhbm1eDb(lEU3rAdyBDEcjmVoQo(fileListView)) > 0)
            {
                fNHwVnNAZAeRji1C6Xx(JUtnInrUEl56jdtKcpQ(fileListView), BpxjOekAbThhbm1eDb(lEU3rAdyBDEcjmVoQo(fileListView)) - 1);
            }
        }
    }
}
