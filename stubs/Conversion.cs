// Replacement of the maker's conversion data classes: what a list row and a conversion carry, and
// what the converter reports. TrackSet reads a file's streams with Debian's ffprobe.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DVDVideoSoft.VideoUtils;

namespace DVDVideoSoft.Utils
{
    /// <summary>One file of the list: its source, its audio tracks, what to make of it.</summary>
    public class ConversionItem
    {
        public ConversionItem(string fileName, TrackSet trackSet)
        {
            FileName = fileName;
            TrackSet = trackSet;
            ConversionInfo info = new ConversionInfo();
            if (trackSet.Tracks.Count > 0)
                info.SelectedAudioTrackIds.Add(trackSet.Tracks[0].InternalIndex);
            Info = info;
            Tags = new Dictionary<string, string>();
        }

        public string FileName { get; private set; }
        public string OutFileName { get; set; }
        public object TrackSet { get; private set; }
        public object Info { get; private set; }
        public Preset Preset { get; set; }
        /// <summary>Tags for the output, by ffmpeg's metadata names (title, artist, album, date, genre).</summary>
        public IDictionary<string, string> Tags { get; private set; }

        /// <summary>The source path: the line a saved list holds.</summary>
        public override string ToString() { return FileName; }
    }

    public class ConversionInfo
    {
        public ConversionInfo() { SelectedAudioTrackIds = new List<int>(); }
        public IList<int> SelectedAudioTrackIds { get; private set; }
    }

    /// <summary>A file's duration and audio tracks, as ffprobe reports them.</summary>
    public class TrackSet
    {
        public class BasicTrackInfo
        {
            public string Name { get; set; }
            /// <summary>The track's number among the file's audio streams (ffmpeg's 0:a:N).</summary>
            public int InternalIndex { get; set; }
        }

        public IList<BasicTrackInfo> Tracks { get; private set; }
        public TimeSpan Duration { get; private set; }

        /// <summary>Gives null when ffprobe finds no audio or video stream in the file.</summary>
        public static TrackSet Read(string fileName)
        {
            string output;
            int exitCode = VideoFunctions.Run("ffprobe", "-v error -show_entries format=duration:stream=codec_type,codec_name:stream_tags=language -of flat "
                + VideoFunctions.Quote(fileName), out output);
            MatchCollection types = Regex.Matches(output, "^streams\\.stream\\.(\\d+)\\.codec_type=\"(audio|video)\"", RegexOptions.Multiline);
            if (exitCode != 0 || types.Count == 0)
                return null;
            TrackSet set = new TrackSet { Tracks = new List<BasicTrackInfo>() };
            foreach (Match type in types.Cast<Match>().Where(m => m.Groups[2].Value == "audio"))
            {
                string prefix = "streams.stream." + type.Groups[1].Value + ".";
                string details = string.Join(", ", new[] { Value(output, prefix + "codec_name"), Value(output, prefix + "tags.language") }
                    .Where(v => !string.IsNullOrEmpty(v)));
                set.Tracks.Add(new BasicTrackInfo { InternalIndex = set.Tracks.Count, Name = "Track " + (set.Tracks.Count + 1) + " (" + details + ")" });
            }
            double seconds;
            if (double.TryParse(Value(output, "format.duration"), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                set.Duration = TimeSpan.FromSeconds(Math.Round(seconds));
            return set;
        }

        private static string Value(string output, string key)
        {
            Match m = Regex.Match(output, "^" + Regex.Escape(key) + "=\"(.*)\"", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value : null;
        }
    }

    public class ProgressState
    {
        public ProgressState(bool isTotal, double value) { IsTotal = isTotal; Value = value; }
        public bool IsTotal { get; private set; }
        public double Value { get; private set; }
    }

    public class ItemProcessedEventArgs : EventArgs
    {
        public ItemProcessedEventArgs(int index, object state) { Index = index; State = state; }
        public int Index { get; private set; }
        /// <summary>A BasicErrorInfo when the item failed, else null.</summary>
        public object State { get; private set; }
    }

    public class BasicErrorInfo
    {
        public BasicErrorInfo(Exception exc) { Exc = exc; }
        public Exception Exc { get; private set; }
    }

    public class MediaConvertionException : Exception
    {
        public MediaConvertionException(VideoDefs.DVSConverterError code, string message) : base(message) { Code = (int)code; }
        public int Code { get; private set; }
    }

    public static class VideoDefs
    {
        public enum DVSConverterError { CONVERSION_FAILED, INVALID_PRESET }

        public const string AllVideoFormatsFileDialogFilter = "Video files|*.avi;*.mp4;*.mkv;*.mov;*.wmv;*.flv;*.mpg;*.webm;*.3gp|All files|*.*";

        private static readonly string[] VideoExtensions = { ".avi", ".mp4", ".m4v", ".mkv", ".mov", ".wmv", ".flv", ".mpg", ".mpeg", ".webm", ".3gp", ".ts" };
        private static readonly string[] TaggableExtensions = { ".mp4", ".m4v", ".m4a", ".mov", ".3gp", ".mp3" };

        public static bool IsVideoFormat(string fileName)
        {
            return VideoExtensions.Contains(Path.GetExtension(fileName).ToLowerInvariant());
        }

        public static bool IsTaggableFormat(string fileName)
        {
            return TaggableExtensions.Contains(Path.GetExtension(fileName).ToLowerInvariant());
        }
    }

    public static class AudioFormat
    {
        private static readonly string[] Playable = { ".mp3", ".wav", ".ogg", ".m4a", ".aac", ".flac", ".wma" };

        /// <summary>Whether the preview player takes the file: audio files and videos.</summary>
        public static bool IsPlayable(string fileName)
        {
            return Playable.Contains(Path.GetExtension(fileName).ToLowerInvariant()) || VideoDefs.IsVideoFormat(fileName);
        }
    }
}
