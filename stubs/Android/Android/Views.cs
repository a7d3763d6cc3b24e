// Stand-in for Android.Views: views holding their state and events, view groups, the layout inflater (which
// builds views from the app's embedded layout XML), key events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum Keycode { Back = 4, Menu = 82 }
    public enum KeyEventActions { Down = 0, Up = 1 }

    public class KeyEvent : Java.Lang.Object
    {
        /// <summary>
        /// The key code is dropped here: this stub keeps only the action, while Android's KeyEvent
        /// also stores the code as its KeyCode.
        /// </summary>
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; }
        public KeyEventActions Action { get; }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        public View(Context context) { Context = context; }
        public Context Context { get; private set; }
        public int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        public bool Selected { get; set; }
        Drawable background;
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public IViewParent Parent { get; internal set; }
        public event EventHandler Click;

        /// <summary>Shown: this view and every parent visible, up to a screen or dialog.</summary>
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                {
                    if (v.Visibility != ViewStates.Visible) return false;
                    if (v.Parent is ViewFlipper f && f.CurrentView != v) return false;
                    if (v.Parent == null) return v.IsRoot;
                }
                return false;
            }
        }
        internal bool IsRoot;

        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }
        public void SetBackgroundDrawable(Drawable d) => background = d;
        public void SetBackgroundResource(int resid) => background = resid == 0 ? null : Device.Drawable(resid);

        public View FindViewById(int id) => id == NoId ? null : Find(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View Find(int id) => Id == id ? this : null;
        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();
    }

    public interface IViewParent { }

    public class ViewGroup : View, IViewParent
    {
        internal readonly List<View> Views = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public int ChildCount => Children.Count();
        public View GetChildAt(int index) => Children.ElementAtOrDefault(index);
        public void AddView(View child) => AddView(child, -1);
        /// <summary>
        /// The layout params are ignored in this stub; Android's AddView(View, LayoutParams) sets
        /// them on the child.
        /// </summary>
        public void AddView(View child, LayoutParams @params) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            if (index < 0) Views.Add(child); else Views.Insert(index, child);
        }
        public virtual void RemoveAllViews() { foreach (var v in Views) v.Parent = null; Views.Clear(); }
        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        internal override IEnumerable<View> Children => Views;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    /// <summary>Builds views from layouts: the app's embedded Resources/layout files, or the framework's own simple rows.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public Context Context => context;

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Android.Resource.Layout.Framework(context, resource) ?? Build(Device.Layout(resource));
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        View Build(XElement e)
        {
            // An include only inlines the named layout here; Android also applies the include
            // tag's own id, visibility and layout attributes to the included root.
            if (e.Name.LocalName == "include")
                return Build(Device.Layout(LayoutId(((string)e.Attribute("layout")).Substring("@layout/".Length))));
            // A merge element always throws in this stub, even with a root and attachToRoot true,
            // where Android adds the merge's children straight to the root.
            if (e.Name.LocalName == "merge") throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
            var type = ViewType(e.Name.LocalName) ?? throw new InflateException("Binary XML file: Error inflating class " + e.Name.LocalName);
            var view = (View)Activator.CreateInstance(type, context);
            // Only id, visibility, enabled, text and checked are read from an element; other
            // attributes are ignored, which Android would apply as well.
            var id = (string)e.Attribute(A + "id");
            if (id != null)
            {
                var name = id.Substring(id.IndexOf('/') + 1);
                try { view.Id = Device.Id(name); } catch (ArgumentException) { }
            }
            switch ((string)e.Attribute(A + "visibility"))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            if ((string)e.Attribute(A + "enabled") == "false") view.Enabled = false;
            if (view is TextView t && e.Attribute(A + "text") != null) t.Text = (string)e.Attribute(A + "text");
            if (view is CompoundButton c && (string)e.Attribute(A + "checked") == "true") c.Checked = true;
            if (view is ViewGroup g)
                foreach (var child in e.Elements()) g.AddView(Build(child));
            return view;
        }

        static int LayoutId(string name) => Device.ResourceId("Layout", name) ?? throw new InflateException("no layout " + name);

        /// <summary>The class a layout element names: a framework widget or view, or a full class name (e.g. the map view).</summary>
        static Type ViewType(string name)
        {
            var asm = typeof(View).Assembly;
            if (!name.Contains('.'))
                return asm.GetType("Android.Widget." + name) ?? asm.GetType("Android.Views." + name);
            return asm.GetTypes().Concat(Device.App.GetTypes())
                .FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class InflateException : Exception { public InflateException(string message) : base(message) { } }
}

namespace Android.Views.Animations { static class Namespace { } }
namespace Android.Views.InputMethods { static class Namespace { } }
