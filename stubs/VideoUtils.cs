// Replacement of the maker's VideoUtils library. VideoFunctions runs Debian's ffmpeg tools;
// AudioFilePlayer (a device) and NativeMethods (the Windows theme API) are stand-ins.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;

namespace DVDVideoSoft.VideoUtils
{
    public static class VideoFunctions
    {
        /// <summary>Whether ffmpeg can be run.</summary>
        public static bool CheckForAVConverter()
        {
            string output;
            try
            {
                return Run("ffmpeg", "-version", out output) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Runs a tool to its end; gives its exit code, and its output and errors.</summary>
        public static int Run(string tool, string arguments, out string output)
        {
            using (Process process = Start(tool, arguments))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public static Process Start(string tool, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(tool, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            return Process.Start(info);
        }

        /// <summary>A path as one argument, with the program's "\" separators made "/" off Windows.</summary>
        public static string Quote(string path)
        {
            if (System.IO.Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            return "\"" + path.Replace("\"", "\\\"") + "\"";
        }
    }

    /// <summary>Stand-in for the Windows theme API: answers from Mono's visual styles.</summary>
    public static class NativeMethods
    {
        public static int IsThemeActive()
        {
            return Application.RenderWithVisualStyles ? 1 : 0;
        }
    }

    /// <summary>Stand-in for the preview player (a device): it keeps the file open and logs what it would play.</summary>
    public class AudioFilePlayer
    {
        public string FileName { get; private set; }
        public bool IsOpen { get { return FileName != null; } }

        public void Open(string fileName)
        {
            FileName = System.IO.File.Exists(fileName) ? fileName : null;
            DvsMain.Log.Info("Player: open " + fileName + (IsOpen ? "" : " failed"));
        }

        public void Play(bool loop)
        {
            DvsMain.Log.Info("Player: play " + FileName);
        }

        public void Close()
        {
            DvsMain.Log.Info("Player: stop " + FileName);
            FileName = null;
        }
    }
}
