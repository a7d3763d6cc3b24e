/*
 * Checks the app's start-up path on the simulated Device: launch, the splash delay, the version
 * check against the service, and which screen follows. Depending on the service's answer and
 * stored data, the app goes to the sign-in screen, goes to the map screen, offers a download, or
 * stays on the splash with a toast. Each test reads Device state after each step: activities,
 * toasts, dialogs and sent intents. Device.Reset and Launch restart the app between cases. The
 * last steps compare the title-bar back button with the back key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>The app's start (splash, version check, first screen) and the two back buttons.</summary>
    public class StartTests : AppTest
    {
        [Fact]
        public void StartRunsFromTheSplashToTheSignInScreen()
        {
            // The stopwatch starts before Launch, so the elapsed time covers the whole splash
            // delay plus the idle run.
            var clock = Stopwatch.StartNew();
            Device.Launch(typeof(ParkApplication).Assembly);
            Top<LoadingActivity>();
            Device.RunUntilIdle();

            // The bound sits 100 ms under the 3 s delay, so a timer that fires slightly early does
            // not fail the check.
            Assert.True(clock.ElapsedMilliseconds >= 2900, "the splash waits its 3 s");
            // Single proves the splash has finished and left the stack, leaving the sign-in screen
            // alone.
            Assert.Same(Top<DoLoginActivity>(), Assert.Single(Device.Activities));
            Assert.Equal("", Device.Find<EditText>(Resource.Id.txtphone).Text);
            Assert.False(Device.Find<Button>(Resource.Id.btnYZ).Enabled);
            Assert.False(Device.Find<Button>(Resource.Id.btnkaishi).Enabled);
            Assert.Empty(Device.Toasts);
            Assert.DoesNotContain(Device.Dialogs, d => d.IsShowing);

            // Left before the splash ends: no screen opens afterwards.
            Device.Reset();
            // Back is pressed right after launch, without RunUntilIdle, so the splash's pending
            // delay must not open a screen once the splash is gone.
            Device.Launch(typeof(ParkApplication).Assembly);
            Device.Back();
            Assert.Empty(Device.Activities);
        }

        [Fact]
        public void AnotherVersionOffersTheDownload()
        {
            // A server whose 版本号 differs from the manifest's version.
            var seed = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")));
            // The changed version makes the server's value differ from the app's, which triggers
            // the update dialog.
            seed["config"]["版本号"] = "2.0";
            // The altered seed goes to a temporary file for the server to load, and it is deleted
            // at the end of the test.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, seed.ToString());
            using (var newer = ParkServer.Host.Start(FreePort(), file))
            {
                // Points the app at this server for the launches below.
                Environment.SetEnvironmentVariable("PARK_SERVICE_URL", newer.Url);
                Launch();
                Top<LoadingActivity>();
                var dialog = Assert.Single(Device.Dialogs, d => d.IsShowing);
                Assert.Equal("提示", Device.DialogTitle(dialog));
                Assert.Equal("您的APP不是最新版本，是否下载最新版本？", Device.DialogMessage(dialog));
                // The button texts are compared as sets, so their order in the dialog does not
                // matter.
                Assert.Equal(new[] { "下载", "取消" }.ToHashSet(), Device.DialogButtons(dialog).ToHashSet());
                // A download that ends without a file installs nothing.
                Top<LoadingActivity>().download();
                // A completion broadcast with id 1 and no downloaded file; Single at the "下载" step
                // proves it sent no install intent.
                new DownloadCompleteReceiver().OnReceive(Device.TopActivity, new Intent(DownloadManager.ActionDownloadComplete).PutExtra("extra_download_id", 1L));

                Device.Button("下载");
                var sent = Assert.Single(Device.SentIntents);
                Assert.Equal(Intent.ActionView, sent.Action);
                Assert.Equal("http://download.example/com.park.droid-Signed.apk", sent.Data.ToString());

                // A second launch shows the dialog again, and "取消" leads to the sign-in screen
                // with no further intent sent.
                Launch();
                Device.Button("取消");
                Assert.Same(Top<DoLoginActivity>(), Assert.Single(Device.Activities));
                Assert.Single(Device.SentIntents);
            }
            File.Delete(file);
        }

        [Fact]
        public void TitleBarBackOpensTheUserCenterAndTheBackKeyFinishesTheScreen()
        {
            // A location fix lets the map screen locate after sign-in.
            Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区东长安街");
            SignIn("13900000000");
            Top<JiShiCheWeiActivity>();
            Device.Tap(Resource.Id.BtnLeftView);
            Assert.Equal("会员中心", Top<UserCenterActivity>().Caption);
            Device.Tap(Resource.Id.msg);
            var messages = Top<MessageActivity>();

            Device.Tap(Resource.Id.BtnLeftView);
            var center = Top<UserCenterActivity>();
            // Four screens: map, user center, messages, and a second user center, because the
            // title-bar back button opens a new user center instead of returning.
            Assert.Equal(4, Device.Activities.Count);

            // The back key finishes only the newest user center, so the messages screen is on top
            // again with three screens left.
            Device.Back();
            Assert.DoesNotContain(center, Device.Activities);
            Assert.Same(messages, Top<MessageActivity>());
            Assert.Equal(3, Device.Activities.Count);
        }

        [Fact]
        public void StartWithAStoredUserOrWithTheServiceDown()
        {
            // A stored mobile: re-registered, straight to the map screen.
            Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区东长安街");
            SignIn("13900000000");
            Top<JiShiCheWeiActivity>();
            // UName is overwritten, so the check on "张三" proves the start reloads the user from
            // the server.
            Shared.UName = "x";
            Device.Reset();
            Launch();
            // The stored mobile survives Reset, so the start skips sign-in and the splash leaves
            // the stack.
            Assert.Same(Top<JiShiCheWeiActivity>(), Assert.Single(Device.Activities));
            Assert.Equal("张三", Shared.UName);
            Assert.Equal(100, Shared.Id);

            // The service down: its error as a toast, the splash stays.
            Environment.SetEnvironmentVariable("PARK_SERVICE_URL", "http://127.0.0.1:" + FreePort() + "/ParkWebService.asmx");
            Device.Reset();
            Launch();
            Assert.Same(Top<LoadingActivity>(), Assert.Single(Device.Activities));
            Assert.NotEmpty(Assert.Single(Device.Toasts));
        }
    }
}
