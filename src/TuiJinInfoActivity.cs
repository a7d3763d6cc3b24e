/*
 * Shows a fixed referral-reward notice: loads its layout, sets the caption, and fills four text
 * views with constant text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid.ParkWebService;

namespace Park.Droid
{
    [Activity]
    public class TuiJinInfoActivity : FrameActivity
    {
        TextView txtTitle;
        TextView txtFrom;
        TextView txtTime;
        TextView txtBody;

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.SetContent(Resource.Layout.TuiJinLayout);
            this.Caption = "推荐送礼";

            txtBody = base.FindViewById<TextView>(Resource.Id.MessageInfoBody);
            txtFrom = this.FindViewById<TextView>(Resource.Id.MessageInfoFrom);
            txtTime = this.FindViewById<TextView>(Resource.Id.MessageInfoTime);
            txtTitle = this.FindViewById<TextView>(Resource.Id.MessageInfoTitle);

            txtFrom.Text = "来自：系统管理员";
            txtTime.Text = "时间：2014-11-19";
            txtTitle.Text = "推荐新用户，送停车券";
            txtBody.Text = "        即日起推荐亲朋好友注册小P停车，即赠送5元停车券。使用方法：新用户注册成功后，填写推荐人手机号，推荐人即可获得5元停车券。（如果没有推荐人可直接跳过此步。）\n不限推荐人数，推荐越多，送的越多，赶快发动身边的朋友来注册吧！";

        }
    }
}
