/*
 * Starts the app-wide SDKs once when the process creates the application: the push framework, then
 * the map SDK, then push work keyed by the API key read from manifest metadata.
 */
using System;
using Android.App;
using Android.Util;
using Com.Baidu.Android.Pushservice;
using Com.Baidu.Frontia;
using Com.Baidu.Mapapi;

namespace Park.Droid
{
    [Application]
    public class ParkApplication : Application
    {
        public ParkApplication()
        {
        }

        /// <summary>
        /// JNI constructor the Android runtime uses to wrap an existing Java object; it only passes
        /// the handle to the base.
        /// </summary>
        protected ParkApplication(IntPtr javaReference,
                           Android.Runtime.JniHandleOwnership transfer)
        : base(javaReference, transfer)
        {
        }
        public override void OnCreate()
        {
            base.OnCreate();
            FrontiaApplication.InitFrontiaApplication(Application.Context);
            SDKInitializer.Initialize(this);
            PushManager.StartWork(Application.Context, PushConstants.LOGIN_TYPE_API_KEY,
                                  Expansions.GetMetaValue(Application.Context, "com.baidu.lbsapi.API_KEY"));
        }
    }
}
