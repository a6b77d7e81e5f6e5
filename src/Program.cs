using System;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;

namespace FreeVideoToApp
{
    internal static class Program
    {
        /// <summary>
        /// Creates the main form and runs it; configuration is required when the program was
        /// restarted by Restart(true).
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FreeVideoToApp.Main main = new FreeVideoToApp.Main();
            main.Init(Environment.GetEnvironmentVariable(DvsMain.ConfigurationRequired_EV) == "1");
            Application.Run(main);
        }
    }
}
