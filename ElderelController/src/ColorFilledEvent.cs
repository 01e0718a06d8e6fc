/*
 * Carries the color of the ColorPicker cell that was clicked; the value is set only in the
 * constructor and is read-only after that.
 */
using System;
using System.Drawing;

namespace Elderel.Controller
{
    /// <summary>
    /// 颜色选择器选中颜色的事件参数
    /// </summary>
    public class ColorFilledEvent : EventArgs
    {
        private Color _Color;

        public ColorFilledEvent(Color color)
        {
            _Color = color;
        }

        /// <summary>
        /// 选中的颜色
        /// </summary>
        public Color Color
        {
            get { return _Color; }
        }
    }
}
