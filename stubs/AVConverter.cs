// Replacement of the maker's AVConverter library: converts the items one after another with
// Debian's ffmpeg on a worker thread, and writes the items' tags into the outputs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;

namespace DVDVideoSoft.Utils
{
    public interface IMediaTagsWriter
    {
        void Init(string activation);
        bool Initialized { get; }
        string GetArguments(IDictionary<string, string> tags);
    }

    public interface IAVConverter
    {
        void Init(IMediaTagsWriter tagsWriter, string activation, bool hardwareAcceleration);
        void SetTempPath(string path);
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        event EventHandler<ItemProcessedEventArgs> ItemProcessed;
        event EventHandler<EventArgs<int>> ProceedToNextItem;
        event EventHandler<RunWorkerCompletedEventArgs> Complete;
        void ClientIsReadyToReceiveNotifications(object sender, EventArgs e);
        void Start(IList<ConversionItem> items);
        void Cancel();
        IList<BasicErrorInfo> ErrorInfos { get; }
        object GetCapability();
    }
}

namespace DVDVideoSoft.AVConverter
{
    /// <summary>Writes tags as ffmpeg's -metadata arguments of the conversion.</summary>
    public class MediaTagsWriter : IMediaTagsWriter
    {
        public bool Initialized { get; private set; }

        public void Init(string activation)
        {
            Initialized = VideoFunctions.CheckForAVConverter();
        }

        public string GetArguments(IDictionary<string, string> tags)
        {
            return string.Concat(tags.Where(t => !string.IsNullOrEmpty(t.Value))
                .Select(t => " -metadata " + t.Key + "=\"" + t.Value.Replace("\"", "\\\"") + "\""));
        }
    }

    /// <summary>
    /// Progress and the end come on the thread that started the conversion (a BackgroundWorker);
    /// ProceedToNextItem and ItemProcessed come from the worker thread.
    /// </summary>
    public class AVConverter : IAVConverter
    {
        /// <summary>The output extensions this converter offers.</summary>
        private static readonly string[] Extensions = { ".mp4", ".avi", ".mkv", ".mov", ".webm", ".mp3" };

        private readonly Logger log;
        private readonly ManualResetEvent clientReady = new ManualResetEvent(false);
        private IMediaTagsWriter tagsWriter;
        private string tempPath = Path.GetTempPath();
        private BackgroundWorker worker;
        private Process ffmpeg;

        public AVConverter(Logger log) { this.log = log; }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<ItemProcessedEventArgs> ItemProcessed;
        public event EventHandler<EventArgs<int>> ProceedToNextItem;
        public event EventHandler<RunWorkerCompletedEventArgs> Complete;

        public IList<BasicErrorInfo> ErrorInfos { get; private set; }

        public void Init(IMediaTagsWriter tagsWriter, string activation, bool hardwareAcceleration)
        {
            this.tagsWriter = tagsWriter;
        }

        public void SetTempPath(string path) { tempPath = path; }

        public object GetCapability() { return Extensions; }

        public void ClientIsReadyToReceiveNotifications(object sender, EventArgs e) { clientReady.Set(); }

        public void Start(IList<ConversionItem> items)
        {
            ErrorInfos = new List<BasicErrorInfo>();
            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += (s, e) => Convert(items, e);
            worker.ProgressChanged += (s, e) => { if (ProgressChanged != null) ProgressChanged(this, e); };
            worker.RunWorkerCompleted += (s, e) => { if (Complete != null) Complete(this, e); };
            worker.RunWorkerAsync();
        }

        public void Cancel()
        {
            if (worker == null || !worker.IsBusy)
                return;
            worker.CancelAsync();
            try
            {
                if (ffmpeg != null && !ffmpeg.HasExited)
                    ffmpeg.Kill();
            }
            catch (InvalidOperationException) { }
        }

        private void Convert(IList<ConversionItem> items, DoWorkEventArgs e)
        {
            clientReady.WaitOne();
            for (int i = 0; i < items.Count; i++)
            {
                if (worker.CancellationPending)
                    break;
                if (ProceedToNextItem != null)
                    ProceedToNextItem(this, new EventArgs<int>(i));
                BasicErrorInfo error = null;
                try
                {
                    ConvertItem(items[i], i, items.Count);
                }
                catch (Exception ex)
                {
                    log.Error("Conversion of " + items[i].FileName + " failed: " + ex.Message);
                    error = new BasicErrorInfo(ex);
                }
                if (worker.CancellationPending)
                    break;
                ErrorInfos.Add(error);
                if (ItemProcessed != null)
                    ItemProcessed(this, new ItemProcessedEventArgs(i, error));
                Report(true, 100.0 * (i + 1) / items.Count);
            }
            e.Cancel = worker.CancellationPending;
        }

        private void ConvertItem(ConversionItem item, int index, int count)
        {
            Preset preset = item.Preset;
            if (preset == null || string.IsNullOrEmpty(preset.Extension))
                throw new MediaConvertionException(VideoDefs.DVSConverterError.INVALID_PRESET, "No output format");
            TrackSet tracks = (TrackSet)item.TrackSet;
            IList<int> audio = ((ConversionInfo)item.Info).SelectedAudioTrackIds;
            Directory.CreateDirectory(tempPath);
            string temp = Path.Combine(tempPath, Guid.NewGuid().ToString("N") + preset.Extension);
            string args = "-y -v error -nostats -progress pipe:1 -i " + VideoFunctions.Quote(item.FileName)
                + " -map 0:v:0? -map 0:a:" + (audio.Count > 0 ? audio[0] : 0) + "?"
                + (preset.VideoWidth > 0 && preset.VideoHeight > 0 ? " -vf scale=" + preset.VideoWidth + ":" + preset.VideoHeight : "")
                + (string.IsNullOrEmpty(preset.VideoBitrate) ? "" : " -b:v " + preset.VideoBitrate)
                + (string.IsNullOrEmpty(preset.AudioBitrate) ? "" : " -b:a " + preset.AudioBitrate)
                + (tagsWriter == null ? "" : tagsWriter.GetArguments(item.Tags))
                + " " + VideoFunctions.Quote(temp);
            log.Info("ffmpeg " + args);
            double total = tracks.Duration.TotalMilliseconds;
            using (ffmpeg = VideoFunctions.Start("ffmpeg", args))
            {
                string line;
                while ((line = ffmpeg.StandardOutput.ReadLine()) != null)
                {
                    double microseconds;
                    if (line.StartsWith("out_time_us=") && total > 0 &&
                        double.TryParse(line.Substring(12), NumberStyles.Float, CultureInfo.InvariantCulture, out microseconds))
                    {
                        double part = Math.Min(1.0, microseconds / 1000 / total);
                        Report(false, 100 * part);
                        Report(true, 100 * (index + part) / count);
                    }
                }
                ffmpeg.WaitForExit();
                if (worker.CancellationPending || ffmpeg.ExitCode != 0)
                {
                    File.Delete(temp);
                    if (!worker.CancellationPending)
                        throw new MediaConvertionException(VideoDefs.DVSConverterError.CONVERSION_FAILED, "ffmpeg exit code " + ffmpeg.ExitCode);
                    return;
                }
            }
            string output = item.OutFileName.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            File.Delete(output);
            File.Move(temp, output);
            Report(false, 100);
        }

        private void Report(bool isTotal, double value)
        {
            worker.ReportProgress((int)value, new ProgressState(isTotal, value));
        }
    }
}
