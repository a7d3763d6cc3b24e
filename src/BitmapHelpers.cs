using Android.Content;
using Android.Graphics;

namespace Park.Droid
{
    public static class BitmapHelpers
    {
        /// <summary>
        /// Decodes the image at a reduced size so the bitmap fits roughly within width by height
        /// without loading the full-resolution pixels first.
        /// </summary>
        public static Bitmap LoadAndResizeBitmap(this string fileName, int width, int height)
        {
            // First we get the the dimensions of the file on disk
            BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(fileName, options);

            // Next we calculate the ratio that we need to resize the image by
            // in order to fit the requested dimensions.
            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;
            int inSampleSize = 1;

            if (outHeight > height || outWidth > width)
            {
                // The ratio is taken along the shorter side. For a 4000x3000 file and a 400x400
                // target, 3000/400 gives a sample size of 7. Integer division can give 0 when only
                // one side is too large; BitmapFactory treats any value below 1 as 1.
                inSampleSize = outWidth > outHeight
                                   ? outHeight / height
                                   : outWidth / width;
            }

            // Now we will load the image and have BitmapFactory resize it for us.
            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;
            // Returns null if the file cannot be decoded, for example when the path is missing or
            // the file is not an image.
            return BitmapFactory.DecodeFile(fileName, options);
        }
    }
}
