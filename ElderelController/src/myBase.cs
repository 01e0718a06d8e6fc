/*
 * Finds the window that contains a control and wraps it in a TopForm.
 */
using System.Windows.Forms;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器公用方法
    /// </summary>
    public static class myBase
    {
        /// <summary>
        /// 获取控件所在的顶层窗口；控件为null时返回null
        /// </summary>
        public static TopForm GetTopForm(Control control)
        {
            if (control == null) return null;
            // If TopLevelControl is not a Form, the TopForm holds null and its PrintPreview does
            // nothing.
            return new TopForm(control.TopLevelControl as Form);
        }
    }
}
