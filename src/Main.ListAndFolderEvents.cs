using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

using DVDVideoSoft;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.AppFxApi;

using DVDVideoSoft.Controls;

using DVDVideoSoft.AVConverter;

namespace FreeVideoToApp
{
	public sealed partial class Main : DvsMain
	{
// ReSharper disable InconsistentNaming

		private void saveListMenuItem_Click(object sender, System.EventArgs e)
		{
			// Each item's Tag is written on its own line, the same one-path-per-line layout the
			// load handler reads back. WriteLine adds one more line break after the last entry.
			if (saveListDialog.ShowDialog(this) == DialogResult.OK)
			{
				StringBuilder data;
				StreamWriter sw;
				int count = fileListView.Items.Count;

				data = new StringBuilder();

				for (int i = 0; i < count; i++)
				{
					data.AppendFormat("{0}\r\n", fileListView.Items[i].Tag);
				}

				sw = new StreamWriter(saveListDialog.FileName);

				sw.WriteLine(data.ToString());

				sw.Close();
			}
		}

		private void loadListMenuItem_Click(object sender, System.EventArgs e)
		{
			StringBuilder errlog;

			StreamReader sr;
			string buf;

			if (loadListDialog.ShowDialog(this) == DialogResult.OK)
			{
				RemoveAllMenuItemClicked(sender, e);

				errlog = new StringBuilder();

				sr = new StreamReader(loadListDialog.FileName);

				// Reads until ReadLine returns null at end of file. Each line is added on its own,
				// so one bad entry does not stop the rest.
				do
				{
					buf = sr.ReadLine();

					if (buf == null)
					{
						break;
					}
					try
					{
						AddItemToList(buf);
					}
					catch(FileAdditionException ex)
					{
						// Only duplicates are listed for the user. Other addition failures go to
						// the error log alone and are left out of the dialog.
						switch (ex.ErrorType)
						{
							case FileAdditionException.ErrorTypeEnum.AlreadyExist:
								errlog.Append(" * [");
								errlog.Append(buf);
								errlog.Append("]");
								errlog.Append(" - этот файл находится в списке уже.");
								break;
							default:
								if (Log.IsErrorEnabled)
									Log.Error("Failed to add file " + ex.Message);
								break;
						}
					}
				} while (true);

				sr.Close();

				UpdateButtonsState();

				// The dialog appears only if at least one line was rejected as a duplicate.
				if (errlog.Length > 0)
				{
					ShowMessageDialog("Следующие файлы не удалось добавить в список преобразования", errlog.ToString());
				}
			}
		}

		private void folderTextField_KeyUp(object sender, KeyEventArgs e)
		{
			// Any key except Tab marks the folder text as edited, so the Leave handler only saves
			// folders the user actually typed.
			if (e.KeyCode != Keys.Tab)
				outputFolderBox.Tag = true;
		}

		private void folderTextField_Leave(object sender, System.EventArgs e)
		{
			string sPrev;

			sPrev = GetProvider().GetString(Defs.PN.LastOutputFolder);

			try
			{
				// The result is discarded. The call is here only to throw ArgumentException for a
				// path with invalid characters.
				Path.IsPathRooted(outputFolderBox.Text);
			}
			catch (ArgumentException ex)
			{
				if (Log.IsErrorEnabled)
					Log.Error("Invalid destination folder " + ex.Message + "\n\tSetting previous value: ");

				outputFolderBox.Text = sPrev;

				outputFolderBox.Tag = false;
				return;
			}

			// Empty or relative paths are replaced by the last saved folder and marked as
			// unedited.
			if (outputFolderBox.Text.Equals("") || !Path.IsPathRooted(outputFolderBox.Text))
			{
				outputFolderBox.Text = sPrev;

				outputFolderBox.Tag = false;
			}

			if (outputFolderBox.Tag == null || !(bool) outputFolderBox.Tag)
				return;

			// The trailing separator makes file names appended later land inside the folder.
			if (!outputFolderBox.Text.EndsWith("\\"))
			{
				outputFolderBox.Text = outputFolderBox.Text + "\\";
			}

			// On success the edit flag is cleared and the folder is saved both to the registry and
			// to the provider.
			if (FileUtils.CreateDirectoryWithAlternate(outputFolderBox.Text, appPersonalProfileDir))
			{
				outputFolderBox.Tag = false;

				registry.SetValueSafe(Defs.PN.LastOutputFolder.ToString(), outputFolderBox.Text);

				GetProvider().Set(Defs.PN.LastOutputFolder, outputFolderBox.Text);
				return;
			}

			// If the folder could not be created, the profile directory is used when it exists,
			// and focus stays on the field.
			if (Directory.Exists(appPersonalProfileDir))
			{
				GetProvider().Set(Defs.PN.LastOutputFolder, appPersonalProfileDir);

				outputFolderBox.Text = appPersonalProfileDir;
			}

			outputFolderBox.Focus();
		}

		private void profileBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox box = sender as ComboBox;

			FillPresets(box.SelectedIndex);

			GetProvider().Set(Defs.PN.LastCategoryIndex, box.SelectedIndex);
		}


		private void onSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Log.IsTraceEnabled)
				Log.Trace("onSelectedIndexChanged");

			UpdateSelectedIndex();

			appExtender.DoAction(Defs.ACT.CheckButtonsState, null, null, null);
		}

		private void qualityBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void InputItemsListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] arFileNames;
			int i;

			// GetData gives null when the drop holds no file list.
			arFileNames = (string[]) e.Data.GetData(DataFormats.FileDrop);

			if (arFileNames == null)
			{
				return;
			}

			for (i = 0; i < arFileNames.Length; ++i)
			{
				// Extensions are lowercased before the filter lookup. Dropped files of other types
				// are skipped without notice.
				if (!addFilesDialog.Filter.Contains(Path.GetExtension(arFileNames[i]).ToLower()))
				{
					continue;
				}

				AddItemToList(arFileNames[i]);
			}

			if (fileListView.Items.Count > 0)
			{
				fileListView.EnsureVisible(fileListView.Items.Count - 1);
			}

			UpdateButtonsState();
		}

		private void InputItemsListView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

// ReSharper restore InconsistentNaming
		private void upButton_Click(object sender, System.EventArgs e)
		{
			ListViewItem lvi;

			fileListView.BeginUpdate();

			// If the first selected item is already at the top, nothing moves.
			if (fileListView.SelectedIndices.Count != 0 && fileListView.SelectedIndices[0] < 1)
			{
				fileListView.Focus();
				return;
			}

			foreach (int i in fileListView.SelectedIndices)
			{
				// The row above moves below, so each row keeps its own cells (a clone's cells
				// under Mono stay drawn at the row it was cloned from).
				lvi = fileListView.Items[i - 1];
				fileListView.Items.Remove(lvi);
				fileListView.Items.Insert(i, lvi);

				fileListView.Focus();

				fileListView.Items[i].Selected = false;
				fileListView.Items[i - 1].Focused = true;
				fileListView.Items[i - 1].Selected = true;
				fileListView.Items[i - 1].EnsureVisible();
			}

			fileListView.EndUpdate();
			UpdateButtonsState();
		}

		private void downButton_Click(object sender, System.EventArgs e)
		{
			ListViewItem lvi;
			int count;
			int index;
			int i;

			fileListView.BeginUpdate();

			count = fileListView.SelectedIndices.Count;

			// The last selected index must be at most Count-2 so that index+1 exists. With 5
			// items, index 3 may move but index 4 cannot.
			if (count != 0 && fileListView.SelectedIndices[count - 1] > fileListView.Items.Count - 2)
			{
				fileListView.Focus();
				return;
			}

			// Goes from the bottom selection up, so a moved item does not land on a selected index
			// that has not been handled yet.
			for (i = count - 1; i >= 0; --i)
			{
				index = fileListView.SelectedIndices[i];

				lvi = fileListView.Items[index + 1];
				fileListView.Items.Remove(lvi);
				fileListView.Items.Insert(index, lvi);

				fileListView.Focus();

				fileListView.Items[index].Selected = false;
				fileListView.Items[index + 1].Focused = true;
				fileListView.Items[index + 1].Selected = true;
				fileListView.Items[index + 1].EnsureVisible();
			}

			fileListView.EndUpdate();
			UpdateButtonsState();
		}
	}
}
