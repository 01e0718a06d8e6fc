/*
 * Builds a palette of sixteen fixed colors as clickable labels. A click hides the picker and
 * raises ColorFilled with the background color of the clicked label. Nothing in this class makes
 * the picker visible again, so the owner sets Visible before showing it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elderel.Controller
{
    /// <summary>
    /// 颜色选择器：一组色块，点击色块后隐藏并发出 ColorFilled
    /// </summary>
    public class ColorPicker : UserControl
    {
        private static readonly Color[] COLORS = new Color[]
        {
            Color.Black, Color.Gray, Color.Maroon, Color.Red, Color.Olive, Color.Yellow, Color.Green, Color.Lime,
            Color.Teal, Color.Aqua, Color.Navy, Color.Blue, Color.Purple, Color.Fuchsia, Color.Silver, Color.White
        };
        private const int CELL = 16;

        /// <summary>
        /// 选中颜色
        /// </summary>
        public event EventHandler<ColorFilledEvent> ColorFilled;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="window">所在窗口</param>
        public ColorPicker(TopForm window)
        {
            this.BorderStyle = BorderStyle.FixedSingle;
            // Eight 16-pixel cells per row and two rows give 130 by 34 pixels; the extra 2 leaves
            // room for the single-line border.
            this.Size = new Size(CELL * 8 + 2, CELL * 2 + 2);
            for (int i = 0; i < COLORS.Length; i++)
            {
                Label cell = new Label();
                cell.BackColor = COLORS[i];
                // Index i goes to row i / 8 and column i % 8. For example, i = 10 lands at column
                // 2, row 1, which is pixel position (32, 16).
                cell.Bounds = new Rectangle((i % 8) * CELL, (i / 8) * CELL, CELL, CELL);
                cell.Click += new EventHandler(cell_Click);
                this.Controls.Add(cell);
            }
        }

        private void cell_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            // The handler is copied to a local before the null check, so a listener removed
            // between the check and the call cannot cause a call on null.
            EventHandler<ColorFilledEvent> handler = ColorFilled;
            if (handler != null)
            {
                handler(this, new ColorFilledEvent(((Control)sender).BackColor));
            }
        }
    }
}
