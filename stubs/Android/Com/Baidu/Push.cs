// Stand-in for Baidu push and Frontia (Com.Baidu.Android.Pushservice, Com.Baidu.Frontia, Com.Baidu.Frontia.Api):
// the app's registration is recorded; no push message ever arrives.
using System.Collections.Generic;
using Android.Content;

namespace Com.Baidu.Android.Pushservice
{
    public static class PushConstants
    {
        public const int LOGIN_TYPE_API_KEY = 0;
    }

    public static class PushManager
    {
        /// <summary>The API key of the last StartWork (null before).</summary>
        public static string ApiKey { get; private set; }
        public static int LoginType { get; private set; }
        public static void StartWork(Context context, int loginType, string apiKey) { LoginType = loginType; ApiKey = apiKey; }
    }
}

namespace Com.Baidu.Frontia
{
    public static class FrontiaApplication
    {
        /// <summary>The context Frontia was initialized with (null before).</summary>
        public static Context Context { get; private set; }
        public static bool InitFrontiaApplication(Context context) { Context = context; return true; }
    }
}

namespace Com.Baidu.Frontia.Api
{
    /// <summary>Receives push broadcasts and hands them to the callbacks; no push message reaches the device.</summary>
    public abstract class FrontiaPushMessageReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent) { }
        public abstract void OnBind(Context p0, int p1, string p2, string p3, string p4, string p5);
        public abstract void OnDelTags(Context p0, int p1, IList<string> p2, IList<string> p3, string p4);
        public abstract void OnListTags(Context p0, int p1, IList<string> p2, string p3);
        public abstract void OnMessage(Context p0, string p1, string p2);
        public abstract void OnNotificationClicked(Context p0, string p1, string p2, string p3);
        public abstract void OnSetTags(Context p0, int p1, IList<string> p2, IList<string> p3, string p4);
        public abstract void OnUnbind(Context p0, int p1, string p2);
    }
}
