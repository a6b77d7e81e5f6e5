/*
 * Toggles playback of the selected file list entry through the shared filePlayer and keeps the
 * Play menu check in step with audio playback. It also wires Preferences to Restart, opens the
 * support page, and frees the designer components on dispose.
 */
using System;
using System.Windows.Forms;

using DVDVideoSoft.AVConverter;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace FreeVideoToApp
{
  #region class Main

  public sealed partial class Main : DvsMain
  {
    // ---------------------------------------------------------------
    #region constructor and destructor

    private void PlayMenuItemClicked(object sender, EventArgs e)
    {
      String path;
      bool isAudio;

      // Assumes at least one list item is selected; with none, SelectedIndices[0] throws. The
      // item's Name holds the file path.
      path = fileListView.Items[fileListView.SelectedIndices[0]].Name;
      // Any path not recognised as a video format is treated as audio.
      isAudio = !VideoDefs.IsVideoFormat(path);
      // For audio, Play works as a toggle: a second click while the player is open stops it
      // instead of reopening.
      if (isAudio && filePlayer.IsOpen)
      {
        filePlayer.Close();
        playMenuItem.Checked = false;
        return;
      }
      if (filePlayer.IsOpen)
      {
        filePlayer.Close();
      }
      // Open can fail silently, so IsOpen is rechecked before playing.
      filePlayer.Open(path);
      if (filePlayer.IsOpen)
      {
        filePlayer.Play(false);
        if (isAudio)
        {
          // Only audio playback checks the menu item, since video shows its own playback.
          playMenuItem.Checked = true;
        }
      }
      else
      {
        playMenuItem.Checked = false;
      }
    }

    private void OnPreferences(object sender, EventArgs e)
    {
      Restart(true);
    }
    
    // OnHelpSupport
    private void OnHelpSupport(object sender, EventArgs e)
    {
      OpenUrl(Programs.CompanyRootUrl);
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The designer container is disposed only on explicit disposal, not from a finalizer.
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    
    #endregion
  }
  #endregion
}
