/*
 * Checks the input tests and conversions in Tools, its Encrypt and Decrypt round trip, and the
 * scaling and cutting of a drawn bitmap by ImageControl.
 */
using System.Drawing;
using Elderel.Core.Command;
using ToolControl;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    public class ToolsTests
    {
        [Fact]
        public void ChecksTellGoodInputFromBad()
        {
            Tools tools = Tools.Instance();
            Assert.True(tools.CheckNumber("1920"));
            // A decimal is not accepted as a number.
            Assert.False(tools.CheckNumber("19.5"));
            Assert.True(tools.CheckString("a/b"));
            Assert.True(tools.CheckString("it's"));
            // A slash and an apostrophe pass, but this mix of CJK characters and a space is
            // rejected.
            Assert.False(tools.CheckString("场景 1"));
            Assert.Equal(120, tools.RemovePX("120px"));
            Assert.Equal(403, tools.RemovePX("autopx"));
            Assert.Equal(new Size(1920, 1080), tools.ConvertResolution("1920*1080"));
            // Only '*' separates width from height; with 'x' the result is Size.Empty.
            Assert.Equal(Size.Empty, tools.ConvertResolution("1920x1080"));
            // A limit of 4 keeps three characters of this mixed string.
            Assert.Equal("ab场", tools.SCharSubstring("ab场景", 4));
        }

        [Fact]
        public void EncryptedTextDecryptsBackAndBadTextGivesEmpty()
        {
            string secret = Tools.Instance().Encrypt("zh-CN 中文");
            // The encrypted text is made of uppercase hex digits only.
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("zh-CN 中文", Tools.Instance().Decrypt(secret));
            // Input that is not hex gives an empty string instead of an exception.
            Assert.Equal("", Tools.Instance().Decrypt("not hex"));
        }

        [Fact]
        public void ImageIsScaledByWidthAndCutToTheCentre()
        {
            using (Bitmap source = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(source))
                {
                    g.Clear(Color.Red);
                    // A blue band fills rows 50 to 249 of the 400 by 300 red image.
                    g.FillRectangle(Brushes.Blue, 0, 50, 400, 200);
                }
                // Scaling to width 200 halves the image, so the height is 150 and the 999 is not
                // used.
                Image byWidth = ImageControl.Instance().CopyScalingImage(source, new Size(200, 999), EImageScalingPattern.W);
                Assert.Equal(new Size(200, 150), byWidth.Size);

                Bitmap cut = (Bitmap)ImageControl.Instance().CopyScalingImage(source, new Size(200, 100), EImageScalingPattern.Cut);
                Assert.Equal(new Size(200, 100), cut.Size);
                // Blue at rows 10 and 90 shows the cut was taken from the middle, where the band
                // is, and not from the red top or bottom.
                Assert.Equal(Color.Blue.ToArgb(), cut.GetPixel(100, 10).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), cut.GetPixel(100, 90).ToArgb());
            }
        }
    }
}
