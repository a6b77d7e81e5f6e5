using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreeVideoToApp.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread, pumps its messages, and answers modal dialogs.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        private static readonly Queue<Action<Form>> ModalHandlers = new Queue<Action<Form>>();
        private static System.Windows.Forms.Timer modalTimer;
        private static Form handled;

        static Ui()
        {
            Thread thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Work.Add(() =>
                {
                    try { body(); }
                    catch (Exception ex) { error = ex; }
                    finally { ModalHandlers.Clear(); done.Set(); }
                });
                done.WaitOne();
            }
            if (error != null)
                throw new TargetInvocationException(error.Message, error);
        }

        /// <summary>The next modal form that opens is handed to the handler.</summary>
        public static void OnModal(Action<Form> answer)
        {
            if (modalTimer == null)
            {
                modalTimer = new System.Windows.Forms.Timer { Interval = 100 };
                modalTimer.Tick += delegate
                {
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (modal != null && ModalHandlers.Count > 0 && modal != handled)
                    {
                        handled = modal;
                        Action<Form> handler = ModalHandlers.Dequeue();
                        modal.BeginInvoke((Action)(() => handler(modal)));
                    }
                    else if (modal == null)
                        handled = null;
                };
                modalTimer.Start();
            }
            ModalHandlers.Enqueue(answer);
            handled = null;
        }

        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static List<T> All<T>(Control parent) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    found.Add((T)c);
                found.AddRange(All<T>(c));
            }
            return found;
        }

        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            return All<T>(parent).FirstOrDefault(c => match == null || match(c));
        }

        public static void Click(Control parent, string text)
        {
            Find<Button>(parent, b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>The next file dialog is given these paths and confirmed.</summary>
        public static void AnswerFileDialog(params string[] paths)
        {
            OnModal(f =>
            {
                Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text =
                    paths.Length == 1 ? paths[0] : string.Join(" ", paths.Select(p => "\"" + p + "\""));
                Click(f, f.Controls.OfType<Button>().Any(b => b.Text == "Save") ? "Save" : "Open");
            });
        }

        /// <summary>The text of a message box that Mono shows.</summary>
        public static string MessageText(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return (string)field.GetValue(box);
        }
    }

    /// <summary>The program as its entry point starts it, on a clean profile.</summary>
    internal sealed class App : IDisposable
    {
        public static readonly string Work = Path.Combine(Path.GetTempPath(), "fvta-tests");
        public readonly Main Main;

        public App(bool configurationRequired = false, bool fresh = true)
        {
            if (fresh)
                Clean();
            Main = new Main();
            Main.Init(configurationRequired);
            // The test runner's own arguments are no files to convert.
            typeof(Main).GetField("commandLinePending", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Main, false);
            Main.Show();
            Ui.WaitFor(() => Main.Visible);
            Ui.Pump();
        }

        public static string RoamingDir { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FreeVideoToApp"); } }

        private static readonly CultureInfo StartCulture = Thread.CurrentThread.CurrentUICulture;

        public static void Clean()
        {
            Thread.CurrentThread.CurrentUICulture = StartCulture;
            Registry.CurrentUser.DeleteSubKeyTree("Software\\FreeVideoToApp", false);
            if (Directory.Exists(RoamingDir))
                Directory.Delete(RoamingDir, true);
            Directory.CreateDirectory(Work);
        }

        public static object RegistryValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\FreeVideoToApp"))
                return key == null ? null : key.GetValue(name);
        }

        public object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(Main).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(Main, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public void Click(string handler) { Call(handler, Main, EventArgs.Empty); }

        /// <summary>Clicks Convert and waits for the progress window's summary.</summary>
        public void Convert()
        {
            Click("ConvertClicked");
            Ui.WaitFor(() => Get<DVDVideoSoft.DialogForms.FormProgress>("progressForm").DisplayMode == DVDVideoSoft.DialogForms.ProgressDisplayMode.Completed);
        }

        public T Get<T>(string name)
        {
            MemberInfo member = typeof(Main).GetMember(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy)[0];
            return (T)(member is FieldInfo ? ((FieldInfo)member).GetValue(Main) : ((PropertyInfo)member).GetValue(Main));
        }

        public ListView List { get { return Get<ListView>("fileListView"); } }

        public string[] Rows { get { return List.Items.Cast<ListViewItem>().Select(i => i.Name).ToArray(); } }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
            Ui.Pump();
        }

        /// <summary>What ffprobe says of a file's first video stream and its tags ("key=value" lines).</summary>
        public static string Probe(string path)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffprobe", "-v error -select_streams v:0 -show_entries stream=width,height:format_tags -of default=nw=1 \"" + path + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
                return p.StandardOutput.ReadToEnd();
        }

        /// <summary>The lines of the progress window.</summary>
        public string[] ProgressLines
        {
            get { return Ui.Find<ListView>(Get<Form>("progressForm")).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }
        }

        public static string OutputDir
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FreeVideoToApp"); }
        }

        /// <summary>A short clip made by ffmpeg, with the given number of audio streams.</summary>
        public static string Clip(string name, int seconds = 1, int audioTracks = 1)
        {
            string path = Path.Combine(Directory.CreateDirectory(Work).FullName, name);
            if (!File.Exists(path))
            {
                string args = "-y -v error -f lavfi -i testsrc=duration=" + seconds + ":size=320x240:rate=10";
                string maps = " -map 0:v";
                for (int i = 0; i < audioTracks; i++)
                {
                    args += " -f lavfi -i sine=frequency=" + (400 + 200 * i) + ":duration=" + seconds;
                    maps += " -map " + (i + 1) + ":a";
                }
                using (Process p = Process.Start(new ProcessStartInfo("ffmpeg", args + maps + " -shortest \"" + path + "\"") { UseShellExecute = false }))
                    p.WaitForExit();
            }
            return path;
        }
    }
}
