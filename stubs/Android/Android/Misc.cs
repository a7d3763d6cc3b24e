// Stand-in for the small Android namespaces the app uses: Net (Uri), Text, Util (Log to stderr), Media, Provider
// (MediaStore, Settings names), Database (cursors); Webkit and Text.Method are only named by the app.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    /// <summary>An immutable URI reference: hierarchical (scheme://authority/path) or opaque (tel:123).</summary>
    public sealed class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));
        /// <summary>
        /// Unlike Android, no check is made on the scheme of the given path.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + System.Uri.EscapeUriString(file.AbsolutePath));
        public string Scheme { get { int i = text.IndexOf(':'), j = text.IndexOfAny(new[] { '/', '?', '#' }); return i > 0 && (j < 0 || i < j) ? text.Substring(0, i) : null; } }
        /// <summary>The decoded path; null for an opaque URI.</summary>
        public string Path
        {
            get
            {
                var rest = Scheme == null ? text : text.Substring(Scheme.Length + 1);
                if (Scheme != null && !rest.StartsWith("/")) return null;
                if (rest.StartsWith("//")) { int slash = rest.IndexOf('/', 2); rest = slash < 0 ? "" : rest.Substring(slash); }
                int end = rest.IndexOfAny(new[] { '?', '#' });
                return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
            }
        }
        public override string ToString() => text;
        public override bool Equals(object o) => o is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}

namespace Android.Text
{
    public static class TextUtils { public static bool IsEmpty(string str) => string.IsNullOrEmpty(str); }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text) { Text = text; }
        public IEnumerable<char> Text { get; }
    }
}

namespace Android.Text.Method { static class Namespace { } }
namespace Android.Webkit { static class Namespace { } }

namespace Android.Util
{
    public static class Log
    {
        /// <summary>Writes "D/tag: msg" to standard error, as logcat shows it.</summary>
        public static int Debug(string tag, string msg) { Console.Error.WriteLine("D/" + tag + ": " + msg); return 0; }
    }

    public class AndroidException : Exception
    {
        public AndroidException() { }
        public AndroidException(string message) : base(message) { }
    }
}

namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }
    public static class RingtoneManager
    {
        /// <summary>
        /// The type is compared as a whole value, not as bit flags. A combination such as
        /// Notification|Alarm gives the ringtone uri here, where Android gives the notification
        /// uri.
        /// </summary>
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/" +
            (type == RingtoneType.Notification ? "notification_sound" : type == RingtoneType.Alarm ? "alarm_alert" : "ringtone"));
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ExtraOutput = "output";
        public static class Images { public static class ImageColumns { public const string Data = "_data"; } }
    }
    public static class Settings { public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS"; }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }

    /// <summary>A cursor over rows held in memory.</summary>
    sealed class RowsCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows;
        int position = -1;
        internal RowsCursor(string[] columns, List<object[]> rows) { this.columns = columns; this.rows = rows; }
        public bool MoveToFirst() { position = 0; return rows.Count > 0; }
        public bool MoveToNext() { if (position < rows.Count) position++; return position < rows.Count; }
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public int GetColumnIndexOrThrow(string columnName) { int i = GetColumnIndex(columnName); return i >= 0 ? i : throw new ArgumentException("column '" + columnName + "' does not exist"); }
        public string GetString(int columnIndex) => rows[position][columnIndex]?.ToString();
        /// <summary>
        /// Close does nothing here, so rows stay readable afterwards. Reading a closed cursor on
        /// Android fails.
        /// </summary>
        public void Close() { }
    }
}
