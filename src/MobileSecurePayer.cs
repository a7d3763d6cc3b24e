/*
 * Wraps a bound payment service and RSA signing for the payment flow. pay() binds the service if
 * it is not connected, then starts a worker thread that waits on the connection's Locker until
 * OnServiceConnected sets MAlixPay and pulses. The worker then runs the payment and posts the
 * result string to the caller's Handler. Sign and DoCheck are stateless SHA1withRSA helpers over
 * UTF-8 text, with base64 keys and signatures. MyCallback lets the service ask the app to start an
 * activity.
 */
using System;
using System.Text;

using Com.Alipay.Android.App;
using Android.Content;
using Android.App;
using System.Threading;
using Java.Security.Spec;
using System.Security.Cryptography;
using Java.Security;
using Org.Json;
using Android.OS;

namespace Park.Droid
{
    public class MobileSecurePayer
    {
        /// <summary>
        /// Shared between the calling thread, the binder callbacks and the worker thread; its
        /// Locker guards the hand-off of MAlixPay.
        /// </summary>
        MyServiceConnection mAlixPayConnection;
        /// <summary>
        /// Set while a payment is in progress, so a second pay() call returns false instead of
        /// starting another.
        /// </summary>
        Boolean mbPaying;
        Activity mActivity = null;

        public MobileSecurePayer()
        {
            mAlixPayConnection = new MyServiceConnection();
        }

        /// <summary>
        /// Expects a base64 PKCS#8 private key. It signs the UTF-8 bytes of content and returns the
        /// signature as base64.
        /// </summary>
        public static string Sign(String content, String privateKey)
        {
            var ALGORITHM = "SHA1WithRSA";
            var DEFAULT_CHARSET = "utf-8";
            var KEY_ALGORITHM = "RSA";
            PKCS8EncodedKeySpec priPKCS8 = new PKCS8EncodedKeySpec(Convert.FromBase64String(privateKey));
            KeyFactory keyf = KeyFactory.GetInstance(KEY_ALGORITHM);
            IPrivateKey priKey = keyf.GeneratePrivate(priPKCS8);
            Java.Security.Signature signature = Java.Security.Signature.GetInstance(ALGORITHM);

            signature.InitSign(priKey);
            Encoding _encoding = Encoding.GetEncoding(DEFAULT_CHARSET);
            signature.Update(_encoding.GetBytes(content));
            return Convert.ToBase64String(signature.Sign());
        }
        /// <summary>
        /// Expects a base64 X.509 public key and a base64 signature. It returns true only if the
        /// signature matches the UTF-8 bytes of content.
        /// </summary>
        public static bool DoCheck(string content, string sign, string publicKey)
        {
            var ALGORITHM = "SHA1WithRSA";
            var DEFAULT_CHARSET = "utf-8";
            var KEY_ALGORITHM = "RSA";
            KeyFactory keyFactory = KeyFactory.GetInstance(KEY_ALGORITHM);
            var encodedKey = Convert.FromBase64String(publicKey);
            IPublicKey pubKey = keyFactory.GeneratePublic(new X509EncodedKeySpec(encodedKey));
            Java.Security.Signature signature = Java.Security.Signature.GetInstance(ALGORITHM);
            Encoding _encoding = Encoding.GetEncoding(DEFAULT_CHARSET);
            signature.InitVerify(pubKey);
            signature.Update(_encoding.GetBytes(content));
            return signature.Verify(Convert.FromBase64String(sign));
        }

        /// <summary>
        /// Returns at once. It gives true if a payment thread was started and false if one is
        /// already running. The result reaches callback as a Message whose What is myWhat and whose
        /// Obj is the service's reply.
        /// </summary>
        public Boolean pay(string strOrderInfo, Android.OS.Handler callback, int myWhat, Activity activity)
        {
            if (mbPaying)
                return false;
            mbPaying = true;
            mActivity = activity;

            // 绑定服务
            if (mAlixPayConnection.MAlixPay == null)
            {
                // Binding happens on the application context, so the connection is not tied to the
                // activity passed in.
                mActivity.ApplicationContext.BindService(
                        new Android.Content.Intent("com.alipay.android.app.IAlixPay"),
                        mAlixPayConnection, Bind.AutoCreate);
            }
            Thread thread = new Thread(() =>
            {
                Monitor.Enter(mAlixPayConnection.Locker);
                try
                {
                    // The null test runs inside the lock. If OnServiceConnected already ran, the
                    // wait is skipped, and a pulse cannot be missed between the test and the wait.
                    if (mAlixPayConnection.MAlixPay == null)
                    {
                        Monitor.Wait(mAlixPayConnection.Locker);
                    }
                }
                finally
                {
                    Monitor.Exit(mAlixPayConnection.Locker);
                }

                MyCallback payCallback = new MyCallback();
                payCallback.mActivity = mActivity;
                string strRet;
                try
                {
                    // The callback is registered only for the duration of this Pay call, so the
                    // service can launch activities through mActivity while paying.
                    mAlixPayConnection.MAlixPay.RegisterCallback(payCallback);
                    strRet = mAlixPayConnection.MAlixPay.Pay(strOrderInfo);
                    mAlixPayConnection.MAlixPay.UnregisterCallback(payCallback);
                }
                finally
                {
                    // Cleared and unbound even when the pay call throws, so a new pay call is
                    // accepted and binds the service again (an unbound binder is not reused).
                    mbPaying = false;
                    mActivity.ApplicationContext.UnbindService(mAlixPayConnection);
                    mAlixPayConnection.MAlixPay = null;
                }
                // SendMessage hands the result to the Handler's own thread, so the caller can
                // update the UI there.
                Message msg = new Message();
                msg.What = myWhat;
                msg.Obj = strRet;
                callback.SendMessage(msg);
            });
            thread.Start();

            return true;
        }
    }
    /// <summary>
    /// Bridges the asynchronous service binding to the waiting worker thread. MAlixPay is set and
    /// all waiters are woken under Locker.
    /// </summary>
    class MyServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public IAlixPay MAlixPay { get; set; }
        public Java.Lang.Integer Locker = new Java.Lang.Integer(1);

        public void OnServiceConnected(ComponentName name, Android.OS.IBinder service)
        {
            Monitor.Enter(Locker);
            try
            {
                MAlixPay = AlixPayStub.AsInterface(service);
                Monitor.PulseAll(Locker);
            }
            finally
            {
                Monitor.Exit(Locker);
            }
        }

        /// <summary>
        /// Clears the interface so the next pay() binds again.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
            MAlixPay = null;
        }
    }
    class MyCallback : RemoteServiceCallbackStub
    {
        public Activity mActivity { get; set; }
        /// <summary>
        /// The service calls this to open one of its screens. It builds an explicit ACTION_MAIN
        /// intent for packageName/className, adds the caller pid as "CallingPid" (creating the
        /// bundle if it is null) and launches it from mActivity.
        /// </summary>
        public override void StartActivity(string packageName, string className, int iCallingPid, Bundle bundle)
        {
            var intent = new Intent(Intent.ActionMain, null);
            if (bundle == null)
            {
                bundle = new Bundle();
            }
            bundle.PutInt("CallingPid", iCallingPid);
            intent.PutExtras(bundle);
            intent.SetClassName(packageName, className);
            mActivity.StartActivity(intent);
        }
    }
}
