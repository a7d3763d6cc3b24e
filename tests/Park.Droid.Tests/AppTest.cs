using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Android.App;
using Android.Widget;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>
    /// Base of the job tests: hosts the web service stand-in (seed.json) in-process on a free loopback
    /// port, points the app at it, and starts each test on a device with no stored data (kept apart
    /// from the Phone's).
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly ParkServer.Host Server;
        protected readonly ParkWebService.ParkWebService Ws;

        protected AppTest()
        {
            Server = ParkServer.Host.Start(FreePort(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));
            Environment.SetEnvironmentVariable("PARK_SERVICE_URL", Server.Url);
            Ws = new ParkWebService.ParkWebService();
            Device.DataDir = Path.Combine(Path.GetTempPath(), "park-tests");
            Device.Reset();
            Device.ClearData();
        }

        public void Dispose()
        {
            Device.Reset();
            Server.Dispose();
        }

        /// <summary>Starts the app as the phone does and runs it past the splash screen.</summary>
        protected static void Launch()
        {
            Device.Launch(typeof(ParkApplication).Assembly);
            Device.RunUntilIdle();
        }

        protected static T Top<T>() where T : Activity => Assert.IsType<T>(Device.TopActivity);

        /// <summary>
        /// Signs in through the sign-in screen with the code the server "sends".
        /// A new number is left at the gift dialog; a known one on the map screen.
        /// </summary>
        protected static void SignIn(string mobile)
        {
            Launch();
            Top<DoLoginActivity>();
            Device.Type(Resource.Id.txtcode, SendCode(mobile));
            Device.Tap(Resource.Id.btnkaishi);
        }

        /// <summary>Signs the seed user in and opens the user center from the map screen's title bar.</summary>
        protected static void OpenUserCenter()
        {
            SignIn("13900000000");
            Top<JiShiCheWeiActivity>();
            Device.Tap(Resource.Id.BtnLeftView);
            Top<UserCenterActivity>();
        }

        /// <summary>Types the mobile, taps the send-code button and answers the code the server "sent" (its console).</summary>
        protected static string SendCode(string mobile)
        {
            var sms = new StringWriter();
            var console = Console.Out;
            Console.SetOut(sms);
            try
            {
                Device.Type(Resource.Id.txtphone, mobile);
                Device.Tap(Resource.Id.btnYZ);
            }
            finally { Console.SetOut(console); }
            return Regex.Match(sms.ToString(), mobile + ": 验证码 (\\d{4})").Groups[1].Value;
        }

        protected static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        protected static string Text(int id) => Device.Find<TextView>(id).Text;
        protected static string LastToast() { lock (Device.Toasts) return Device.Toasts.LastOrDefault(); }
        /// <summary>The list a screen makes in code and puts in its frame.</summary>
        protected static ListView Rows() => (ListView)Device.Find<Android.Views.ViewGroup>(Resource.Id.Frame).GetChildAt(0);
    }
}
