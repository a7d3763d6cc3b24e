// Stand-in for Android.App: application, activities, services, dialogs, notifications, pending intents, downloads.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }
    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }
    [Flags] public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, AutoCancel = 16 }
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728 }
    [Flags] public enum DownloadNetwork { Mobile = 1, Wifi = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { public string Label { get; set; } public string Icon { get; set; } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
        /// <summary>The application's context (the running Application).</summary>
        public static Context Context { get; internal set; }
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        FrameLayout decor;
        internal FrameLayout Decor => decor ?? (decor = new FrameLayout(this) { Id = Android.Resource.Id.Content, IsRoot = true });
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool Resumed, Started, Destroyed;
        LayoutInflater inflater;

        public Intent Intent { get; set; }
        internal bool IsFinishing;
        public string Title { get; set; }
        public LayoutInflater LayoutInflater => inflater ?? (inflater = new LayoutInflater(this));

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        internal void Call(string step, params object[] args)
        {
            switch (step)
            {
                // This stub always passes a null bundle to OnCreate, even on a restart, unlike
                // Android, which passes any saved instance state when an activity is recreated.
                case "create": OnCreate(null); break;
                case "start": Started = true; OnStart(); break;
                case "restart": OnRestart(); Started = true; OnStart(); break;
                case "resume": Resumed = true; OnResume(); break;
                case "pause": Resumed = false; OnPause(); break;
                case "stop": Started = false; OnStop(); break;
                case "destroy": Destroyed = true; OnDestroy(); break;
                case "newintent": OnNewIntent((Intent)args[0]); break;
                case "result": OnActivityResult((int)args[0], (Result)args[1], (Intent)args[2]); break;
            }
        }

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) { Decor.RemoveAllViews(); Decor.AddView(view); }
        public View FindViewById(int id) => Decor.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(this, intent, requestCode);
        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => Device.Finish(this);
        public void RunOnUiThread(Action action) { if (Device.OnMainThread) action(); else Device.Post(action); }
        /// <summary>Names the animations of the switch to the next screen: each id must have its anim file (0 = none).</summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { Device.Anim(enterAnim); Device.Anim(exitAnim); }

        /// <summary>The back key, pressed: finishes through OnBackPressed.</summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            OnBackPressed();
            return true;
        }
        public virtual void OnBackPressed() => Finish();
    }

    public abstract class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnDestroy() { }
        public virtual bool OnUnbind(Intent intent) => false;
    }

    public class Dialog : Java.Lang.Object
    {
        internal readonly Context Owner;
        FrameLayout decor;
        internal FrameLayout Decor => decor ?? (decor = new FrameLayout(Owner) { Id = Android.Resource.Id.Content, IsRoot = true });
        bool created;
        public Dialog(Context context) { Owner = context; }
        public Dialog(Context context, int theme) { Owner = context; Device.Style(theme); }
        public Context Context => Owner;
        public bool IsShowing { get; private set; }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public void SetContentView(int layoutResID) => SetContentView(new LayoutInflater(Owner).Inflate(layoutResID, null));
        public void SetContentView(View view) { Decor.RemoveAllViews(); Decor.AddView(view); }
        public View FindViewById(int id) => Decor.FindViewById(id);
        /// <summary>
        /// This stub ignores the flag, unlike Android, where it decides whether a touch outside the
        /// dialog cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public virtual void SetTitle(string title) => Title = title;
        internal string Title;
        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            IsShowing = true;
            OnStart();
            lock (Device.Dialogs) Device.Dialogs.Add(this);
        }
        public void Hide() { IsShowing = false; lock (Device.Dialogs) Device.Dialogs.Remove(this); }
        public virtual void Dismiss()
        {
            bool was = IsShowing;
            Hide();
            if (was) OnStop();
        }
        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        internal string Message;
        internal readonly SortedDictionary<int, Tuple<Button, EventHandler<DialogClickEventArgs>>> Buttons =
            new SortedDictionary<int, Tuple<Button, EventHandler<DialogClickEventArgs>>>();
        protected AlertDialog(Context context) : base(context) { }
        public void SetMessage(string message) => Message = message;
        /// <summary>Sets the positive (-1), negative (-2) or neutral (-3) button.</summary>
        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Owner) { Text = text };
            b.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
            Buttons[which] = Tuple.Create(b, handler);
        }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);
        public Button GetButton(int whichButton) => Buttons.TryGetValue(whichButton, out var b) ? b.Item1 : null;

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-1, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-2, text, handler); return this; }
            /// <summary>
            /// Every call returns the same dialog instance in this stub, unlike Android, where each
            /// Create call builds a new dialog.
            /// </summary>
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class TimePickerDialog : AlertDialog
    {
        readonly EventHandler<TimeSetEventArgs> callBack;
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.callBack = callBack;
            Hour = hourOfDay; Minute = minute;
            SetButton(-1, "确定", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(Hour, Minute)));
            SetButton(-2, "取消", null);
        }
        internal int Hour, Minute;
        public void UpdateTime(int hourOfDay, int minuteOfHour) { Hour = hourOfDay; Minute = minuteOfHour; }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    public class Notification : Java.Lang.Object
    {
        public Notification(int icon, string tickerText) { Icon = icon; TickerText = tickerText; }
        public int Icon { get; set; }
        public string TickerText { get; set; }
        public Android.Net.Uri Sound { get; set; }
        public long[] Vibrate { get; set; }
        public int LedARGB { get; set; }
        public int LedOnMS { get; set; }
        public int LedOffMS { get; set; }
        public NotificationFlags Flags { get; set; }
        public PendingIntent ContentIntent { get; set; }
        /// <summary>Holds android.title and android.text once the event info is set.</summary>
        public Bundle Extras { get; } = new Bundle();
        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Extras.PutString("android.title", contentTitle);
            Extras.PutString("android.text", contentText);
            ContentIntent = contentIntent;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal readonly Dictionary<Notification, int> Ids = new Dictionary<Notification, int>();
        /// <summary>Posts a notification; one with the same id is replaced.</summary>
        public void Notify(int id, Notification notification)
        {
            lock (Device.Notifications)
            {
                var old = Device.Notifications.FindIndex(n => Ids.TryGetValue(n, out var i) && i == id);
                if (old >= 0) { Ids.Remove(Device.Notifications[old]); Device.Notifications[old] = notification; }
                else Device.Notifications.Add(notification);
                Ids[notification] = id;
            }
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly List<PendingIntent> all = new List<PendingIntent>();
        readonly int requestCode;
        internal Intent Intent;
        PendingIntent(int requestCode, Intent intent) { this.requestCode = requestCode; Intent = intent; }
        /// <summary>One pending intent per request code and target; UpdateCurrent replaces the extras of the existing one.</summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (all)
            {
                // Only the action, component type and data are compared here, unlike Android,
                // which also compares type, categories and package.
                var same = all.FirstOrDefault(p => p.requestCode == requestCode && p.Intent.Action == intent.Action
                    && p.Intent.ComponentType == intent.ComponentType && Equals(p.Intent.Data, intent.Data));
                // NoCreate and OneShot are ignored in this stub. With NoCreate, Android returns
                // null when no match exists, but this stub creates one.
                if (same != null && (flags & PendingIntentFlags.CancelCurrent) != 0) { all.Remove(same); same = null; }
                if (same == null) { same = new PendingIntent(requestCode, new Intent(intent)); all.Add(same); }
                else if ((flags & PendingIntentFlags.UpdateCurrent) != 0) same.Intent.Bundle = new Bundle(intent.Bundle);
                return same;
            }
        }
        internal static void Clear() { lock (all) all.Clear(); }
        public void Send() => Device.StartActivity(Application.Context, new Intent(Intent), -1);
    }

    public class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        internal readonly List<Request> Requests = new List<Request>();
        /// <summary>
        /// The returned id is the request's 1-based position in the list. This stub never downloads
        /// anything and never sends the download-complete broadcast, unlike Android.
        /// </summary>
        public long Enqueue(Request request) { lock (Requests) { Requests.Add(request); return Requests.Count; } }
        /// <summary>The downloads asked for (not yet done: no file behind them).</summary>
        public Android.Database.ICursor InvokeQuery(Query query)
        {
            var rows = new List<object[]>();
            lock (Requests)
                for (int i = 0; i < Requests.Count; i++)
                    if (query.Ids == null || query.Ids.Contains(i + 1)) rows.Add(new object[] { (long)(i + 1), Requests[i].Uri.ToString(), null });
            // This stub reports only these three columns, and local_uri is always null. Android's
            // cursor also has status, size and other columns.
            return new Android.Database.RowsCursor(new[] { "_id", "uri", "local_uri" }, rows);
        }

        public class Request : Java.Lang.Object
        {
            internal readonly Android.Net.Uri Uri;
            public Request(Android.Net.Uri uri) { Uri = uri; }
            /// <summary>
            /// The network flags are ignored in this stub, unlike Android, which holds the download
            /// until an allowed network is available.
            /// </summary>
            public Request SetAllowedNetworkTypes(DownloadNetwork flags) => this;
        }
        public class Query : Java.Lang.Object
        {
            internal long[] Ids;
            public Query SetFilterById(params long[] ids) { Ids = ids; return this; }
        }
    }
}
