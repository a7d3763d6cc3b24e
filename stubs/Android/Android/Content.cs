// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res: contexts, intents, receivers,
// preferences kept in files under Device.DataDir, the package manager read from the app's manifest, resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768 }
    [Flags] public enum Bind { AutoCreate = 1 }

    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification", DownloadService = "download", LayoutInflaterService = "layout_inflater";
        public virtual Resources Resources => Resources.System;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual string PackageName => Device.Manifest.PackageName;
        public virtual Context ApplicationContext => Application.Context;
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Java.Lang.Object GetSystemService(string name) => Device.SystemService(this, name);
        public virtual void StartActivity(Intent intent) => Device.StartActivity(this, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) => Device.StartService(service);
        /// <summary>
        /// The flags are ignored in this stub. Android uses them; AutoCreate, for instance, creates
        /// the service when binding.
        /// </summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => Device.BindService(service, conn);
        /// <summary>
        /// Does nothing in this stub, unlike Android, which unbinds the connection from its
        /// service.
        /// </summary>
        public virtual void UnbindService(IServiceConnection conn) { }
        /// <summary>
        /// Always gives null in this stub, even where Android would give a matching sticky
        /// broadcast intent.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Device.Receivers.Add(Tuple.Create(receiver, filter, this)); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Device.Receivers.RemoveAll(r => r.Item1 == receiver);
        /// <summary>
        /// The mode is ignored in this stub, unlike Android, which applies it.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
    }

    public class ContextWrapper : Context { }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionCall = "android.intent.action.CALL",
            ActionMain = "android.intent.action.MAIN", ActionGetContent = "android.intent.action.GET_CONTENT",
            ActionPick = "android.intent.action.PICK";
        internal Bundle Bundle = new Bundle();
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { SetClass(context, type); }
        internal Intent(Intent o) { Action = o.Action; Data = o.Data; Type = o.Type; Component = o.Component; ComponentType = o.ComponentType; Bundle = new Bundle(o.Bundle); }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ComponentName Component { get; set; }
        internal Type ComponentType;
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetClass(Context context, Type type)
        {
            ComponentType = type;
            Component = new ComponentName(Device.Manifest?.PackageName, type.FullName);
            return this;
        }
        public Intent SetClassName(string pkg, string cls) { Component = new ComponentName(pkg, cls); ComponentType = null; return this; }
        public Intent PutExtras(Bundle extras) { Bundle.PutAll(extras); return this; }
        public Intent PutExtra(string name, string value) { Bundle.Map[name] = value; return this; }
        public Intent PutExtra(string name, int value) { Bundle.Map[name] = value; return this; }
        public Intent PutExtra(string name, long value) { Bundle.Map[name] = value; return this; }
        public Intent PutExtra(string name, double value) { Bundle.Map[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { Bundle.Map[name] = value; return this; }
        public Intent PutExtra(string name, IParcelable value) { Bundle.Map[name] = value; return this; }
        public string GetStringExtra(string name) => Bundle.Get<string>(name, null);
        public int GetIntExtra(string name, int def) => Bundle.Get(name, def);
        public long GetLongExtra(string name, long def) => Bundle.Get(name, def);
        public double GetDoubleExtra(string name, double def) => Bundle.Get(name, def);
        internal T Extra<T>(string name) where T : class => Bundle.Get<T>(name, null);
        public override string ToString() =>
            "Intent { " + string.Join(" ", new[] { Action == null ? null : "act=" + Action, Data == null ? null : "dat=" + Data,
                Type == null ? null : "typ=" + Type, Component == null ? null : "cmp=" + Component.PackageName + "/" + Component.ClassName }
                .Where(s => s != null)) + (Bundle.Map.Count == 0 ? "" : " (has extras)") + " }";
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }
        internal string Action;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        bool Commit();
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    /// <summary>A preferences file: one per name, in Device.DataDir/shared_prefs/NAME.xml, read once, written on Commit.</summary>
    class SharedPreferences : ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string name;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        SharedPreferences(string name) { this.name = name; Load(); }
        string FilePath => Path.Combine(Device.DataDir, "shared_prefs", name + ".xml");

        internal static SharedPreferences Open(string name)
        {
            lock (open) { if (!open.TryGetValue(name, out var sp)) open[name] = sp = new SharedPreferences(name); return sp; }
        }
        internal static void ClearAll()
        {
            lock (open) foreach (var sp in open.Values) lock (sp.values) sp.values.Clear();
            var dir = Path.Combine(Device.DataDir, "shared_prefs");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
        void Load()
        {
            if (!File.Exists(FilePath)) return;
            foreach (var e in XElement.Load(FilePath).Elements())
            {
                string key = (string)e.Attribute("name");
                if (e.Name.LocalName == "int") values[key] = (int)e.Attribute("value"); else values[key] = e.Value;
            }
        }
        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            var map = new XElement("map");
            lock (values)
                foreach (var kv in values)
                    map.Add(kv.Value is string s ? new XElement("string", new XAttribute("name", kv.Key), s)
                        : new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", kv.Value)));
            map.Save(FilePath);
        }
        T Get<T>(string key, T def) { lock (values) return values.TryGetValue(key, out var v) ? (T)v : def; }
        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences sp;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            internal Editor(SharedPreferences sp) { this.sp = sp; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            /// <summary>
            /// Always returns true in this stub, and a failed write throws from Save. Android's
            /// Commit returns false when the write fails.
            /// </summary>
            public bool Commit()
            {
                lock (sp.values)
                {
                    foreach (var kv in changes)
                        if (kv.Value == null) sp.values.Remove(kv.Key); else sp.values[kv.Key] = kv.Value;
                }
                sp.Save();
                return true;
            }
        }
    }

    /// <summary>The content resolver: the device holds no content providers, so queries find nothing.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    [Flags] public enum PackageInfoFlags { MetaData = 128, UninstalledPackages = 8192, MatchDefaultOnly = 65536 }

    public class PackageItemInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string Name { get; set; }
        public Bundle MetaData { get; set; }
    }
    public class ApplicationInfo : PackageItemInfo { }
    public class ActivityInfo : PackageItemInfo { }
    public class ResolveInfo : Java.Lang.Object { public ActivityInfo ActivityInfo { get; set; } }
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    /// <summary>The device's packages: the app (from its manifest), a camera app and the Alipay app.</summary>
    public class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Android.Util.AndroidException { public NameNotFoundException(string name) : base(name) { } }
        internal static readonly PackageManager Instance = new PackageManager();
        internal const string Camera = "com.android.camera", Alipay = "com.alipay.android.app";

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var app = GetApplicationInfo(packageName, flags);
            var m = Device.Manifest;
            return packageName == m.PackageName
                ? new PackageInfo { PackageName = packageName, VersionName = m.VersionName, VersionCode = m.VersionCode, ApplicationInfo = app }
                : new PackageInfo { PackageName = packageName, VersionName = "1.0", VersionCode = 1, ApplicationInfo = app };
        }
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            var m = Device.Manifest;
            if (packageName != m.PackageName && packageName != Camera && packageName != Alipay) throw new NameNotFoundException(packageName);
            Bundle meta = null;
            // Only the app's own package gets metadata in this stub. The camera and Alipay entries
            // never carry any, even with the MetaData flag.
            if ((flags & PackageInfoFlags.MetaData) != 0 && packageName == m.PackageName)
            {
                meta = new Bundle();
                foreach (var kv in m.MetaData) meta.PutString(kv.Key, kv.Value);
            }
            return new ApplicationInfo { PackageName = packageName, Name = packageName, MetaData = meta };
        }

        /// <summary>
        /// Always gives null in this stub, unlike Android, which parses the archive file.
        /// </summary>
        public PackageInfo GetPackageArchiveInfo(string archiveFilePath, PackageInfoFlags flags) => null;
        /// <summary>
        /// Only an image-capture intent resolves, and only to the camera entry, in this stub. The
        /// flags are ignored, and any other intent gives an empty list. Android matches against
        /// every installed activity.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var list = new List<ResolveInfo>();
            if (intent.Action == Android.Provider.MediaStore.ActionImageCapture)
                list.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = Camera, Name = Camera + ".Camera" } });
            return list;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources System = new Resources();
        public class NotFoundException : Android.Util.AndroidException
        {
            public NotFoundException() { }
            public NotFoundException(string message) : base(message) { }
        }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Device.Drawable(id);
    }

    /// <summary>The app's assets: its embedded resources named Assets/NAME.</summary>
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        public Stream Open(string fileName) =>
            Device.App?.GetManifestResourceStream("Assets/" + fileName) ?? throw new FileNotFoundException(fileName);
    }
}
