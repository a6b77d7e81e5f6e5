/*
 * Sets up a static option name for the Main form and gives it a parameterless way to re-read
 * subscription info.
 */
using System.Windows.Forms;
using System.Resources;
using System.Xml.XPath;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.Resources;
using DVDVideoSoft.Utils;
using DVDVideoSoft.AVConverter;

using Controller = DVDVideoSoft.AppFx.Controller;

namespace FreeVideoToApp
{
	public sealed partial class Main : DvsMain
	{
		static Main()
		{
			// Runs once, before Main is first used, so the name is set before any instance reads
			// it.
			iTunesPlaylistEnabled_PN = Controller.UI_EN + ".Options.ITunesPlaylistEnabled";
		}

		private void ReloadSubscriptionInfo()
		{
			// Always passes true.
			ReadSubscriptionInfo(true);
		}
	}
}
