// Stand-in for Android.Widget: text views, buttons, check boxes, images, layouts, lists and spinners with their
// adapters, the view flipper, toasts. Each holds its state and raises its events as Android's does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// Context and duration are ignored here; Android's toast also keeps its duration.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        /// <summary>Shows the toast: the device records its text.</summary>
        public void Show() => Device.Toast(text);
    }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        /// <summary>Setting the text (even to the same) notifies the TextChanged listeners.</summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text));
            }
        }
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public abstract class CompoundButton : Button
    {
        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        public bool Checked
        {
            get => isChecked;
            set
            {
                // Unlike Android's CompoundButton, a change raises no CheckedChange event here, so
                // a tap runs only the click listener.
                if (isChecked == value) return;
                isChecked = value;
                if (value && Parent is RadioGroup g) g.Checked(this);
            }
        }
        internal virtual void Toggle() => Checked = !Checked;
        /// <summary>A click toggles the button, then runs its click listener.</summary>
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        /// <summary>A checked radio button stays checked when tapped.</summary>
        internal override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Drawable Drawable { get; private set; }
        /// <summary>Loads the image the uri names (a file); an unreadable one leaves no image.</summary>
        public void SetImageURI(Android.Net.Uri uri)
        {
            // Only the uri's path is read, as a file; Android also resolves content and resource
            // uris through the content resolver.
            var bitmap = uri?.Path == null ? null : Android.Graphics.BitmapFactory.DecodeFile(uri.Path);
            Drawable = bitmap == null ? null : new BitmapDrawable(bitmap);
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public new class LayoutParams : ViewGroup.LayoutParams { public LayoutParams(int width, int height) : base(width, height) { } }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public new class LayoutParams : ViewGroup.LayoutParams { public LayoutParams(int width, int height) : base(width, height) { } }
    }

    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }

    /// <summary>Keeps one of its radio buttons checked.</summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        internal void Checked(CompoundButton button)
        {
            foreach (var other in Views.OfType<RadioButton>()) if (other != button) other.Checked = false;
        }
    }

    /// <summary>Shows one child at a time.</summary>
    public class ViewAnimator : FrameLayout
    {
        int displayed;
        public ViewAnimator(Context context) : base(context) { }
        public int DisplayedChild
        {
            get => displayed;
            set => displayed = ChildCount == 0 ? 0 : value >= ChildCount ? 0 : value < 0 ? ChildCount - 1 : value;
        }
        /// <summary>
        /// Children other than the current one keep their own Visibility here, whereas Android's
        /// ViewAnimator sets them to Gone; View.IsShown checks CurrentView instead.
        /// </summary>
        public View CurrentView => GetChildAt(displayed);
        public void ShowNext() => DisplayedChild = displayed + 1;
        public void ShowPrevious() => DisplayedChild = displayed - 1;
        /// <summary>
        /// Only the animation resource is looked up; no animation plays when the child changes,
        /// unlike Android, which runs it on ShowNext, ShowPrevious and DisplayedChild changes.
        /// </summary>
        public void SetInAnimation(Context context, int resourceID) => Device.Anim(resourceID);
        public void SetOutAnimation(Context context, int resourceID) => Device.Anim(resourceID);
    }

    public class ViewFlipper : ViewAnimator { public ViewFlipper(Context context) : base(context) { } }

    // ---- adapters ----
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] is string s ? s : this[position] as Java.Lang.Object;
    }

    /// <summary>Shows each item's ToString() in the text view of a one-TextView layout.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly int resource;
        readonly List<T> items;
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { this.context = context; resource = textViewResourceId; items = objects.ToList(); }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }
        /// <summary>The rows of the opened drop-down list (the device never opens it).</summary>
        public void SetDropDownViewResource(int resource) { }
        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public new T GetItem(int position) => items[position];
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            var text = view as TextView ?? throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        internal readonly List<View> Rows = new List<View>();
        internal abstract IAdapter RawAdapter { get; }
        internal override IEnumerable<View> Children => Rows;
        public override void AddView(View child, int index) => throw new InvalidOperationException("addView(View, int) is not supported in AdapterView");
        public int Count => RawAdapter?.Count ?? 0;

        /// <summary>Lays out a row per adapter item (Android does it on the next layout pass).</summary>
        internal void Layout()
        {
            var old = Rows.ToList();
            Rows.Clear();
            // Every item gets a row, reused by position from the last pass; Android's ListView
            // builds rows only for the items on screen and recycles them.
            for (int i = 0; i < Count; i++)
            {
                var row = RawAdapter.GetView(i, i < old.Count ? old[i] : null, this);
                row.Parent = this;
                Rows.Add(row);
            }
        }
        internal void RequestLayout() => Device.Later(Layout);
        View Row(int position)
        {
            if (position < 0 || position >= Count) throw new ArgumentOutOfRangeException(nameof(position), "the list has " + Count + " rows");
            if (Rows.Count != Count) Layout();
            return Rows[position];
        }
        internal void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, Row(position), position, RawAdapter.GetItemId(position)));
        internal void PerformItemLongClick(int position) => ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(true, this, Row(position), position, RawAdapter.GetItemId(position)));
        internal void RaiseItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, Row(position), position, RawAdapter.GetItemId(position)));

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        protected AdapterView(Context context) : base(context) { }
        internal override IAdapter RawAdapter => adapter;
        public virtual T Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= RequestLayout;
                adapter = value;
                if (adapter is BaseAdapter b) b.Changed += RequestLayout;
                Rows.Clear();
                RequestLayout();
            }
        }
    }

    public class ListView : AdapterView<IListAdapter>
    {
        public ListView(Context context) : base(context) { }
        public Drawable Divider { get; set; }
        public Drawable Selector { get; set; }
    }

    /// <summary>Shows its selected entry; once an adapter with entries is set it selects entry 0 and raises ItemSelected.</summary>
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        int selected = -1, reported = -1;
        public Spinner(Context context) : base(context) { }
        public override ISpinnerAdapter Adapter
        {
            get => base.Adapter;
            set { base.Adapter = value; selected = reported = -1; Device.Later(Select); }
        }
        public Java.Lang.Object SelectedItem => selected < 0 ? null : Adapter.GetItem(selected);
        public void SetSelection(int position)
        {
            if (position < 0 || position >= Count) return;
            selected = position;
            Device.Later(Select);
        }
        void Select()
        {
            if (selected < 0 && Count > 0) selected = 0;
            if (selected >= Count) selected = Count - 1;
            if (selected < 0 || selected == reported) return;
            reported = selected;
            RaiseItemSelected(selected);
        }
    }
}
