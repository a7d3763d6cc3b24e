/*
 * A started background service that polls the web service every ten minutes, on its own Java
 * thread, for the current user's unread messages and posts one notification per returned message.
 * OnCreate builds the thread, OnStartCommand starts it, and OnDestroy interrupts it, which ends
 * the loop through the sleep. Each notification opens either the order detail screen or the
 * message screen, depending on the message's target_page.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.IO;
using Newtonsoft.Json;
using Android.Util;
using Android.Net;
using Android.Graphics;
using Android.Media;

namespace Park.Droid
{
    [Service]
    public class MessageService1 : Service
    {

        NotificationManager nMgr;
        Java.Lang.Thread tmess;

        public override IBinder OnBind(Android.Content.Intent intent)
        {
            // Returning null means the service cannot be bound; it is only started and stopped.
            return null;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            tmess = new Java.Lang.Thread(MessageSend);
            Log.Debug("xamarin", "创建服务");
        }

        public override StartCommandResult OnStartCommand(Android.Content.Intent intent, StartCommandFlags flags, int startId)
        {
            Log.Debug("xamarin", "启动服务");
            // A Java thread can be started once, so a repeated start command to the same service
            // instance throws here and is ignored, leaving the one polling loop running. Sticky
            // asks the system to recreate the service if its process is killed.
            try
            {
                tmess.Start();
            }
            catch (Exception e)
            {

            }
            return StartCommandResult.Sticky;
        }



        public override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                tmess.Interrupt();
            }
            catch (Exception e)
            {

            }

            Log.Debug("xamarin", "关闭服务");
        }





        public void MessageSend()
        {
            try
            {
                // The loop has no exit condition. It ends when Interrupt in OnDestroy makes Sleep
                // throw, and the catch below absorbs that exception.
                while (true)
                {

                    nMgr = (NotificationManager)GetSystemService(Context.NotificationService);

                    ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
                    pws.GetMessageWeiDuByUIDCompleted += GetMessageWeiDuByUIDCompleted;
                    pws.GetMessageWeiDuByUIDAsync(Shared.Id);
                    // 600000 ms is ten minutes between requests. Replies are handled by
                    // GetMessageWeiDuByUIDCompleted, not on this thread.
                    Java.Lang.Thread.Sleep(600000);
                }
            }
            catch (Java.Lang.Exception e)
            {

            }

        }




        void GetMessageWeiDuByUIDCompleted(object sender, ParkWebService.GetMessageWeiDuByUIDCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Log.Debug("erro", e.Error.Message);
                return;
            }

            if (!string.IsNullOrEmpty(e.Result))
            {
                var list = JsonConvert.DeserializeObject<List<MessageModel>>(e.Result);

                for (int i = 0; i < list.Count; i++)
                {
                    var m = list[i];

                    var notification = new Notification(Resource.Drawable.icon, "小P停车通知");

                    notification.Icon = Resource.Drawable.icon;

                    var alarmTone = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

                    notification.Sound = alarmTone;
                    notification.Vibrate = new[] { 1000L };
                    notification.LedARGB = (int)Color.Green;
                    notification.LedOnMS = 1000;
                    notification.LedOffMS = 1000;
                    notification.Flags |= NotificationFlags.ShowLights;


                    PendingIntent pIntent = null;

                    switch (m.target_page)
                    {
                        case "parkorder":
                            Intent intent1 = new Intent(this, typeof(OrderDetail_ParkActivity));
                            // Extras are added only when page_param passes the numeric check;
                            // otherwise the order screen opens with no orderid.
                            if (SiteCommon.IsNumeric(m.page_param))
                            {
                                intent1.PutExtra("orderid", int.Parse(m.page_param));
                                intent1.PutExtra("messageid", m.Id);
                            }

                            // The list index i is both the pending intent request code and, below,
                            // the notification id. As a result, each poll replaces the
                            // notifications at the same positions from the previous poll, and
                            // UpdateCurrent refreshes the extras of a matching pending intent.
                            pIntent = PendingIntent.GetActivity(this, i, intent1, PendingIntentFlags.UpdateCurrent);
                            break;

                        default:
                            Intent intent = new Intent(this, typeof(MessageInfoActivity));
                            intent.PutExtra("messid", m.Id);
                            pIntent = PendingIntent.GetActivity(this, i, intent, PendingIntentFlags.UpdateCurrent);
                            break;
                    }


                    notification.SetLatestEventInfo(this, m.Title, m.Body, pIntent);

                    nMgr.Notify(i, notification);

                }
            }
        }

        protected Toast ShowToast(string msg, ToastLength duration = ToastLength.Short)
        {
            var toast = Toast.MakeText(this, msg, duration);
            toast.Show();
            return toast;
        }

    }
}
