/*
 * Abstract base for tab screens that reuses FrameActivity's setup unchanged but supplies the
 * TabFrame layout; each subclass must provide TabIndex.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Webkit;
using Android.Content.PM;

namespace Park.Droid
{
    public abstract class FrameTabActivity : FrameActivity
    {
        protected abstract int TabIndex { get; }

        protected FrameTabActivity()
            : base()
        {
        }

        protected override int LayoutResId
        {
            get
            {
                return Resource.Layout.TabFrame;
            }
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
        }
    }
}
