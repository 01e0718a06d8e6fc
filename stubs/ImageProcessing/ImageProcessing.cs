// Stand-in for ImageProcessing, the image library the editor (007) calls for its scene previews,
// which is not on this machine and which no package registry serves. Only the members the editor
// calls are here. ImageUtility does its work on System.Drawing. WebPreview renders a web page into
// a bitmap, a renderer that is not rebuilt: it throws NotSupportedException, and the editor then
// takes its default preview image, as it does when rendering fails.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ImageProcessing
{
    public static class ImageUtility
    {
        public enum ScaleMode
        {
            /// <summary>
            /// Keeps the aspect ratio; the image is centred on the canvas.
            /// </summary>
            Proportional
        }

        /// <summary>
        /// Draws the image onto a new transparent canvas of exactly width x height.
        /// </summary>
        public static Image ResizeImageToAFixedSize(Image image, int width, int height, ScaleMode mode)
        {
            double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
            int w = (int)(image.Width * scale);
            int h = (int)(image.Height * scale);
            Bitmap canvas = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(canvas))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.Clear(Color.Transparent);
                g.DrawImage(image, new Rectangle((width - w) / 2, (height - h) / 2, w, h));
            }
            return canvas;
        }

        /// <summary>
        /// Returns a copy of the image with the watermark drawn at its own size at (x, y).
        /// </summary>
        public static Bitmap waterImage(Bitmap image, Image water, int x, int y)
        {
            Bitmap copy = new Bitmap(image);
            using (Graphics g = Graphics.FromImage(copy))
            {
                g.DrawImage(water, new Rectangle(x, y, water.Width, water.Height));
            }
            return copy;
        }
    }

    public static class WebPreview
    {
        /// <summary>
        /// Renders the page at the address into a width x height bitmap within the timeout (ms).
        /// </summary>
        public static Bitmap GetWebPreview(Uri uri, int timeout, int width, int height, bool hideScrollBars)
        {
            throw new NotSupportedException("No HTML renderer on this machine: " + uri);
        }
    }
}
