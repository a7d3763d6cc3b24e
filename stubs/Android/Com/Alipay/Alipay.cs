// Stand-in for the Alipay app's pay service (Com.Alipay.Android.App, its AIDL IAlixPay and IRemoteServiceCallback).
// Billing: nothing is paid here. The service answers a cancelled payment unless a test sets AlixPayService.Result.
using Android.OS;

namespace Com.Alipay.Android.App
{
    public interface IAlixPay
    {
        /// <summary>Runs the payment for the signed order and returns the result string; blocks until it ends.</summary>
        string Pay(string orderInfo);
        void RegisterCallback(IRemoteServiceCallback callback);
        void UnregisterCallback(IRemoteServiceCallback callback);
    }

    public interface IRemoteServiceCallback
    {
        void StartActivity(string packageName, string className, int iCallingPid, Bundle bundle);
    }

    public abstract class RemoteServiceCallbackStub : Java.Lang.Object, IRemoteServiceCallback
    {
        public abstract void StartActivity(string packageName, string className, int iCallingPid, Bundle bundle);
    }

    public static class AlixPayStub
    {
        /// <summary>The pay interface behind a binder the service connection received.</summary>
        public static IAlixPay AsInterface(IBinder obj) => obj as IAlixPay;
    }

    /// <summary>
    /// The Alipay app's service, bound with an Intent whose action is <see cref="Action"/>: the device hands
    /// <see cref="Binder"/> to the connection's OnServiceConnected.
    /// </summary>
    public sealed class AlixPayService : Java.Lang.Object, IAlixPay, IBinder
    {
        public const string Action = "com.alipay.android.app.IAlixPay";
        /// <summary>What the user did in Alipay: "用户中途取消" (6001) unless a test sets a result.</summary>
        public const string Cancelled = "resultStatus={6001};memo={用户中途取消};result={}";
        public static string Result { get; set; } = Cancelled;
        public static IBinder Binder { get; } = new AlixPayService();

        AlixPayService() { }

        public string Pay(string orderInfo) => Result;
        // The stand-in shows no screen of its own, so it never calls a callback back.
        public void RegisterCallback(IRemoteServiceCallback callback) { }
        public void UnregisterCallback(IRemoteServiceCallback callback) { }
    }
}
