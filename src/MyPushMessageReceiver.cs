/*
 * Receives push-service callbacks for bind, unbind, tag changes, messages and notification clicks
 * by overriding the receiver base class. Every override has an empty body, so each event is
 * accepted and then ignored.
 */
using System.Collections.Generic;
using Android.Content;
using Com.Baidu.Frontia.Api;

namespace Park.Droid
{
    public class MyPushMessageReceiver : FrontiaPushMessageReceiver
    {
        public override void OnBind(Context p0, int p1, string p2, string p3, string p4, string p5)
        {
           
        }

        public override void OnDelTags(Context p0, int p1, IList<string> p2, IList<string> p3, string p4)
        {
            
        }

        public override void OnListTags(Context p0, int p1, IList<string> p2, string p3)
        {
            
        }

        /// <summary>
        /// Parameters keep the base class's positional names; the body reads none of them, so
        /// incoming message payloads are discarded.
        /// </summary>
        public override void OnMessage(Context p0, string p1, string p2)
        {
            
        }

        public override void OnNotificationClicked(Context p0, string p1, string p2, string p3)
        {
            
        }

        public override void OnSetTags(Context p0, int p1, IList<string> p2, IList<string> p3, string p4)
        {
            
        }

        public override void OnUnbind(Context p0, int p1, string p2)
        {
            
        }
    }
}
