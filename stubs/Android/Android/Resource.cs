// Stand-in for Android.Resource: the framework's own simple list rows (one TextView, id Text1), built by the stand-in.
using Android.Content;

namespace Android
{
    public sealed class Resource
    {
        public static class Id { public const int Content = 16908290, Text1 = 16908308; }

        public static class Layout
        {
            public const int SimpleListItem1 = 17367043, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049,
                SimpleDropDownItem1Line = 17367050;

            internal static Android.Views.View Framework(Context context, int id) =>
                id == SimpleListItem1 || id == SimpleSpinnerItem || id == SimpleSpinnerDropDownItem || id == SimpleDropDownItem1Line
                    ? new Android.Widget.TextView(context) { Id = Id.Text1 } : null;
        }
    }
}
