/*
 * Lets the user enter a new car's contact person, plate number, model and color. Each field's
 * sample hint text is cleared when it is tapped. On confirm the input is checked and the values
 * are sent as intent extras to AddCarConfirmActivity. The Back key opens JiShiCheWeiActivity
 * instead of just returning.
 */
using System;


#region Using Directives

using Java.Lang;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid;
using Android.Views.InputMethods;
using Android.Text;
using Newtonsoft.Json;
using Android.Net;
using Android.Graphics;
using Java.IO;
using Java.Net;
using Java.Util;
using Java.Text;
#endregion

namespace Park.Droid
{
    [Activity]
    public class AddCarActivity:FrameActivity
    {
        TextView txtlinkperson;
        TextView txtcardon;
        TextView txtcartype;
        TextView txtcarcolor;
        /// <summary>
        /// Starts checked; its state becomes the "defaultcar" extra.
        /// </summary>
        CheckBox chkdefaultcar;

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent(Resource.Layout.AddCar);
            Caption = "添加车辆";

            txtlinkperson = FindViewById<TextView>(Resource.Id.txtlinkman);
            txtcardon = FindViewById<TextView>(Resource.Id.txtCarDon);
            txtcartype = FindViewById<TextView>(Resource.Id.txtCarType);
            txtcarcolor = FindViewById<TextView>(Resource.Id.txtCarColor);

            Button btnok = FindViewById<Button>(Resource.Id.btnok);
            txtcarcolor.Click += (sender, e) =>
                {
                    if (txtcarcolor.Text == "如：红色")
                    {
                        txtcarcolor.Text = "";
                    }
                };
            txtcardon.Click += (sender, e) =>
            {
                if (txtcardon.Text == "如：鲁F00001")
                {
                    txtcardon.Text = "";
                }
            };
            txtcartype.Click += (sender, e) =>
            {
                if (txtcartype.Text == "如：夏利 n7")
                {
                    txtcartype.Text = "";
                }
            };
          
            txtlinkperson.Click += (sender, e) =>
            {
                if (txtlinkperson.Text == "如：李先生")
                {
                    txtlinkperson.Text = "";
                }
            };

            chkdefaultcar = FindViewById<CheckBox>(Resource.Id.chkdefaultcar);
            chkdefaultcar.Checked = true;

            btnok.Click += (sender, e) =>
                {
                    if (!Verify())
                        return;
                    var intent = new Intent(this, typeof(AddCarConfirmActivity));
                    //选中时为0,表示要设置为默认
                    int isdefault = 1;
                    if (chkdefaultcar.Checked)
                        isdefault = 0;

                    intent.PutExtra("linkperson", this.txtlinkperson.Text);
                    intent.PutExtra("LinceNo", this.txtcardon.Text);
                    intent.PutExtra("CarType", this.txtcartype.Text);
                    intent.PutExtra("CarColor", this.txtcarcolor.Text);
                    intent.PutExtra("defaultcar", isdefault);
                    this.StartActivity(intent);
                };
        }

        /// <summary>
        /// Checks fields in on-screen order and stops at the first failure with a toast. A field
        /// counts as empty when it is blank or still shows its sample hint, so untouched fields are
        /// rejected.
        /// </summary>
        private bool Verify()
        {
            if (string.IsNullOrEmpty(txtlinkperson.Text) || txtlinkperson.Text == "如：李先生")
            {
                this.ShowToast("请输入联系人");
                return false;
            }
            if (string.IsNullOrEmpty(txtcardon.Text) || txtcardon.Text == "如：鲁F00001")
            {
                this.ShowToast("请输入车牌号");
                return false;
            }
            if (string.IsNullOrEmpty(txtcartype.Text) || txtcartype.Text == "如：夏利 n7")
            {
                this.ShowToast("请输入车辆型号");
                return false;
            }
            if (string.IsNullOrEmpty(txtcarcolor.Text) || txtcarcolor.Text == "如：红色")
            {
                this.ShowToast("请输入车辆颜色");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Finishes this screen and starts JiShiCheWeiActivity on Back key-down, then still passes
        /// the key to the base handler.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
            {
                Finish();
                this.StartActivity(typeof(JiShiCheWeiActivity));
            }
            return base.OnKeyDown(keyCode, e);
        }
    }
}
