// Stand-in for the phone itself (the stand-in's own type, no Android counterpart): it hosts the app the way Android
// does (manifest, application, activity stack and lifecycle, main-thread queue, resources) and lets tests and the
// Phone example drive it as a user would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>Where the device is, as its location provider reports it.</summary>
    public class DeviceLocation
    {
        public double Latitude, Longitude;
        public string Province, City, District, Address;
    }

    public static partial class Device
    {
        // ---- the app and its manifest ----
        internal static Assembly App;
        internal static AppManifest Manifest;
        internal sealed class AppManifest
        {
            public string PackageName, VersionName, Label;
            public int VersionCode;
            public Dictionary<string, string> MetaData = new Dictionary<string, string>();
        }

        /// <summary>Where the app's files (preferences) live.</summary>
        public static string DataDir { get; set; } =
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ".park");

        // ---- what the device shows and holds ----
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static Activity TopActivity => Activities.LastOrDefault();
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<Notification> Notifications { get; } = new List<Notification>();
        public static List<Intent> SentIntents { get; } = new List<Intent>();
        public static List<Service> Services { get; } = new List<Service>();
        public static DeviceLocation Location { get; set; }
        internal static readonly List<Tuple<BroadcastReceiver, IntentFilter, Context>> Receivers = new List<Tuple<BroadcastReceiver, IntentFilter, Context>>();
        static NotificationManager notificationManager;
        static DownloadManager downloadManager;
        static Tuple<Activity, int, Intent> pendingPhoto;

        public static void SetLocation(double latitude, double longitude, string province, string city, string district, string address) =>
            Location = new DeviceLocation { Latitude = latitude, Longitude = longitude, Province = province, City = city, District = district, Address = address };

        // ---- main thread ----
        static MainQueue queue;
        static Thread mainThread;
        internal static bool OnMainThread => Thread.CurrentThread == mainThread;

        /// <summary>Queues work on the main thread, after delayMillis.</summary>
        public static void Post(Action action, long delayMillis = 0) => (queue ?? throw new InvalidOperationException("no app is running")).Add(action, delayMillis);

        /// <summary>Work Android does on the next pass of the main thread (layout); done at once when no app runs.</summary>
        internal static void Later(Action action) { if (queue != null) Post(action); else action(); }

        /// <summary>Runs the main thread until nothing is due, no async operation is outstanding and no delayed work
        /// falls due within 5 s of this call.</summary>
        public static void RunUntilIdle() => queue?.Run(DateTime.UtcNow.AddSeconds(5));

        sealed class MainQueue : SynchronizationContext
        {
            readonly object gate = new object();
            readonly List<Tuple<DateTime, long, Action>> items = new List<Tuple<DateTime, long, Action>>();
            long seq;
            int outstanding;

            public void Add(Action action, long delayMillis)
            {
                lock (gate)
                {
                    items.Add(Tuple.Create(DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), seq++, action));
                    Monitor.PulseAll(gate);
                }
            }
            public override void Post(SendOrPostCallback d, object state) => Add(() => d(state), 0);
            public override void Send(SendOrPostCallback d, object state)
            {
                if (OnMainThread) { d(state); return; }
                using (var done = new ManualResetEventSlim())
                {
                    Add(() => { try { d(state); } finally { done.Set(); } }, 0);
                    done.Wait();
                }
            }
            public override SynchronizationContext CreateCopy() => this;
            public override void OperationStarted() { lock (gate) outstanding++; }
            public override void OperationCompleted() { lock (gate) { outstanding--; Monitor.PulseAll(gate); } }
            public void Clear() { lock (gate) { items.Clear(); outstanding = 0; Monitor.PulseAll(gate); } }

            public void Run(DateTime horizon)
            {
                while (true)
                {
                    Action next;
                    lock (gate)
                    {
                        while (true)
                        {
                            var now = DateTime.UtcNow;
                            var first = items.OrderBy(i => i.Item1).ThenBy(i => i.Item2).FirstOrDefault();
                            if (first != null && first.Item1 <= now) { items.Remove(first); next = first.Item3; break; }
                            if (outstanding <= 0 && (first == null || first.Item1 > horizon)) return;
                            var wait = first == null ? TimeSpan.FromSeconds(1) : first.Item1 - now;
                            Monitor.Wait(gate, wait < TimeSpan.FromSeconds(1) ? wait : TimeSpan.FromSeconds(1));
                        }
                    }
                    if (queue != this) return;
                    next();
                }
            }
        }

        // ---- launch and end ----
        /// <summary>Starts the app as Android does: reads its manifest, creates its Application (OnCreate) and starts its
        /// main launcher activity. The calling thread becomes the main thread; the queue is not run.</summary>
        public static void Launch(Assembly app)
        {
            if (queue != null) Kill();
            App = app;
            mainThread = Thread.CurrentThread;
            queue = new MainQueue();
            SynchronizationContext.SetSynchronizationContext(queue);
            Manifest = ReadManifest(app);
            ReadResourceNames(app);
            Directory.SetCurrentDirectory("/"); // an Android app's working directory is the root
            var types = app.GetTypes();
            var appType = types.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var application = appType == null ? new Application() : (Application)Activator.CreateInstance(appType);
            Application.Context = application;
            application.OnCreate();
            var main = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (main != null)
            {
                StartActivity(application, new Intent(Intent.ActionMain).SetClass(application, main), -1);
                RunOps();
            }
        }

        /// <summary>Ends the app's process: activities, dialogs, services and queued work are gone (no callbacks run).</summary>
        internal static void Kill()
        {
            queue?.Clear();
            queue = null;
            if (OnMainThread) SynchronizationContext.SetSynchronizationContext(null);
            Activities.Clear();
            lock (Dialogs) Dialogs.Clear();
            Services.Clear();
            Receivers.Clear();
            ops.Clear();
            pendingPhoto = null;
        }

        /// <summary>Ends the running app and clears what the device recorded (toasts, notifications, intents sent).</summary>
        public static void Reset()
        {
            Kill();
            lock (Toasts) Toasts.Clear();
            lock (Notifications) Notifications.Clear();
            lock (SentIntents) SentIntents.Clear();
            PendingIntent.Clear();
            notificationManager = null;
            downloadManager = null;
            Location = null;
        }

        /// <summary>Empties the app's stored data: every preferences file, in memory and on disk.</summary>
        public static void ClearData() => SharedPreferences.ClearAll();

        static AppManifest ReadManifest(Assembly app)
        {
            var m = new AppManifest { PackageName = app.GetName().Name, VersionName = "1.0", VersionCode = 1 };
            using (var s = app.GetManifestResourceStream("Properties/AndroidManifest.xml"))
            {
                if (s == null) return m;
                XNamespace a = "http://schemas.android.com/apk/res/android";
                var root = XElement.Load(s);
                m.PackageName = (string)root.Attribute("package") ?? m.PackageName;
                m.VersionName = (string)root.Attribute(a + "versionName") ?? m.VersionName;
                m.VersionCode = (int?)root.Attribute(a + "versionCode") ?? 1;
                m.Label = (string)root.Element("application")?.Attribute(a + "label");
                foreach (var md in root.Elements("application").Elements("meta-data"))
                    m.MetaData[(string)md.Attribute(a + "name")] = (string)md.Attribute(a + "value");
            }
            return m;
        }

        // ---- resources ----
        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static Dictionary<string, int> ids = new Dictionary<string, int>();

        static void ReadResourceNames(Assembly app)
        {
            names.Clear();
            var designer = app.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
            var type = designer == null ? null : app.GetType(designer.FullName);
            if (type == null) return;
            foreach (var nested in type.GetNestedTypes())
            {
                var map = new Dictionary<int, string>();
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    map[(int)f.GetValue(null)] = f.Name;
                names[nested.Name] = map;
                if (nested.Name == "Id") ids = map.ToDictionary(kv => kv.Value, kv => kv.Key);
            }
        }

        /// <summary>The value of the app's Resource.Id.NAME.</summary>
        public static int Id(string name) => ids.TryGetValue(name, out var v) ? v : throw new ArgumentException("no Resource.Id." + name);
        /// <summary>The name of a view id in the app's Resource.Id (null when it has none).</summary>
        public static string IdName(int id) => names.TryGetValue("Id", out var m) && m.TryGetValue(id, out var n) ? n : null;
        internal static string ResourceName(string kind, int id) =>
            names.TryGetValue(kind, out var m) && m.TryGetValue(id, out var n) ? n : null;

        internal static int? ResourceId(string kind, string name) =>
            names.TryGetValue(kind, out var m) ? m.Where(kv => kv.Value == name).Select(kv => (int?)kv.Key).FirstOrDefault() : null;

        static Resources.NotFoundException NotFound(int id) => new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));

        internal static Stream OpenResource(string kind, string folder, int id, params string[] extensions)
        {
            var name = ResourceName(kind, id);
            var s = name == null ? null : extensions.Select(e => App.GetManifestResourceStream("Resources/" + folder + "/" + name + e)).FirstOrDefault(x => x != null);
            return s ?? throw NotFound(id);
        }

        internal static XElement Layout(int id) { using (var s = OpenResource("Layout", "layout", id, ".axml", ".xml")) return XElement.Load(s); }
        /// <summary>
        /// The animation resource is only opened to check that it exists, and a missing one throws
        /// NotFound. Nothing is played here, while Android runs the animation on the views.
        /// </summary>
        internal static void Anim(int id) { if (id != 0) OpenResource("Animation", "anim", id, ".xml").Dispose(); }
        internal static Android.Graphics.Drawables.Drawable Drawable(int id)
        {
            using (var s = OpenResource("Drawable", "drawable", id, ".png", ".jpg", ".9.png", ".xml"))
            {
                // A stream that fails to decode, such as an .xml shape or selector drawable, gives
                // a BitmapDrawable with no bitmap. Android instead inflates such XML into a shape,
                // state-list or other drawable.
                try { return new Android.Graphics.Drawables.BitmapDrawable(Android.Graphics.BitmapFactory.DecodeStream(s)); }
                catch (ArgumentException) { return new Android.Graphics.Drawables.BitmapDrawable(null); }
            }
        }
        internal static void Style(int id)
        {
            var name = ResourceName("Style", id);
            using (var s = App.GetManifestResourceStream("Resources/values/styles.xml"))
                if (name == null || s == null || XElement.Load(s).Elements("style").All(e => ((string)e.Attribute("name"))?.Replace('.', '_') != name))
                    throw NotFound(id);
        }

        // ---- system services ----
        internal static Java.Lang.Object SystemService(Context context, string name)
        {
            switch (name)
            {
                case Context.NotificationService: return notificationManager ?? (notificationManager = new NotificationManager());
                case Context.DownloadService: return downloadManager ?? (downloadManager = new DownloadManager());
                case Context.LayoutInflaterService: return new LayoutInflater(context);
                // Only the notification, download and layout-inflater services exist here. Any
                // other name, such as the location or connectivity service, gives null, whereas
                // Android returns its manager for every system service it supports.
                default: return null;
            }
        }

        internal static ComponentName StartService(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return null;
            Post(() =>
            {
                var service = Services.FirstOrDefault(s => s.GetType() == type);
                if (service == null)
                {
                    service = (Service)Activator.CreateInstance(type);
                    Services.Add(service);
                    service.OnCreate();
                }
                service.OnStartCommand(intent, 0, ++startIds);
            });
            return intent.Component;
        }
        static int startIds;

        /// <summary>Binds the one service of another app the device holds: the Alipay app's pay service.</summary>
        internal static bool BindService(Intent intent, IServiceConnection conn)
        {
            // Any other intent, even one naming a service of this app, gives false and connects
            // nothing. Android binds any service the intent resolves to.
            if (intent.Action != Com.Alipay.Android.App.AlixPayService.Action) return false;
            Post(() => conn.OnServiceConnected(new ComponentName(PackageManager.Alipay, intent.Action), Com.Alipay.Android.App.AlixPayService.Binder));
            return true;
        }

        internal static void Toast(string text) { lock (Toasts) Toasts.Add(text); }

        // ---- activities ----
        static readonly List<Action> ops = new List<Action>();

        /// <summary>As Android, a start or finish is carried out once the current main-thread work is done.</summary>
        static void Queue(Action op)
        {
            lock (ops)
            {
                ops.Add(op);
                if (ops.Count == 1) Post(RunOps);
            }
        }

        static void RunOps()
        {
            while (true)
            {
                Action op;
                lock (ops) { if (ops.Count == 0) break; op = ops[0]; ops.RemoveAt(0); }
                op();
            }
            var top = TopActivity;
            if (top != null && !top.Resumed && pendingPhoto == null)
            {
                if (!top.Started) top.Call("restart");
                top.Call("resume");
            }
        }

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (intent.ComponentType == null && intent.Component?.PackageName == Manifest?.PackageName && intent.Component != null)
                intent.ComponentType = App.GetType(intent.Component.ClassName);
            if (intent.ComponentType == null)
            {
                // An intent that names no class of this app reaches no other app here: it is only
                // recorded in SentIntents, and a camera or gallery request waits for Photo or
                // Back. Android resolves such an intent to a matching app, or throws
                // ActivityNotFoundException when none matches.
                lock (SentIntents) SentIntents.Add(intent);
                bool photo = intent.Action == Android.Provider.MediaStore.ActionImageCapture || intent.Action == Intent.ActionPick
                    || intent.Action == Intent.ActionGetContent;
                if (photo && requestCode >= 0 && from is Activity a)
                    Queue(() => { pendingPhoto = Tuple.Create(a, requestCode, intent); if (a.Resumed) a.Call("pause"); });
                return;
            }
            Queue(() => DoStart(from as Activity, intent, requestCode));
        }

        static void DoStart(Activity caller, Intent intent, int requestCode)
        {
            var type = intent.ComponentType;
            var mode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? LaunchMode.Multiple;
            var top = TopActivity;
            // Only SingleTask and SingleTop reuse an activity. SingleInstance falls through to the
            // null case, so a new instance is always created, unlike Android, which keeps that
            // activity as the one instance in its own task.
            var existing = mode == LaunchMode.SingleTask ? Activities.LastOrDefault(a => a.GetType() == type)
                : mode == LaunchMode.SingleTop && top?.GetType() == type ? top : null;
            if (existing != null)
            {
                while (TopActivity != existing) Destroy(TopActivity);
                if (existing.Resumed) existing.Call("pause");
                existing.Call("newintent", intent);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Title = type.GetCustomAttribute<ActivityAttribute>()?.Label ?? Manifest.Label;
            if (requestCode >= 0) { activity.Caller = caller; activity.RequestCode = requestCode; }
            if (top != null && top.Resumed) top.Call("pause");
            Activities.Add(activity);
            activity.Call("create");
            if (activity.Destroyed) return;
            activity.Call("start");
            activity.Call("resume");
            if (top != null && !top.Destroyed && top.Started) top.Call("stop");
        }

        internal static void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            Queue(() => Destroy(activity));
        }

        static void Destroy(Activity activity)
        {
            if (!Activities.Remove(activity)) return;
            activity.IsFinishing = true;
            // The finishing activity is paused, stopped and destroyed before its caller gets the
            // result and is resumed by RunOps. Android resumes the caller first, with
            // onActivityResult before its onResume, and only then stops and destroys the finished
            // activity.
            if (activity.Resumed) activity.Call("pause");
            if (activity.Started) activity.Call("stop");
            activity.Call("destroy");
            lock (Dialogs) Dialogs.RemoveAll(d => d.Owner == activity);
            var caller = activity.Caller;
            if (caller != null && !caller.Destroyed) caller.Call("result", activity.RequestCode, activity.ResultCode, activity.ResultData);
        }

        // ---- the user's actions ----
        static Dialog TopDialog
        {
            get { lock (Dialogs) return Dialogs.LastOrDefault(d => !(d.Owner is Activity) || d.Owner == TopActivity); }
        }

        /// <summary>The view with this id in the top dialog, else in the top activity (null when neither has it).</summary>
        public static T Find<T>(int id) where T : View => (T)(TopDialog?.FindViewById(id) ?? TopActivity?.FindViewById(id));

        static T Shown<T>(int id) where T : View
        {
            var v = (id == View.NoId ? IdlessList() as T : null) ?? Find<T>(id) ?? throw new InvalidOperationException("no view " + (IdName(id) ?? id.ToString()) + " on the screen");
            if (!v.IsShown) throw new InvalidOperationException("view " + (IdName(id) ?? id.ToString()) + " is not shown");
            return v;
        }

        /// <summary>The shown list that has no id (lists the app makes in code), for Item and Hold with View.NoId.</summary>
        static AdapterView IdlessList()
        {
            return Descendants(TopDialog?.Decor).Concat(Descendants(TopActivity?.Decor)).OfType<AdapterView>().FirstOrDefault(v => v.Id == View.NoId && v.IsShown);
        }
        static IEnumerable<View> Descendants(View v) =>
            v == null ? Enumerable.Empty<View>() : new[] { v }.Concat(v.Children.SelectMany(Descendants));

        static void Act(Action action) { action(); RunUntilIdle(); }

        /// <summary>Taps a view (nothing happens when it is disabled).</summary>
        public static void Tap(int id) => Act(() => { var v = Shown<View>(id); if (v.Enabled) v.PerformClick(); });
        /// <summary>Types text into an edit field, replacing what it holds.</summary>
        public static void Type(int id, string text) => Act(() =>
        {
            var v = Shown<TextView>(id);
            if (!(v is EditText)) throw new InvalidOperationException(IdName(id) + " is not an edit field");
            v.Text = text;
        });
        /// <summary>Taps list row n, or picks entry n of a spinner (id View.NoId: the screen's list that has no id).</summary>
        public static void Item(int id, int n) => Act(() =>
        {
            var v = Shown<View>(id);
            if (v is Spinner s) s.SetSelection(n);
            else ((ListView)v).PerformItemClick(n);
        });
        /// <summary>Holds list row n (long click; id View.NoId: the screen's list that has no id).</summary>
        public static void Hold(int id, int n) => Act(() => Shown<ListView>(id).PerformItemLongClick(n));
        /// <summary>Picks entry n of a spinner.</summary>
        public static void Pick(int id, int n) => Act(() => Shown<Spinner>(id).SetSelection(n));
        /// <summary>Taps the top dialog's button with this text.</summary>
        public static void Button(string text) => Act(() =>
        {
            var d = TopDialog as AlertDialog ?? throw new InvalidOperationException("no dialog with buttons is shown");
            var b = d.Buttons.Values.Select(x => x.Item1).FirstOrDefault(x => x.Text == text) ?? throw new InvalidOperationException("the dialog has no button " + text);
            b.PerformClick();
        });
        /// <summary>Sets the time of the shown time picker and confirms it.</summary>
        public static void Time(int hour, int minute) => Act(() =>
        {
            var d = TopDialog as TimePickerDialog ?? throw new InvalidOperationException("no time picker is shown");
            d.UpdateTime(hour, minute);
            d.GetButton(-1).PerformClick();
        });
        /// <summary>The back key: cancels the top dialog, or leaves the camera/gallery, or goes to the top activity.</summary>
        public static void Back() => Act(() =>
        {
            var d = TopDialog;
            if (d != null) d.Cancel();
            else if (pendingPhoto != null) Answer(Result.Canceled, null);
            else TopActivity?.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));
        });
        /// <summary>Answers the pending camera or gallery request with this image file.</summary>
        public static void Photo(string file) => Act(() =>
        {
            var request = pendingPhoto?.Item3 ?? throw new InvalidOperationException("no camera or gallery request is pending");
            if (request.Action == Android.Provider.MediaStore.ActionImageCapture && request.Extra<Android.Net.Uri>(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(output.Path));
                File.Copy(file, output.Path, true);
                Answer(Result.Ok, null);
            }
            else Answer(Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file)))));
        });
        static void Answer(Result result, Intent data)
        {
            var p = pendingPhoto;
            pendingPhoto = null;
            if (p.Item1.Destroyed) return;
            p.Item1.Call("result", p.Item2, result, data);
            if (p.Item1 == TopActivity && !p.Item1.Resumed) p.Item1.Call("resume");
        }
        /// <summary>Taps notification n (its content intent is sent).</summary>
        public static void Notify(int n) => Act(() =>
        {
            Notification note;
            lock (Notifications) note = Notifications[n];
            if ((note.Flags & NotificationFlags.AutoCancel) != 0) lock (Notifications) Notifications.Remove(note);
            note.ContentIntent?.Send();
        });
        /// <summary>Starts an activity of the app (as `am start`).</summary>
        public static void Start(Type activity, Intent intent = null) => Act(() =>
            StartActivity(Application.Context, (intent ?? new Intent()).SetClass(Application.Context, activity), -1));
        /// <summary>Starts the app's activity of this class name with extras KEY=VALUE (whole numbers as int, decimals as double).</summary>
        public static void Start(string activityName, params string[] keyValues)
        {
            var type = App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && (string.Equals(t.Name, activityName, StringComparison.OrdinalIgnoreCase) || t.FullName == activityName))
                ?? throw new ArgumentException("no activity " + activityName);
            var intent = new Intent();
            foreach (var kv in keyValues)
            {
                int eq = kv.IndexOf('=');
                string key = kv.Substring(0, eq), value = kv.Substring(eq + 1);
                if (int.TryParse(value, out var i)) intent.PutExtra(key, i);
                else if (value.Contains('.') && double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d)) intent.PutExtra(key, d);
                else intent.PutExtra(key, value);
            }
            Start(type, intent);
        }

        // ---- what a dialog shows ----
        public static string DialogTitle(Dialog dialog) => dialog.Title;
        public static string DialogMessage(Dialog dialog) => (dialog as AlertDialog)?.Message;
        public static string[] DialogButtons(Dialog dialog) => (dialog as AlertDialog)?.Buttons.Values.Select(b => b.Item1.Text).ToArray() ?? new string[0];
    }
}
