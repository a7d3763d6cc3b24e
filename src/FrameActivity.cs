/*
 * Base for the app's screens: OnCreate sets the shared frame layout and then calls
 * InitializeComponent, whose base version wires the left button to OnBack and finds the caption
 * and content frame. Subclasses override InitializeComponent, call the base first, and then put
 * their own view into the frame with SetContent; Caption and SetContent fail if used before that
 * base call has run. It also supplies a lazily made loading dialog, a toast helper and a
 * FinishAnimation hook that runs after a hardware back press.
 */
namespace Park.Droid
{
    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Widget;

    public abstract class FrameActivity : Activity
    {
        private LoadingDialog loading;

         protected virtual int LayoutResId { get { return Resource.Layout.ContentView; } }

         protected LinearLayout Frame { get; private set; }

        /// <summary>
        /// 加载条对象
        /// </summary>
        public LoadingDialog Loading 
        {
            get
            {
                // Built on first use; OnDestroy dismisses it and clears the field.
                if (loading == null)
                {
                    loading = new LoadingDialog(this);
                }
                return loading;
            }
        }

        NotificationManager nMgr;

        TextView txtCaption;
        /// <summary>
        /// 标题
        /// </summary>
        public string Caption
        {
            get { return this.txtCaption.Text; }
            set { this.txtCaption.Text = value; }
        }

        protected View btnLeft;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(this.LayoutResId);

            this.InitializeComponent();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if(loading!=null)
            {
                loading.Dismiss();
                loading = null;
            }
        }

        protected virtual void InitializeComponent()
        {
            this.btnLeft = FindViewById(Resource.Id.BtnLeftView);
            this.btnLeft.Click += (sender, e) => this.OnBack();
            this.txtCaption = this.FindViewById<TextView>(Resource.Id.TxtCaptionView);
            this.Frame = this.FindViewById<LinearLayout>(Resource.Id.Frame);
        }

        protected virtual void OnBack()
        {
            // This default action of the on-screen left button opens the user center, and screens
            // with their own back steps override it. The hardware back key goes through
            // OnBackPressed instead, not through here.
            this.StartActivity(typeof(UserCenterActivity));
        }

        protected void SetContent(int layoutResID)
        {
            // Whatever the frame held is removed first, so each call replaces the content rather
            // than stacking views.
            this.Frame.RemoveAllViews();
            this.Frame.AddView(this.LayoutInflater.Inflate(layoutResID, null, false), new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        protected void SetContent(View view)
        {
            this.Frame.RemoveAllViews();
            this.Frame.AddView(view, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        protected Toast ShowToast(string msg, ToastLength duration = ToastLength.Short)
        {
            var toast = Toast.MakeText(this, msg, duration);
            toast.Show();
            return toast;
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            this.FinishAnimation();
        }

        protected virtual void FinishAnimation() { }

        public class LoadingDialog : Dialog
        {
            public LoadingDialog(Android.Content.Context context) : base(context, Resource.Style.ProgressDialogTheme) 
            {
                // Touches outside the dialog do not close it.
                SetCanceledOnTouchOutside(false);
            }

            protected override void OnCreate(Bundle bundle)
            {
                base.OnCreate(bundle);
                SetContentView(Resource.Layout.AlertDialogProgressView);
            }
        }
    }
}
