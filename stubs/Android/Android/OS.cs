// Stand-in for Android.OS: bundles, handlers and messages on the device's main thread, timers, process, storage.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }
        public void PutAll(Bundle b) { foreach (var kv in b.Map) Map[kv.Key] = kv.Value; }
        public void PutInt(string key, int value) => Map[key] = value;
        public void PutString(string key, string value) => Map[key] = value;
        internal T Get<T>(string key, T def) => Map.TryGetValue(key, out var v) && v is T t ? t : def;
        public string GetString(string key) => Get<string>(key, null);
    }

    public interface IParcelable { }
    public interface IBinder { }

    public class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public Java.Lang.Object Obj { get; set; }
    }

    /// <summary>A handler of the main thread: its messages are handled on the device's queue.</summary>
    public class Handler : Java.Lang.Object
    {
        public virtual void HandleMessage(Message msg) { }
        public bool SendMessage(Message msg) { Device.Post(() => HandleMessage(msg)); return true; }
    }

    /// <summary>Ticks every interval and finishes after the whole time, on the main thread, in real time.</summary>
    public abstract class CountDownTimer : Java.Lang.Object
    {
        readonly long future, interval;
        DateTime stopAt;
        bool cancelled;
        protected CountDownTimer(long millisInFuture, long countDownInterval) { future = millisInFuture; interval = countDownInterval; }
        public abstract void OnTick(long millisUntilFinished);
        public abstract void OnFinish();
        public CountDownTimer Start()
        {
            if (future <= 0) { OnFinish(); return this; }
            cancelled = false;
            stopAt = DateTime.UtcNow.AddMilliseconds(future);
            Device.Post(Step, 0);
            return this;
        }
        public void Cancel() => cancelled = true;
        void Step()
        {
            if (cancelled) return;
            long left = (long)(stopAt - DateTime.UtcNow).TotalMilliseconds;
            if (left <= 0) { OnFinish(); return; }
            if (left < interval) { Device.Post(Step, left); return; }
            OnTick(left);
            Device.Post(Step, interval);
        }
    }

    public static class Process
    {
        public static int MyPid() => 4242;
        /// <summary>Killing the app's own process ends the app on the device (never the host process).</summary>
        public static void KillProcess(int pid) { if (pid == MyPid()) Device.Kill(); }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Device.DataDir, "sdcard"));
        public static string DirectoryPictures = "Pictures";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory, type);
    }
}
