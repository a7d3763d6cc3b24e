using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>Sign-in, referral, cars, basic info, the phone number and the user center.</summary>
    public class AccountTests : AppTest
    {
        /// <summary>
        /// The referral test expects 60 after a 10-point gift to this user, so the tests rely on
        /// the seed giving this user 50.
        /// </summary>
        const int Me = 100;                 // seed user 13900000000, 张三, 男
        /// <summary>
        /// Must not be in the seed: sign-up treats it as a new user, and ChangePhone needs it free
        /// as the number to move to.
        /// </summary>
        const string NewPhone = "13800001234";

        /// <summary>
        /// xUnit builds a new instance for each test method, so every test starts with this
        /// location fix set.
        /// </summary>
        public AccountTests() => Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区东长安街");

        /// <summary>
        /// Reads the newest dialog that is still showing; Last throws when none is showing, so each
        /// assertion on it also checks that a dialog is up.
        /// </summary>
        static string DialogMessage() => Device.DialogMessage(Device.Dialogs.Last(d => d.IsShowing));

        /// <summary>A new user, signed in, on the referral screen.</summary>
        static void NewUser()
        {
            // Signing in with an unknown number raises the gift dialog; dismissing it is what
            // moves the app to the referral screen.
            SignIn(NewPhone);
            Device.Button("我知道了");
            Top<RegisteTuiJianActivity>();
        }

        /// <summary>The add-car form filled in and confirmed: the photo screen.</summary>
        static void FillCar()
        {
            Device.Type(Resource.Id.txtlinkman, "李先生");
            Device.Type(Resource.Id.txtCarDon, "京N12345");
            Device.Type(Resource.Id.txtCarType, "大众");
            Device.Type(Resource.Id.txtCarColor, "白色");
            Device.Tap(Resource.Id.btnok);
            // Top<T> serves as the check of the screen type throughout, and it also returns the
            // activity (Assert.Same uses it further down).
            Top<AddCarConfirmActivity>();
        }

        /// <summary>The photo the server holds for the user's only car.</summary>
        byte[] CarPhoto(int uid)
        {
            // Reflection over the private fields "host" and "cars"; GetField gives null if either
            // is renamed, and the cast or GetValue then fails. SingletonInstance is the
            // ParkWebService that Host handed to its ServiceHost.
            var host = (ServiceHost)typeof(ParkServer.Host).GetField("host", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);
            var cars = (List<ParkServer.Car>)typeof(ParkServer.ParkWebService).GetField("cars", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.SingletonInstance);
            // Single throws unless the user has exactly one car, so call this only before a second
            // car is added.
            return cars.Single(c => c.uid == uid).photo;
        }

        static string Image(byte b)
        {
            var file = Path.Combine(Path.GetTempPath(), "park-car-" + b + ".jpg");
            // Three bytes, the JPEG start marker followed by b, so each call's content is distinct
            // and the server's copy can be compared byte for byte.
            File.WriteAllBytes(file, new byte[] { 0xFF, 0xD8, b });
            return file;
        }

        [Fact]
        public void SignIn_ANewNumberGetsTheGiftAndTheReferralScreen()
        {
            Launch();
            Top<DoLoginActivity>();
            // Ten digits keep the send-code button disabled.
            Device.Type(Resource.Id.txtphone, "1380000123");
            Assert.False(Device.Find<Button>(Resource.Id.btnYZ).Enabled);
            // Eleven digits but a number the app rejects: the button is enabled, yet the tap ends
            // in a toast.
            Device.Type(Resource.Id.txtphone, "12345678901");
            Device.Tap(Resource.Id.btnYZ);
            Assert.Equal("请输入正确的手机号！", LastToast());

            var code = SendCode(NewPhone);
            Assert.Equal("验证码已发送", LastToast());
            // Right after a send the button stays disabled, so a second send cannot be tapped at
            // once.
            Assert.False(Device.Find<Button>(Resource.Id.btnYZ).Enabled);
            // A three-digit code keeps the start button disabled.
            Device.Type(Resource.Id.txtcode, "123");
            Assert.False(Device.Find<Button>(Resource.Id.btnkaishi).Enabled);
            // An unrelated alert, shown and dismissed first, so it is not the newest showing
            // dialog when the code checks run.
            SiteCommon.Alert(Top<DoLoginActivity>(), "提示", "GPS", "GPS");
            Device.Button("Cancel");
            foreach (var phone in new[] { NewPhone, "13900000000" })   // a wrong code; the code with another number
            {
                Device.Type(Resource.Id.txtphone, phone);
                // For NewPhone the typed code is made to differ from the one sent: "1234" if the
                // code is "0323", otherwise "0323". For 13900000000 the typed code is right but
                // belongs to another number.
                Device.Type(Resource.Id.txtcode, phone == NewPhone ? (code == "0323" ? "1234" : "0323") : code);
                Device.Tap(Resource.Id.btnkaishi);
                Assert.Equal("验证码错误!", DialogMessage());
                Device.Button("OK");
            }
            // Neither failed attempt may start any intent.
            Assert.Empty(Device.SentIntents);

            Device.Type(Resource.Id.txtcode, SendCode(NewPhone));
            Device.Tap(Resource.Id.btnkaishi);
            Assert.Equal("系统赠送20.0车位积分，将在两周后清空。", DialogMessage());
            // Back dismisses the gift without going on, and sign-in then has to work again for a
            // second new number.
            Device.Back();                                      // the gift put aside: another new number
            Device.Type(Resource.Id.txtcode, SendCode("13800005678"));
            Device.Tap(Resource.Id.btnkaishi);
            // Only one dialog is showing, so the first gift dialog did not linger behind the
            // second.
            Assert.Single(Device.Dialogs, d => d.IsShowing);
            Device.Button("我知道了");
            // Being the only activity shows that the login screen finished instead of staying on
            // the back stack.
            Assert.Same(Top<RegisteTuiJianActivity>(), Assert.Single(Device.Activities));
            var user = JObject.Parse(Ws.GetUserInfo("13800005678"));
            // The session takes its id from the server's record for that number.
            Assert.Equal((int)user["ID"], Shared.Id);
            Assert.Equal("13800005678", Shared.Mobile);
            Assert.Equal(UserType.Normal, Shared.Type);
        }

        [Fact]
        public void Referral_GivesTheReferrerTenPointsThenAddsACar()
        {
            NewUser();
            Device.Type(Resource.Id.txtphone, "13900000000");
            Device.Tap(Resource.Id.btnOK);
            Assert.Equal("系统已赠送10停车积分给13900000000用户！", DialogMessage());
            // 50 from the seed plus the 10-point referral gift.
            Assert.Equal(60, Ws.GetUserBalance(Me));
            Device.Button("我知道了");
            Top<AddCarActivity>();
        }

        [Fact]
        public void Referral_RefusesAnEmptyWrongOrUnknownNumber_SkipsAndExplains()
        {
            NewUser();
            // Each case leaves the user on the referral screen, so the loop can retry without
            // navigating.
            foreach (var (phone, toast) in new[] { ("", "请输入推荐人手机号，如果没有推荐人请跳过此步！"), ("1234", "请输入正确的手机号！"), ("13899999999", "推荐人不存在！") })
            {
                Device.Type(Resource.Id.txtphone, phone);
                Device.Tap(Resource.Id.btnOK);
                Assert.Equal(toast, LastToast());
                Top<RegisteTuiJianActivity>();
            }
            Device.Tap(Resource.Id.img);
            Top<TuiJinInfoActivity>();
            Device.Back();
            // The header's right text skips the referral step and goes on to adding a car.
            Device.Tap(Resource.Id.txtheadright);
            Top<AddCarActivity>();
        }

        [Fact]
        public void AddCar_WithACameraPhoto_ThenTheMapScreen()
        {
            NewUser();
            Device.Tap(Resource.Id.txtheadright);
            FillCar();
            Device.Tap(Resource.Id.btnAddcar);
            // Adding is refused until a photo is taken.
            Assert.Equal("请先拍摄车辆照片！", LastToast());
            Device.Tap(Resource.Id.btnTransfer);
            Device.Button("拍照");
            var png = Path.Combine(Path.GetTempPath(), "park-car.png");
            // A real 2×2 PNG is written here, unlike Image's three bytes, so the first photo
            // decodes into a bitmap the screen can show.
            using (var b = new System.Drawing.Bitmap(2, 2)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Device.Photo(png);
            Device.Tap(Resource.Id.btnTransfer);
            Device.Button("拍照");
            // Leaving the camera without a new photo must keep the earlier bitmap alive (not
            // recycled) in the image view.
            Device.Back();                                      // the camera left: the photo stays shown
            Assert.False(((Android.Graphics.Drawables.BitmapDrawable)Device.Find<ImageView>(Resource.Id.txtPicture).Drawable).Bitmap.IsRecycled);
            Device.Tap(Resource.Id.btnTransfer);
            Device.Button("拍照");
            Device.Photo(Image(1));
            Device.Tap(Resource.Id.btnAddcar);

            Assert.Equal("车辆添加成功！", LastToast());
            Top<JiShiCheWeiActivity>();
            int uid = Shared.Id;
            var car = (JObject)Assert.Single(JArray.Parse(Ws.GetCarListStr(uid)));
            Assert.Equal(new[] { "李先生", "京N12345", "大众", "白色" }, new[] { "link_person", "licenceno", "car_type", "car_color" }.Select(k => (string)car[k]));
            Assert.True((bool)car["isdefault"]);
            // The server holds exactly the bytes of the last photo file, not the earlier PNG and
            // not a re-encoded image.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 1 }, CarPhoto(uid));
        }

        [Fact]
        public void AddCar_RefusesEachEmptyField_TakesAGalleryPhoto_OrSkipsToPublishing()
        {
            NewUser();
            Device.Tap(Resource.Id.txtheadright);
            var fields = new[] { (Resource.Id.txtlinkman, "请输入联系人"), (Resource.Id.txtCarDon, "请输入车牌号"), (Resource.Id.txtCarType, "请输入车辆型号"), (Resource.Id.txtCarColor, "请输入车辆颜色") };
            foreach (var (id, toast) in fields)
            {
                // The fields are checked in the order of the array. Each loop pass sets its field
                // to "x", so the next pass meets the next field's message. The order of the array
                // must match the order in which the app checks.
                Device.Tap(Resource.Id.btnok);                      // the field still holds its hint
                Assert.Equal(toast, LastToast());
                // An explicitly empty text is refused the same way as the untouched hint.
                Device.Type(id, "");
                Device.Tap(Resource.Id.btnok);
                Assert.Equal(toast, LastToast());
                Device.Type(id, "x");
            }
            FillCar();
            Device.Tap(Resource.Id.btnTransfer);
            Device.Button("相册");
            Device.Photo(Image(2));
            Device.Tap(Resource.Id.btnAddcar);
            Top<JiShiCheWeiActivity>();
            Assert.Equal(new byte[] { 0xFF, 0xD8, 2 }, CarPhoto(Shared.Id));

            // ToPage makes the confirm screen's skip button lead to publishing instead of the map.
            Shared.ToPage = "AddPark";                          // as the user center's 发布 sets it
            Device.Start(typeof(AddCarActivity));
            FillCar();
            Device.Tap(Resource.Id.frame_caption_right);        // 跳过此步
            Top<AddParkActivity>();
            // Arriving at AddParkActivity clears ToPage.
            Assert.Equal("", Shared.ToPage);
            // Two cars: skipping the photo step still stored the second car.
            Assert.Equal(2, JArray.Parse(Ws.GetCarListStr(Shared.Id)).Count);
        }

        [Fact]
        public void Cars_ListDeleteAfterConfirmingAndAdd()
        {
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "大众", "白色", "京N12345", 0, "张三", null));
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "本田", "黑色", "京N99999", 1, "张三", null));
            OpenUserCenter();
            Device.Tap(Resource.Id.VIP2Re);
            Device.Tap(Resource.Id.btncar);
            Top<CarListActivity>();
            // Both cars added through Ws above are listed.
            Assert.Equal(2, Rows().ChildCount);
            Assert.Equal("京N12345   白色    大众", Rows().GetChildAt(0).FindViewById<TextView>(Resource.Id.txtinfo).Text);

            // PerformClick bypasses Device.Tap, so RunUntilIdle runs the pending work before the
            // dialog is read.
            Rows().GetChildAt(0).FindViewById<Button>(Resource.Id.btndel).PerformClick();
            Device.RunUntilIdle();
            Assert.Equal("确定删除车辆？", DialogMessage());
            Device.Button("取消");
            // Cancelling leaves both cars on the server.
            Assert.Equal(2, JArray.Parse(Ws.GetCarListStr(Me)).Count);
            Rows().GetChildAt(0).FindViewById<Button>(Resource.Id.btndel).PerformClick();
            Device.RunUntilIdle();
            Device.Button("确定");
            Assert.Equal("车辆信息已删除！", LastToast());
            // The list refreshes after the delete, and the remaining car moves to row 0.
            Assert.Equal("京N99999   黑色    本田", Rows().GetChildAt(0).FindViewById<TextView>(Resource.Id.txtinfo).Text);
            Assert.Equal(1, Rows().ChildCount);

            Device.Tap(Resource.Id.frame_caption_right);
            Top<AddCarActivity>();
        }

        [Fact]
        public void BasicInfo_SavesNameAndGender_RefusesAnEmptyName()
        {
            OpenUserCenter();
            Device.Tap(Resource.Id.VIP2Re);
            Top<UserJiBenActivity>();
            Assert.Equal("张三", Text(Resource.Id.txtuname));
            Assert.Equal("13900000000", Text(Resource.Id.txtphone));
            Device.Tap(Resource.Id.btnparkyz);
            Assert.Equal("请下载停车场端APP进行停车场验证！", LastToast());

            Device.Type(Resource.Id.txtuname, "");
            Device.Tap(Resource.Id.btnchange);
            Assert.Equal("请输入姓名！", LastToast());
            Device.Type(Resource.Id.txtuname, "李四");
            Device.Tap(Resource.Id.gender_nv);
            Device.Tap(Resource.Id.btnchange);
            Assert.Equal("基本信息修改成功！", LastToast());
            var user = JObject.Parse(Ws.GetUserInfoByID(Me));
            Assert.Equal(("李四", "女"), ((string)user["username"], (string)user["gender"]));
            Assert.Equal(("李四", "女"), (Shared.UName, Shared.Gender));

            // With the service closed, the save fails and the session name stays at the last value
            // the server accepted.
            Server.Dispose();                                   // the service down: nothing kept
            Device.Type(Resource.Id.txtuname, "王五");
            Device.Tap(Resource.Id.btnchange);
            Assert.Equal("李四", Shared.UName);
        }

        [Fact]
        public void ChangePhone_WithTheCode_RefusesATakenNumber()
        {
            OpenUserCenter();
            Device.Tap(Resource.Id.VIP2Re);
            Device.Tap(Resource.Id.btnphone);
            Top<ChangePhoneActivity>();
            // The code is sent to a number already registered to another user, so a correct code
            // must still be refused.
            var code = SendCode("13911110001");                 // a lot manager's number
            // A code that surely differs from the one sent: "4321" if the code is "1234",
            // otherwise "1234".
            Device.Type(Resource.Id.txtcode, code == "1234" ? "4321" : "1234");
            Device.Tap(Resource.Id.btnKaishi);
            Assert.Equal("验证码错误!", DialogMessage());
            Device.Button("OK");
            Device.Type(Resource.Id.txtcode, code);
            Device.Tap(Resource.Id.btnKaishi);
            Assert.Equal("该手机号已被注册！", LastToast());
            Top<ChangePhoneActivity>();
            code = SendCode(NewPhone);
            // The code is tied to the number it was sent to, so a right code with another number
            // is refused.
            Device.Type(Resource.Id.txtphone, "13800009999");  // not the number the code went to
            Device.Type(Resource.Id.txtcode, code);
            Device.Tap(Resource.Id.btnKaishi);
            Assert.Equal("验证码错误!", DialogMessage());
            Device.Button("OK");

            Device.Type(Resource.Id.txtcode, SendCode(NewPhone));
            Device.Tap(Resource.Id.btnKaishi);
            Assert.Equal("用户手机号修改成功！", LastToast());
            Top<UserJiBenActivity>();
            Assert.Equal(NewPhone, Text(Resource.Id.txtphone));
            Assert.Equal(NewPhone, Shared.Mobile);
            // The new number reaches the server, the session and the screen.
            Assert.Equal(NewPhone, (string)JObject.Parse(Ws.GetUserInfoByID(Me))["mobileNo"]);
        }

        [Fact]
        public void UserCenter_OpensEachEntryDialsAndSignsOut()
        {
            OpenUserCenter();
            foreach (var (id, screen) in new[] { (Resource.Id.upark, typeof(MyParkingActivity)), (Resource.Id.UOrder, typeof(OrderListActivity)),
                (Resource.Id.msg, typeof(MessageActivity)), (Resource.Id.VIP2Re, typeof(UserJiBenActivity)), (Resource.Id.VIP3Re, typeof(UserZhangHuActivity)),
                (Resource.Id.VIP1Re, typeof(JiShiCheWeiActivity)), (Resource.Id.act_js, typeof(JiShiCheWeiActivity)) })
            {
                // Each entry is opened from the user center and left through the title bar, so
                // every pass starts from the same screen.
                Device.Tap(id);
                Assert.IsType(screen, Device.TopActivity);
                Device.Tap(Resource.Id.BtnLeftView);            // the title bar's back: the user center
                Top<UserCenterActivity>();
            }

            Device.Tap(Resource.Id.UKeFu);
            Assert.Equal("tel:4006000000", Device.SentIntents.Last().Data.ToString());
            // A second tap dials again, and the assertion that follows checks that every intent
            // sent so far is a call.
            Device.Tap(Resource.Id.UKeFu);
            Assert.All(Device.SentIntents, i => Assert.Equal(Intent.ActionCall, i.Action));
            Assert.Equal("tel:4006000000", Device.SentIntents.Last().Data.ToString());

            Device.Tap(Resource.Id.upotheract);
            Assert.Equal("确认退出小P停车？", DialogMessage());
            Device.Button("确定");
            Top<DoLoginActivity>();
            // Signing out clears the session id and the mobile number.
            Assert.Equal((0, ""), (Shared.Id, Shared.Mobile));
            // After a reset and relaunch the app opens on login alone, so the sign-out outlived
            // the restart.
            Device.Reset();
            Launch();
            Assert.Same(Top<DoLoginActivity>(), Assert.Single(Device.Activities));
        }

        [Fact]
        public void UserCenter_PublishIsForVipsAndAsksForACarFirst()
        {
            OpenUserCenter();
            Device.Tap(Resource.Id.ufabu);
            // Non-VIP users get the explanation and stay where they are.
            Assert.Equal("成功交易3单后，自动开放此功能。", DialogMessage());
            Device.Button("我知道了");

            Shared.Type = UserType.VIPUser;                     // what signing in stores for a VIP
            Device.Tap(Resource.Id.ufabu);
            Assert.Equal("还未添加车辆，请先添加您的车辆！", LastToast());
            Top<AddCarActivity>();
            // The missing-car detour records publishing as the page to reach once a car has been
            // added.
            Assert.Equal("AddPark", Shared.ToPage);
            Device.Back();

            // The car is added on the server directly, so the next publish tap finds it and opens
            // the publishing screen.
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "大众", "白色", "京N12345", 0, "张三", null));
            Device.Tap(Resource.Id.BtnLeftView);
            Device.Tap(Resource.Id.ufabu);
            Top<AddParkActivity>();
        }
    }
}
