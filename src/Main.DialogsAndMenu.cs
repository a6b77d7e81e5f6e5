/*
 * Event handlers of the main form that open the preset, options, name format and tags dialogs and
 * drive the file list's context menu. The preset and options handlers load shared providers with
 * the current application state, show a modal dialog, and write the results back to storage and
 * the combos only when the user confirms. The context menu handler enables its items from the
 * current selection and rebuilds the audio track submenu. A timer handler adds up elapsed ticks
 * and closes the form once a target time is passed.
 */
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
			// With no editor the handler returns at once, before any provider entry or combo is
			// touched.
			IPresetEditor editor = PresetEditor;
			if (editor == null)
				return;

			// Both indices are read before the editor opens so the same selection can be restored
			// after the combos are rebuilt.
			int index = GetComboSelectedIndex(categoryCombo);
			int presetIndex = GetComboSelectedIndex(presetCombo);

			// The capability entry is overwritten on every open, so the editor always sees the
			// converter's current capability.
			presetEditorProvider.Set((string)GetCapabilityEntryName(editor), AVConverterInstance.GetCapability());
			// The extender entry is stored once, and only for a real extender; later opens keep
			// the first stored value.
			if (!(appExtender is DummyExtender) && !presetEditorProvider.ContainsKey((string)GetExtenderEntryName(editor)))
				presetEditorProvider.Set((string)GetExtenderEntryName(editor), appExtender);

			SetEditorPresets(editor, presetCollection);

			// User can select a preset for edit / view or leave all unchanged
			Preset current;
			// When no preset is selected, a fresh empty Preset is passed, so the editor never
			// receives a null current preset.
			if (GetComboSelectedItem(presetCombo) != null)
				current = (GetComboSelectedItem(presetCombo) as CustomListItem<CustomListItemRow>).Object as Preset;
			else
				current = new Preset();

			Preset selPreset;
			// selPreset comes back whether or not the dialog was confirmed, which is why it is
			// checked again after this block.
			if (editor.ShowModal(this, presetEditorProvider, current, out selPreset))
			{
				// process selected preset
				presetCollection = (PresetCollection)GetEditorPresets(editor);
				// The edited collection is saved as soon as it is read back from the editor.
				presetCollection.Save();

				// prepare categories
				FillPresets(GetComboSelectedIndex(categoryCombo));
				ClearComboItems(GetComboItems(categoryCombo));
				foreach (string category in presetCollection.Categories) {
					AddComboItem(GetComboItems(categoryCombo), category);
				}

				// Falls back to the first category when the list shrank, e.g. a saved index of 4
				// with 3 categories becomes 0.
				if (index >= GetComboItemCount(GetComboItems(categoryCombo)))
					index = 0;

				FillCategories();
				SetComboSelectedIndex(categoryCombo, index);

				// A saved index of 0 takes the else branch, which still picks 0 when presets exist
				// and -1 when the list is empty.
				if (presetIndex < GetComboItemCount(GetComboItems(presetCombo)) && presetIndex > 0)
					SetComboSelectedIndex(presetCombo, presetIndex);
				else
					SetComboSelectedIndex(presetCombo, GetComboItemCount(GetComboItems(presetCombo)) > 0 ? 0 : -1);

				RefreshComboBox(presetCombo);
				RefreshComboBox(categoryCombo);
			}

			// Runs after the combos are rebuilt, so a preset picked in the editor overrides the
			// restored selection.
			if (selPreset != null)
				SelectPreset(selPreset);
		}

		/// <summary>
		/// Handles System.Windows.Forms.Timer Tick event
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void timer_Tick(object sender, EventArgs e)
		{
			// With a 50 ms interval and a target of 1000, the total reaches 1050 on the 21st tick
			// and the form closes.
			animationElapsed += GetTimerInterval(sender as System.Windows.Forms.Timer);

			// The timer adds its interval on every tick and closes the form once the running total
			// exceeds the target.
			if (animationElapsed > animationTarget)
				CloseForm(this);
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

			// The install check runs only when the setting is non-empty and matches neither of the
			// two compared values, ignoring case; otherwise the option is reported as false.
			string val = propman[iTunesPlaylistEnabled_PN];
			if (!IsNullOrEmptyText(val) &&
			    DiffersIgnoringCase(val, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4146)) &&
			    DiffersIgnoringCase(val, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4160))) {
				optionsProvider.Set(OptionsForm.ITunesInstalled_PN, IsITunesInstalled());
			} else {
				optionsProvider.Set(OptionsForm.ITunesInstalled_PN, false);
			}

			optionsProvider.Set(DVDVideoSoft.AppFxApi.Defs.PN.AvailableThemes.ToString(), availableThemes);
			// An empty name is sent when no theme loader exists.
			optionsProvider.Set(DVDVideoSoft.AppFxApi.Defs.PN.CurrentTheme.ToString(), themeLoader != null ? themeLoader.Name : "");
			optionsProvider.Set(DVDVideoSoft.AppFxApi.Defs.PN.CurrentCulture.ToString(), locMgr.CurrentCulture);
			optionsProvider.Set(DVDVideoSoft.AppFxApi.Defs.PN.VersionStr.ToString(), versionStr);

			GetOptionsForm();

			if (DvsMain.Log.IsTraceEnabled) {
				DvsMain.Log.Trace(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4166));
			}

			// The before and after notifications are both sent whether the dialog ends with OK or
			// is cancelled.
			appExtender.DoAction(DVDVideoSoft.AppFxApi.Defs.ACT.BeforeConfigurationChanged, this, this.GetProvider(), null);

			// Only an OK result writes the option values to the registry under appRegKey.
			if (GetOptionsForm().ShowModal(optionsProvider) == System.Windows.Forms.DialogResult.OK) {
				((DVDVideoSoft.Utils.IPropsSaveToHelper)optionsProvider).SaveTo(new DVDVideoSoft.Utils.RegistryPropsWriter(appRegKey));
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
		private void btnNameFormat_Click(object sender, EventArgs e)
		{
			// The extension is set before the dialog opens so the dialog matches the selected
			// output format.
			NameFormatForm.Extension = GetSelectedExtension();
			ShowFormDialog(NameFormatForm, this);
		}


		/// <summary>
		/// Handles "Tags" button Click event
		/// </summary>		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnTags_Click(object sender, EventArgs e)
		{
			IList<ConversionItem> files = CreateListOfFiles(true);

			// Edited items are kept only when the tags dialog is confirmed.
			if (TagsForm.ShowModal(this, files))
				KeepEditedItems(files);
		}

		/// <summary>
		/// Handles ContextMenuStrip Opening event
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void fileListMenu_Opening(object sender, CancelEventArgs e)
		{
			// Remove needs exactly one selected item, and Tags needs that same condition plus an
			// enabled tags button.
			SetItemEnabled(removeSelectedMenuItem, GetSelectedItemCount(GetSelectedItems(fileListView)) == 1);
			SetItemEnabled(tagsMenuItem, IsItemEnabled(removeSelectedMenuItem) && IsControlEnabled(tagsButton));
			SetItemEnabled(selectAllMenuItem, (GetListItemCount(GetListItems(fileListView)) > 0));
			// Clear all follows Select all, so both require at least one item in the list.
			SetItemEnabled(clearAllMenuItem, IsItemEnabled(selectAllMenuItem));

			bool singleSelected = GetSelectedItemCount(GetSelectedItems(fileListView)) == 1;

			// "Play file" availability
			SetItemEnabled(playMenuItem, singleSelected && AudioFormat.IsPlayable((string)GetItemName(GetSelectedItemAt(GetSelectedItems(fileListView), 0))));
			SetItemEnabled(playSeparator, IsItemEnabled(playMenuItem));

			// The submenu is cleared on every opening, before the early return, so a multiple
			// selection leaves it empty and entries never pile up.
			ClearMenuItems(GetDropDownItems(audioTrackMenuItem));

			if (!singleSelected)
				return;

			ConversionItem	item		= (ConversionItem)GetItemTag(GetSelectedItemAt(GetSelectedItems(fileListView), 0));
			TrackSet		trackSet	= item.TrackSet as TrackSet;

			// render "select audio track" menu
			foreach (TrackSet.BasicTrackInfo trackInfo in trackSet.Tracks) {
				ToolStripItem menu = (ToolStripItem)AddMenuItem(GetDropDownItems(audioTrackMenuItem), trackInfo.Name, null, new EventHandler(TrackMenu_Click));
				// Each track entry's tag holds the track's InternalIndex.
				SetItemTag(menu, trackInfo.InternalIndex);
			}

			ConversionInfo info = (ConversionInfo)item.Info;
			if (GetCollectionCount(info.SelectedAudioTrackIds) > 0) {
				// The first selected track id is used as a position in the submenu to choose the
				// item to check.
				ToolStripMenuItem menuSelectTrack = GetMenuItemAt(GetDropDownItems(audioTrackMenuItem), info.SelectedAudioTrackIds[0]) as ToolStripMenuItem;
				SetItemChecked(menuSelectTrack, true);
			}
		}

		/// <summary>
		/// Opens the DVD converter program if it is installed, otherwise its web page
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void lnkDvdVideoConverter_Click(object sender, EventArgs e)
		{
			Process process = new Process();

			// The local program path is tried first; if the file exists it starts with the UI
			// culture name, such as "de-DE", as its argument.
			SetStartFileName(GetStartInfo(process), DVDVideoSoft.Utils.Programs.GetAppPath(appAsmName));

			if (FileExists(GetStartFileName(GetStartInfo(process)))) {
				SetStartArguments(GetStartInfo(process), GetCultureName(GetCurrentUICulture(GetCurrentThread())));
				StartProcess(process);
				return;
			}

			// Otherwise a web address is built from the root URL, an optional locale part and the
			// program page part, then opened.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(DVDVideoSoft.Utils.Programs.CompanyRootUrl);

			string localeID = DVDVideoSoft.Utils.LocaleUtils.GetDvsLocaleId((string)GetCultureName(GetCurrentUICulture(GetCurrentThread())), false);
			if (!IsNullOrEmptyText(localeID))
				AppendFormatted(sb, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4382), localeID);

			AppendValue(sb, DVDVideoSoft.Utils.Programs.GetProgramPageUrlSubstring(DVDVideoSoft.Utils.Programs.ID.FreeDVDVideoConverter));

			OpenUrl(sb.ToString());
		}

		/// <summary>
		/// Selects all items of the file list
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void mnuSelectAll_Click(object sender, EventArgs e) 
		{
			foreach (ListViewItem item in GetListItems(fileListView)) {
				SetItemSelected(item, true);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lvFiles_MouseUp(object sender, MouseEventArgs e)
        {
            // A mouse up that leaves nothing selected in a non-empty list selects the last item,
            // e.g. index 4 of 5.
            if (GetSelectedIndexCount(GetSelectedIndices(fileListView)) == 0 && GetListItemCount(GetListItems(fileListView)) > 0)
            {
                AddSelectedIndex(GetSelectedIndices(fileListView), GetListItemCount(GetListItems(fileListView)) - 1);
            }
        }
    }
}
