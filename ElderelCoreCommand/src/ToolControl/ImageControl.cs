/*
 * Scales, re-encodes and watermarks GDI+ images through one shared ImageControl object obtained
 * from Instance. Most operations come in pairs. A Copy method draws into a new Bitmap and leaves
 * its input untouched. A Replace method calls that Copy method, disposes the input and points the
 * caller's ref variable at the result. Re-encoding saves the image through an encoder found by the
 * format's GUID with a quality parameter, then loads the bytes back as an Image. Images returned
 * by Copy methods belong to the caller, who must dispose them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
namespace ToolControl
{
    /// <summary>
    /// 图片工具处理类
    /// </summary>
    public class ImageControl
    {
        #region 初始化单例
        private static ImageControl _Single = null;
        private static readonly object _LockSingle = new object();
        private ImageControl() { }
        /// <summary>
        /// Returns the shared instance, creating it on the first call while holding _LockSingle.
        /// </summary>
        public static ImageControl Instance()
        {
            if (_Single == null)
            {
                lock (_LockSingle)
                {
                    _Single = new ImageControl();
                }
            }
            return _Single;
        }
        #endregion
        #region 保持图片长宽比例缩放图片

        #region 拷贝
        /// <summary>
        ///  缩放图片
        /// </summary>
        /// <param name="source">原图</param>
        /// <param name="size">目标大小</param>
        /// <param name="pattern">方式</param>
        /// <param name="background">如果拉帧则添加的背景色</param>
        public Image CopyScalingImage(Image source, Size size, EImageScalingPattern pattern,Color background)
        {
            int width = size.Width;
            int height = size.Height;
            int sWidth = source.Width;
            int sHeight = source.Height;
            int sLeft=0;
            int sTop = 0;

            // The two aspect ratios are used only by Cut and Filling. For a 200x100 target,
            // targetSacling is 2.0; for a 400x400 source, sourceScaling is 1.0.
            double targetSacling = (double)width / (double)height;
            double sourceScaling = (double)sWidth / (double)sHeight;
            switch (pattern)
            {
                // HW stretches the whole source to exactly the requested size, ignoring aspect
                // ratio.
                case EImageScalingPattern.HW://宽与高
                    break;
                case EImageScalingPattern.W://以宽为缩放参考
                    // Keeps the requested width and derives the height from the source ratio:
                    // width 200 on a 400x300 source gives height 150.
                    height = (int)(((double)width * (double)sHeight) / (double)sWidth);
                    break;
                case EImageScalingPattern.H://以高为缩放参考
                    width = (int)(((double)height * (double)sWidth) / (double)sHeight);
                    break;
                case EImageScalingPattern.Cut://截取
                    // Cut keeps the target size and trims the source to the target ratio around
                    // its centre. For a 400x400 source into 200x100, sHeight becomes
                    // 400*100/200=200 and sTop becomes (400-200)/2=100, so the middle 400x200 band
                    // is drawn.
                    if (targetSacling > sourceScaling) {
                        sTop = sHeight;
                        sHeight = (int)(((double)sWidth * (double)height) / (double)width);
                        sTop = (int)((sTop - sHeight) / 2);
                    } else {
                        sLeft = sWidth;
                        sWidth = (int)(((double)sHeight * (double)width) / (double)height);
                        sLeft = (int)((sLeft - sWidth) / 2);
                    }
                    break;
                case EImageScalingPattern.Filling://拉帧(使用背景颜色)
                    // Filling widens the source rectangle beyond the image instead of trimming it.
                    // For a 400x400 source into 200x100, sWidth becomes 400*200/100=800 and sLeft
                    // becomes (400-800)/2=-200. The picture is then drawn centred at 100x100, and
                    // the bands either side keep the background colour.
                    if (targetSacling > sourceScaling) {                       
                        sLeft = sWidth;
                        sWidth = (int)(((double)sHeight * (double)width) / (double)height);
                        sLeft = (int)((sLeft - sWidth) / 2);
                    } else {
                        sTop = sHeight;
                        sHeight = (int)(((double)sWidth * (double)height) / (double)width);
                        sTop = (int)((sTop - sHeight) / 2);
                    }
                    break;
            }
            Image newImage = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(newImage);
            g.InterpolationMode = InterpolationMode.High;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // Clearing first gives the background colour to any target area that the source does
            // not cover, such as the Filling bands.
            g.Clear(background);
            // Maps the chosen source rectangle, in pixels, onto the whole target canvas, so any
            // scaling happens in this one call.
            g.DrawImage(source, new Rectangle(0, 0, width, height),new Rectangle(sLeft, sTop , sWidth, sHeight),GraphicsUnit.Pixel);
            // The Graphics object is released here, while the new bitmap stays open and passes to
            // the caller.
            try
            {
                g.Flush();
                g.Dispose();
            }
            finally { g = null; }
            return newImage;
        }
        #endregion
        #region 替换
        /// <summary>
        /// 替换
        /// </summary>
        public void ReplaceScalingImage(ref Image source, Size size, EImageScalingPattern pattern, Color background)
        {
            // The copy is made before the source is disposed because CopyScalingImage reads from
            // it. Any other reference to the old image becomes unusable afterwards.
            Image temp = CopyScalingImage(source, size, pattern, background);
            try { source.Dispose(); }
            finally { source = null; }
            source = temp;
        }
        #endregion
        #region 拷贝(无背景颜色,默认透明)
        /// <summary>
        /// A Bitmap created from a width and height has an alpha channel, so the uncovered areas
        /// here stay transparent.
        /// </summary>
        public Image CopyScalingImage(Image source, Size size, EImageScalingPattern pattern) 
        {
            return this.CopyScalingImage(source, size, pattern, Color.Transparent);
        }
        #endregion
        #region 替换(无背景颜色,默认透明)
        public void ReplaceScalingImage(ref Image source, Size size, EImageScalingPattern pattern) 
        {
            Image temp = CopyScalingImage(source, size, pattern);
            try { source.Dispose(); }
            finally { source = null; }
            source = temp;
        }

        #endregion
        #endregion
        #region 已经压制方式为jpg保存为image

        /// <summary>
        /// 拷贝
        /// </summary>
        public Image CopyCompressionImageToImage(Image image, ImageFormat imgFormat,long quality) {
            // The bytes are null when no encoder matches the format or when saving throws. In that
            // case the result is an unchanged clone, so the caller still receives an image of its
            // own.
            byte[] srcBitmap = this.CompressionImageToByte(image, imgFormat, quality);
            if (srcBitmap == null)
            {
                return image.Clone() as Image;
            }
            else 
            {
                try
                {
                    // The stream is left open, as GDI+ expects the stream to stay open for the
                    // life of the Image. The fallbacks below retry with fewer checks, and the last
                    // one returns a clone of the input, so the caller always gets a new image.
                    return Image.FromStream(new MemoryStream(srcBitmap), true, true);
                }
                catch {
                    try
                    {
                        return Image.FromStream(new MemoryStream(srcBitmap), true);
                    }
                    catch
                    {
                        try
                        {
                            return Image.FromStream(new MemoryStream(srcBitmap));
                        }
                        catch {
                            return image.Clone() as Image; 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 替换
        /// </summary>
        public void ReplaceCompressionImageToImage(ref Image image, ImageFormat imgFormat, long quality)
        {
            // The old image is disposed only after the re-encoded copy or the clone exists,
            // because both are built from it.
            Image temp = this.CopyCompressionImageToImage(image, imgFormat,quality);
            try { image.Dispose(); }
            finally { image = null; }
            image = temp;
        }

        /// <summary>
        /// Encodes the image in the given format with the Quality encoder parameter and returns the
        /// encoded bytes, or null on failure. The input is first copied into a fresh Bitmap, so the
        /// save runs on that copy rather than on the caller's image.
        /// </summary>
        public byte[] CompressionImageToByte(Image image, ImageFormat imgFormat, long quality)
        {
            using (Bitmap newImage = new Bitmap(image))
            {
                ImageCodecInfo imgCodecInfo = GetEncoder(imgFormat.Guid);
                if (imgCodecInfo != null)
                {
                    //使用质量类型
                    System.Drawing.Imaging.Encoder imgEncoder = System.Drawing.Imaging.Encoder.Quality;

                    //设置编码参数
                    EncoderParameters encoderParameters = new EncoderParameters(1);
                    // The quality value is passed as a long, which is the value type this encoder
                    // parameter takes.
                    EncoderParameter encoderParameter = new EncoderParameter(imgEncoder, quality);
                    encoderParameters.Param[0] = encoderParameter;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        //type指定所要创建的编码的详细信息和质量
                        try
                        {
                            newImage.Save(ms, imgCodecInfo, encoderParameters);
                            encoderParameters.Dispose();
                            encoderParameter.Dispose();
                            return ms.GetBuffer();
                        }
                        catch { return null; }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Searches the installed encoders for one whose FormatID equals the format GUID. A format
        /// without an installed encoder gives null, and the caller then falls back.
        /// </summary>
        private ImageCodecInfo GetEncoder(Guid format)
        {
            ImageCodecInfo[] icis = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < icis.Length; i++)
            {
                if (icis[i].FormatID == format)
                    return icis[i];
            }
            return null;
        }
        #endregion
        #region 图片加水印
        #region 加入文字水印
        /// <summary>
        /// 拷贝
        /// </summary>
        public Image CopyInterveneWordWatermark(Image source, string word, Point point,Font font,Brush brush)
        {
            // Copying the source into a new Bitmap lets the text be drawn without changing the
            // source.
            Image newImage = new Bitmap(source);
            Graphics g = Graphics.FromImage(newImage);
            g.InterpolationMode = InterpolationMode.High;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The point is the top-left corner of the text, in pixels of the source image.
            g.DrawString(word, font, brush, point.X, point.Y);
            try
            {
                g.Flush();
                g.Dispose();
            }
            finally { g = null; }
            
            return newImage;
        }
        /// <summary>
        /// 替换
        /// </summary>
        public void ReplaceInterveneWordWatermark(ref Image source, string word, Point point, Font font, Brush brush)
        {
            Image temp = CopyInterveneWordWatermark(source, word, point, font, brush);
            // Only the source is disposed; the font and brush stay with the caller.
            try { source.Dispose(); }
            finally { source = null; }
            source = temp;
        }
        #endregion
        #region 加入图片水印
        /// <summary>
        /// 拷贝
        /// </summary>
        public Image CopyIntervenePicWatermark(Image source, Image in_image, Point point)
        {
            Image newImage = new Bitmap(source);
            Graphics g = Graphics.FromImage(newImage);
            g.InterpolationMode = InterpolationMode.High;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The watermark is drawn at its own pixel size with no scaling. Any part that lies
            // beyond the edges of the source is clipped.
            int width = in_image.Width;
            int height = in_image.Height;
            // The source rectangle covers the whole watermark image and the destination has the
            // same size, so pixels map one to one from the given point.
            g.DrawImage(in_image, new Rectangle(point.X, point.Y, width, height), new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);
            try
            {
                g.Flush();
                g.Dispose();
            }
            finally { g = null; }
            return newImage;
        }
        /// <summary>
        /// 替换
        /// </summary>
        public void ReplaceIntervenePicWatermark(ref Image source, ref Image in_image, Point point)
        {
            Image temp = CopyIntervenePicWatermark(source, in_image, point);
            try { source.Dispose(); }
            finally { source = null; }
            // The watermark image is also disposed and the caller's variable is set to null, so it
            // cannot be reused after this call.
            try { in_image.Dispose(); }
            finally { in_image = null; }
            source = temp;
        }
        #endregion
        #endregion
    }
}
