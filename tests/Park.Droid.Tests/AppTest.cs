using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Android.App;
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
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Server = ParkServer.Host.Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));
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
        /// Signs in through the sign-in screen with the code the server "sends" (read from its console).
        /// A new number is left at the gift dialog; a known one on the map screen.
        /// </summary>
        protected static void SignIn(string mobile)
        {
            Launch();
            Top<DoLoginActivity>();
            var sms = new StringWriter();
            var console = Console.Out;
            Console.SetOut(sms);
            try
            {
                Device.Type(Resource.Id.txtphone, mobile);
                Device.Tap(Resource.Id.btnYZ);
            }
            finally { Console.SetOut(console); }
            Device.Type(Resource.Id.txtcode, Regex.Match(sms.ToString(), mobile + ": 验证码 (\\d{4})").Groups[1].Value);
            Device.Tap(Resource.Id.btnkaishi);
        }
    }
}
