// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours, bitmaps (sizes read from real image files
// through System.Drawing), drawables.
using System;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public static Color Transparent => new Color(0);
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static explicit operator int(Color c) => c.argb;
    }

    /// <summary>A decoded image: its size (pixels are not kept).</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public bool IsRecycled { get; private set; }
        public void Recycle() => IsRecycled = true;
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        /// <summary>Reads the image's size; null when the file is missing or no image. With InJustDecodeBounds only the
        /// Out sizes are set; InSampleSize (rounded down to a power of 2) divides both sides.</summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            try { using (var s = File.OpenRead(pathName)) return DecodeStream(s, opts); }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }
        public static Bitmap DecodeStream(Stream stream) => DecodeStream(stream, null);
        static Bitmap DecodeStream(Stream stream, Options opts)
        {
            int w, h;
            try { using (var img = System.Drawing.Image.FromStream(stream, false, false)) { w = img.Width; h = img.Height; } }
            catch (ArgumentException) { if (opts != null) opts.OutWidth = opts.OutHeight = -1; return null; }
            int sample = 1;
            while (opts != null && sample * 2 <= opts.InSampleSize) sample *= 2;
            if (opts == null) return new Bitmap(w, h);
            opts.OutWidth = Math.Max(1, w / sample);
            opts.OutHeight = Math.Max(1, h / sample);
            return opts.InJustDecodeBounds ? null : new Bitmap(opts.OutWidth, opts.OutHeight);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object { }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }
}

namespace Android.Graphics.Drawables.Shapes { static class Namespace { } }
