/*
 * Shows a control inside a borderless drop-down sized to that control, placed above or below
 * another control. The constructor wraps the content once in a ToolStripControlHost, and each Show
 * call re-reads the content's size and, when asked, its shape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elderel.Controls.Popup
{
    /// <summary>
    /// 弹出层：在下拉层中承载一个控件（如提示气泡），显示在指定控件的上方或下方
    /// </summary>
    public class PopupControlHost : ToolStripDropDown
    {
        private Control _Content;

        public PopupControlHost(Control content)
        {
            _Content = content;
            // AutoSize off keeps the drop-down from resizing itself, so the Size set in Show stays
            // in effect.
            AutoSize = false;
            Padding = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            Items.Add(host);
        }

        /// <summary>
        /// 为 true 时弹出层取所承载控件的外形（Region）
        /// </summary>
        public bool ChangeRegion { get; set; }

        /// <summary>
        /// direction 为 1 时显示在控件上方，其余显示在下方；center 为 true 时与控件水平居中
        /// </summary>
        public void Show(Control control, bool center, int direction)
        {
            // Re-read on each Show, so size changes of the content since construction are picked
            // up.
            Size = _Content.Size;
            if (ChangeRegion && _Content.Region != null)
            {
                // Cloned so the drop-down owns its own Region object, separate from the content's.
                Region = _Content.Region.Clone();
            }
            // Position is relative to the target control, e.g. control width 200 and popup width
            // 120 with center → x = 40.
            int x = center ? (control.Width - Width) / 2 : 0;
            // -Height puts the popup's bottom edge on the control's top edge, and control.Height
            // puts its top edge on the control's bottom edge.
            int y = direction == 1 ? -Height : control.Height;
            Show(control, new Point(x, y));
        }
    }
}
