/*
 * Builds fonts that fall back through other families when the wanted one cannot be created.
 * GetAutoFontFamilyFont tries a fixed order: four family names from the resource library, then
 * Arial, then Times New Roman, then the first installed family. It uses InitFamily, which yields
 * null instead of throwing, and makes a Font through InitFont from the first named family found.
 * When none of the six named families exists, it instead takes the family behind GetStockObject(0)
 * or behind a caller's font handle. GetFont tries one named family first and falls back to that
 * chain, and failures show up as null rather than exceptions.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Elderel.ResourceLib;

namespace Elderel.Controls.Editor
{
    public static class FontTools
    {
        [DllImport("gdi32.dll")]
        private static extern IntPtr GetStockObject(int fnObject);

        /// <summary>
        /// 自动判断字体是否存在
        /// </summary>
        /// <param name="size">字体的尺寸</param>
        /// <param name="style">字体的样式</param>
        /// <param name="system">true 使用系统默认字体 false 可以为NULL</param>
        /// <returns></returns>
        public static Font GetAutoFontFamilyFont(float size, FontStyle style, bool system)
        {
            Font font = null;
            do
            {
                FontFamily family = null;
                int cur = 0;
                // Each pass tries the name for index cur. When a family is found, cur has already
                // been incremented past it, so finding index k leaves cur at k+1. Index 6 and
                // beyond keep retrying the first installed family.
                for (; family == null; cur++)
                {
                    string name;
                    switch (cur)
                    {
                        case 0:
                            name = Resource.wdSongTi;
                            break;
                        case 1:
                            name = Resource.wdAccorBlack;
                            break;
                        case 2:
                            name = Resource.wdNewSongTi;
                            break;
                        case 3:
                            name = Resource.wdYouyuan;//华文细黑改成由佑
                            break;
                        case 4:
                            name = @"Arial";
                            break;
                        case 5:
                            name = @"Times New Roman";
                            break;
                        default:
                            name = FontFamily.Families[0].Name;
                            break;
                    }
                    InitFamily(out family, name);
                }
                // cur is below 7 only if one of the six named families was found; for example,
                // Arial at index 4 leaves cur at 5 and is used. A family found through the default
                // case leads to the handle branch instead. Both branches break, so the do body
                // runs once.
                if (cur < 7)
                {
                    InitFont(out font, family, size, style);
                    break;
                }
                else
                {
                    if (system)
                    {
                        try
                        {
                            IntPtr hFont = GetStockObject(0);
                            // Only the family of the handle's font is kept, with the size applied
                            // but not the style. Any failure, or system being false, returns null.
                            font = new Font(Font.FromHfont(hFont).FontFamily, size);
                        }
                        catch
                        {
                            font = null;
                        }
                    }
                    else
                    {
                        font = null;
                    }
                    break;
                }
            }
            while (font == null);
            return font;
        }

        /// <summary>
        /// 自动判断字体是否存在
        /// </summary>
        /// <param name="size">字体的尺寸</param>
        /// <param name="style">字体的样式</param>
        /// <param name="hFont">备用字体句柄</param>
        /// <returns></returns>
        public static Font GetAutoFontFamilyFont(float size, FontStyle style, IntPtr hFont)
        {
            Font font = null;
            do
            {
                FontFamily family = null;
                int cur = 0;
                for (; family == null; cur++)
                {
                    string name;
                    switch (cur)
                    {
                        case 0:
                            name = Resource.wdSongTi;
                            break;
                        case 1:
                            name = Resource.wdAccorBlack;
                            break;
                        case 2:
                            name = Resource.wdNewSongTi;
                            break;
                        case 3:
                            name = Resource.wdYouyuan;//华文细黑改成由佑
                            break;
                        case 4:
                            name = @"Arial";
                            break;
                        case 5:
                            name = @"Times New Roman";
                            break;
                        default:
                            name = FontFamily.Families[0].Name;
                            break;
                    }
                    InitFamily(out family, name);
                }
                // Same selection as the overload above, except that the fallback family comes from
                // the caller's hFont.
                if (cur < 7)
                {
                    InitFont(out font, family, size, style);
                    break;
                }
                else
                {
                    try
                    {
                        font = new Font(Font.FromHfont(hFont).FontFamily, size);
                    }
                    catch
                    {
                        font = null;
                    }
                    break;
                }
            }
            while (font == null);
            return font;
        }

        /// <summary>
        /// A name that cannot be resolved goes to the full fallback chain. A family that exists but
        /// cannot build a Font, for example because it lacks the requested style, falls back to
        /// hFont's family without the style.
        /// </summary>
        public static Font GetFont(string name, float size, FontStyle style, IntPtr hFont)
        {
            Font font = null;
            FontFamily family = null;
            InitFamily(out family, name);
            if (family == null)
            {
                font = GetAutoFontFamilyFont(size, style, hFont);
            }
            else
            {
                InitFont(out font, family, size, style);
                if (font == null)
                {
                    try
                    {
                        font = new Font(Font.FromHfont(hFont).FontFamily, size);
                    }
                    catch
                    {
                        font = null;
                    }
                }
            }
            return font;
        }

        /// <summary>
        /// 初始化folily
        /// </summary>
        /// <param name="family"></param>
        /// <param name="name"></param>
        public static void InitFamily(out FontFamily family, string name)
        {
            family = null;
            try
            {
                // The name is trimmed, so " Arial " resolves; a null name or an uninstalled family
                // ends in the catch and gives null.
                family = new FontFamily(name.Trim());
            }
            catch
            {
                family = null;
            }
        }

        /// <summary>
        /// 初始化font
        /// </summary>
        /// <param name="font"></param>
        /// <param name="family"></param>
        /// <param name="size"></param>
        /// <param name="style"></param>
        public static void InitFont(out Font font, FontFamily family, float size, FontStyle style)
        {
            font = null;
            try
            {
                // An invalid combination, such as a style the family does not support, throws
                // inside the constructor and gives null.
                font = new Font(family, size, style);
            }
            catch
            {
                font = null;
            }
        }
    }
}
