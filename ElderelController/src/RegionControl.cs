/*
 * Draws a tooltip-style bubble: a read-only multiline text box inside a rounded rectangle with a
 * triangular tip, with the control's Region cut to that shape. Changes to the text, tip size,
 * content width or direction all go through OnSizeChanged. That method first resizes the control
 * to fit the text (SetClientSize), then rebuilds the Region and repositions the text box
 * (CreateRegion). CreatePath supplies the same outline both for the Region and for the border
 * painted in OnPaint. The nested FontTools builds the text box font, trying a named family first
 * and then falling back to a fixed family list or to a font taken from a handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elderel.ResourceLib;

namespace Elderel.Controller
{
    public class RegionControl : UserControl
    {
        private System.Windows.Forms.TextBox txtMessage;
        /// <summary>
        /// Outline color used only by OnPaint; it plays no part in the Region.
        /// </summary>
        private Color _borderColor = Color.FromArgb(23, 169, 254);
        /// <summary>
        /// -1 puts the tip above the body and 1 puts it below; CreatePath returns null for any
        /// other value.
        /// </summary>
        private int _Direction = -1;
        /// <summary>
        /// Vertical extent of the tip in pixels; it is added to the control height and, when the
        /// tip is on top, to the text box's Y offset.
        /// </summary>
        private int _TipHeight = 20;
        /// <summary>
        /// Half the width of the tip's base: the base runs from centre minus this to centre plus
        /// this, so 5 gives a 10-pixel base.
        /// </summary>
        private int _TipWidth = 5;
        /// <summary>
        /// Corner radius and text margin in one value: arcs use a square twice this size (18 by 18
        /// for 9), and the control is 18 pixels wider than the text box.
        /// </summary>
        private int _AngleLenght = 9;
        /// <summary>
        /// 箭头方向
        /// </summary>
        public int Direction
        {
            get { return _Direction; }
            set
            {
                // Only -1 and 1 are kept; any other value is coerced to 1, which puts the tip
                // below the body.
                switch (value)
                {
                    case -1:
                    case 1:
                        _Direction = value;
                        break;
                    default:
                        _Direction = 1;
                        break;

                }
                // Re-runs sizing and the region rebuild so the new tip side takes effect at once.
                OnSizeChanged(null);

            }
        }
        /// <summary>
        /// 箭头高度
        /// </summary>
        public int TipHeight
        {
            get { return _TipHeight; }
            set
            {
                _TipHeight = value;
                // Changes the control's overall height through SetClientSize, as well as the shape
                // of the tip.
                OnSizeChanged(null);
            }
        }


        /// <summary>
        /// 箭头宽度
        /// </summary>
        public int TipWidth
        {
            get { return _TipWidth; }
            set
            {
                // Only the shape of the tip's base changes; the control size does not depend on
                // this value.
                _TipWidth = value;
                OnSizeChanged(null);
            }
        }
        /// <summary>
        /// 控件字体
        /// </summary>
        public Font SetContentFont
        {
            get { return txtMessage.Font; }
            set { txtMessage.Font = value; }
        }
        /// <summary>
        /// 控件字体颜色
        /// </summary>
        public Color SetContentColor
        {
            get { return txtMessage.ForeColor; }
            set { txtMessage.ForeColor = value; }
        }
        /// <summary>
        /// 控件宽度
        /// </summary>
        public int SetContentWidth
        {
            get { return txtMessage.Size.Width; }
            // The control width is derived from this: the following OnSizeChanged sets it to this
            // width plus 2 * _AngleLenght, and the line count may change as the text rewraps.
            set { txtMessage.Width = value; OnSizeChanged(null); }
        }
        /// <summary>
        /// 控件边框颜色
        /// </summary>
        public Color SetBorderColor
        {
            get { return _borderColor; }
            // There is no Invalidate here, so the new color shows only at the next repaint.
            set { _borderColor = value; }
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public RegionControl() : this(-1) { }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="direction">箭头方向</param>
        public RegionControl(int direction)
        {
            // InitializeComponent sets the initial size and text, which already runs OnSizeChanged
            // with the default direction of -1.
            InitializeComponent();
            // Assigned directly rather than through Direction, so the value is not coerced;
            // CreateRegion then rebuilds the shape and text position for it.
            _Direction = direction;
            CreateRegion();
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="message">设置控件中的内容</param>
        /// <param name="direction">箭头方向</param>
        public RegionControl(string message, int direction)
            : this(direction)
        {
            // Setting Text fires txtMessage_TextChanged, which resizes the control to the new line
            // count.
            txtMessage.Text = message;
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="message">设置控件中的内容</param>
        public RegionControl(string message)
            : this(message, -1) { }
        /// <summary>
        /// 动态调整控件大小
        /// </summary>
        private void SetClientSize()
        {
            // GetLineFromCharIndex gives the zero-based line of the last character, so adding one
            // gives the number of displayed lines, including wrapped ones.
            int lineCount = txtMessage.GetLineFromCharIndex(txtMessage.Text.Length - 1);
            string firstLine = txtMessage.Lines.Length > 0 ? txtMessage.Lines[0] : string.Empty;
            // Every line is assumed to be as tall as the first line, measured in the text box
            // font.
            Size lineHeight = TextRenderer.MeasureText(firstLine, txtMessage.Font);
            // Example: three lines at 16 pixels give 48; with TipHeight 20 and _AngleLenght 9, a
            // 300-wide text box makes the control (300 + 18) by (48 + 20 + 18) = 318 by 86.
            int textHeight = (lineCount + 1) * lineHeight.Height;
            // Setting Size raises OnSizeChanged, which calls this method again; this check ends
            // that nested call once the size already matches, so the recursion stops after one
            // level.
            if (this.Size.Width != txtMessage.Size.Width + 2 * _AngleLenght || this.Size.Height != textHeight + TipHeight + 2 * _AngleLenght)
            {
                txtMessage.Height = textHeight;
                this.Size = new Size(txtMessage.Size.Width + 2 * _AngleLenght, textHeight + TipHeight + 2 * _AngleLenght);
            }
        }
        /// <summary>
        /// 文本框中的值改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMessage_TextChanged(object sender, EventArgs e)
        {
            // Sends text changes through the same resize-and-reshape path as size changes.
            OnSizeChanged(null);
        }
        /// <summary>
        /// 当控件大小发生改变时事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Fits the control to the text first so that the Region built below uses the final
            // size.
            SetClientSize();
            base.OnSizeChanged(e);
            CreateRegion();
        }
        /// <summary>
        /// 绘制控件图形区域
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Anti-aliasing smooths the arcs and the slanted sides of the tip.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen borderPen = new Pen(_borderColor, 2))
            {
                // One pixel smaller than the client area so the path's right and bottom edges fall
                // on pixels inside it.
                Rectangle rect = new Rectangle(this.ClientRectangle.Location, Size.Subtract(this.ClientRectangle.Size, new Size(1, 1)));
                using (GraphicsPath path = CreatePath(rect))
                {
                    e.Graphics.DrawPath(borderPen, path);
                }
            }
        }
        /// <summary>
        /// 设置控件区域形状
        /// </summary>
        private void CreateRegion()
        {
            using (GraphicsPath path = CreatePath(this.ClientRectangle))
            {
                // The text box position depends on which side holds the tip: with the tip on top
                // (-1) it moves down by TipHeight to clear it.
                switch (_Direction)
                {
                    case 1:
                        txtMessage.Location = new Point(_AngleLenght, _AngleLenght);
                        break;
                    case -1:
                        txtMessage.Location = new Point(_AngleLenght, _AngleLenght + TipHeight);
                        break;
                }
                // Replaces the Region on every call; anything outside the path is neither drawn
                // nor receives mouse input.
                this.Region = new Region(path);
            }
        }
        /// <summary>
        /// 创建控件路径
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public GraphicsPath CreatePath(Rectangle rect)
        {
            // Returns a new path that the caller owns and must dispose, as both callers do with
            // using.
            GraphicsPath path = new GraphicsPath();
            Point point1, point2, point3, point4, pRightBottom, pCenter, pDirect1, pDirect2;
            Rectangle rArc = new Rectangle();
            // Each corner is a quarter of a circle inscribed in this square, so the corner radius
            // is _AngleLenght.
            rArc.Width = 2 * _AngleLenght;
            rArc.Height = 2 * _AngleLenght;
            switch (_Direction)
            {
                // Body on top and tip below: the path runs clockwise from the top-left corner,
                // with the bottom edge raised by TipHeight to leave room for the tip.
                case 1://向上
                    point1 = new Point(rect.Left, rect.Top);
                    point2 = new Point(rect.Right - 2 * _AngleLenght, rect.Top);
                    point3 = new Point(rect.Left, rect.Bottom - 2 * _AngleLenght - TipHeight);
                    point4 = new Point(rect.Right - 2 * _AngleLenght, rect.Bottom - 2 * _AngleLenght - TipHeight);
                    rArc.Location = point1;
                    path.AddArc(rArc, 180, 90);
                    rArc.Location = point2;
                    path.AddArc(rArc, 270, 90);
                    rArc.Location = point4;
                    path.AddArc(rArc, 0, 90);
                    // rect.Right / 2 is the horizontal middle because both callers pass rectangles
                    // at the origin. Example: a 318 by 86 rect with default sizes gives base
                    // points (164, 66) and (154, 66) and apex (159, 86).
                    pCenter = new Point(rect.Right / 2, rect.Bottom - TipHeight);
                    pRightBottom = new Point(pCenter.X, pCenter.Y + TipHeight);
                    pDirect1 = new Point(pCenter.X + TipWidth, pCenter.Y);
                    pDirect2 = new Point(pCenter.X - TipWidth, pCenter.Y);
                    // Listed right to left so the path continues clockwise into the bottom-left
                    // arc; each new segment is joined to the previous point by a straight line.
                    path.AddLines(new Point[]{
                    pDirect1,pRightBottom,pDirect2});
                    rArc.Location = point3;
                    path.AddArc(rArc, 90, 90);
                    break;
                // Tip on top: the body's top edge moves down by TipHeight, and the tip sits
                // between the top-left and top-right arcs, again running clockwise.
                case -1://向下
                    point1 = new Point(rect.Left, rect.Top + TipHeight);
                    point2 = new Point(rect.Right - 2 * _AngleLenght, rect.Top + TipHeight);
                    point3 = new Point(rect.Left, rect.Bottom - 2 * _AngleLenght);
                    point4 = new Point(rect.Right - 2 * _AngleLenght, rect.Bottom - 2 * _AngleLenght);
                    rArc.Location = point1;
                    path.AddArc(rArc, 180, 90);
                    pCenter = new Point(rect.Right / 2, rect.Top + TipHeight);
                    // The apex lands TipHeight above the body, on the top edge of rect.
                    pRightBottom = new Point(pCenter.X, pCenter.Y - TipHeight);
                    pDirect1 = new Point(pCenter.X - TipWidth, pCenter.Y);
                    pDirect2 = new Point(pCenter.X + TipWidth, pCenter.Y);
                    path.AddLines(new Point[]{
                        pDirect1,pRightBottom,pDirect2

                    });
                    rArc.Location = point2;
                    path.AddArc(rArc, 270, 90);
                    rArc.Location = point4;
                    path.AddArc(rArc, 0, 90);
                    rArc.Location = point3;
                    path.AddArc(rArc, 90, 90);
                    break;
                default:
                    return null;
            }
            // Closing the figure adds the straight left edge from the last arc back to the first.
            path.CloseFigure();
            return path;
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the designer container if there is one; the base call disposes child controls,
        /// including the text box.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The text box is disabled and read-only, with no border and the same background as the
        /// control. Its font comes from FontTools.GetFont with this control's Handle as the
        /// fallback handle, and reading Handle creates the window handle at this point.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.AcceptsReturn = true;
            this.txtMessage.BackColor = System.Drawing.SystemColors.Info;
            this.txtMessage.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txtMessage.Font = FontTools.GetFont(Resource.wdSongTi, 10F, FontStyle.Bold, this.Handle);
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Enabled = false;
            this.txtMessage.Location = new System.Drawing.Point(0, 0);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new System.Drawing.Size(300, 50);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.Text = Resource.tipsViewFormEffect;
            this.txtMessage.TextChanged += txtMessage_TextChanged;
            // 
            // RegionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Controls.Add(this.txtMessage);
            this.Name = "RegionControl";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 4, 4);
            this.Size = new System.Drawing.Size(300, 50);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// 创建字体
        /// </summary>
        public static class FontTools
        {
            /// <summary>
            /// 函数功能：获取库存 GDI 对象
            /// </summary>
            /// <param name="fnObject"></param>
            /// <returns></returns>
            [DllImport("gdi32.dll", EntryPoint = "GetStockObject")]
            private static extern IntPtr GetStockObject(int fnObject);
            /// <summary>
            /// 获取支持的字体
            /// </summary>
            /// <param name="size">字号</param>
            /// <param name="style">字样（常规版，粗体等）</param>
            /// <param name="system">是否为系统字体</param>
            /// <returns></returns>
            public static Font GetAutoFontFamilyFont(float size, FontStyle style, bool system)
            {
                // Tries a fixed list of seven family names in order and stops at the first one
                // that resolves. A match among the first six builds the font in the requested
                // style. A match only on the last entry, the first installed family, goes to the
                // fallback instead: with system true it uses a stock GDI font's family at the
                // requested size in regular style, and otherwise it returns null. The outer loop
                // always exits through a break on its first pass.
                Font font = null;
                string[] fontFamilyArr = null;
                do
                {
                    fontFamilyArr = new string[7] { "宋体", "微软雅黑", "新宋体", "幼圆", "Arial", "Times New Roman"
                    , System.Drawing.FontFamily.Families[0].Name };

                    FontFamily family = null;
                    int index = 0;
                    do
                    {
                        InitFamily(out family, fontFamilyArr[index]);
                        index++;
                    }
                    while (family == null);
                    // index is one past the matched entry, so index < 7 means one of the first six
                    // names matched.
                    if (index < 7)
                    {
                        InitFont(out font, family, size, style);
                        break;
                    }
                    if (system == true)
                    {
                        try
                        {
                            IntPtr hGDI = GetStockObject(0);
                            font = new Font(Font.FromHfont(hGDI).FontFamily, size);
                        }
                        catch
                        {
                            font = null;
                        }
                        break;
                    }
                    else
                    {
                        font = null;
                        break;
                    }
                }
                while (font == null);
                return font;
            }
            /// <summary>
            /// 获取支持的字体
            /// </summary>
            /// <param name="size">字号</param>
            /// <param name="style">字样（常规版，粗体等）</param>
            /// <param name="hFont">当前窗口的字体句柄</param>
            /// <returns></returns>
            public static Font GetAutoFontFamilyFont(float size, FontStyle style, IntPtr hFont)
            {
                // Same search as the overload above, except that the fallback uses the family of
                // the font behind hFont, at the requested size in regular style, with null on any
                // failure.
                Font font = null;
                string[] fontFamilyArr = null;
                do
                {
                    fontFamilyArr = new string[7] { "宋体", "微软雅黑", "新宋体", "幼圆", "Arial", "Times New Roman"
                    , System.Drawing.FontFamily.Families[0].Name };

                    FontFamily family = null;
                    int index = 0;
                    do
                    {
                        InitFamily(out family, fontFamilyArr[index]);
                        index++;
                    }
                    while (family == null);
                    if (index < 7)
                    {
                        InitFont(out font, family, size, style);
                        break;
                    }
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
                while (font == null);
                return font;
            }
            /// <summary>
            /// 按名称获取字体，名称去空格
            /// </summary>
            /// <param name="name"></param>
            /// <param name="size"></param>
            /// <param name="style"></param>
            /// <param name="hFont"></param>
            /// <returns></returns>
            public static Font GetFont(string name, float size, FontStyle style, IntPtr hFont)
            {
                // An unknown name goes to the automatic search. A known family whose font can't be
                // built in the requested style falls back to hFont's family in regular style. Null
                // is returned if every route fails.
                Font font = null;
                FontFamily family = null;
                InitFamily(out family, name);
                if (family == null)
                {
                    font = GetAutoFontFamilyFont(size, style, hFont);
                    return font;
                }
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
                return font;
            }
            /// <summary>
            /// 初始化字体
            /// </summary>
            /// <param name="family"></param>
            /// <param name="name"></param>
            public static void InitFamily(out FontFamily family, string name)
            {
                family = null;
                try
                {
                    // Trim runs inside the try, so a null name is caught as well; any exception,
                    // such as a family that isn't installed, leaves family null.
                    family = new FontFamily(name.Trim());
                }
                catch
                {
                    family = null;
                }
            }
            /// <summary>
            /// 初始化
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
                    // Fails and leaves font null when, for example, the family doesn't support the
                    // requested style.
                    font = new Font(family, size, style);
                }
                catch
                {
                    font = null;
                }
            }
        }
    }
}
