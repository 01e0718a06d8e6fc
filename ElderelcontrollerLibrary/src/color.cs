/*
 * Font-color button: opens a color dialog preset to the selection's current text color and, if the
 * user confirms, applies the choice through the ForeColor command. It declares the whole document
 * as its editing target.
 */
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 字体颜色
    /// 功能：选择颜色，给选中的文本设置颜色。
    /// </summary>
    [ControllerAttribute("b1Color", Description = "", Author = "", CreateDate = "")]
    public class Color : BaseController
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Color()
        {
            this.Description = Resource.wdSetFontColor;

            this.BgImg = Resource.color;
        }
        /// <summary>
        /// 触发滤镜操作
        /// </summary>
        protected override void ClickInsert()
        {
            SelectForeColor();
        }

        public void SelectForeColor()
        {
            // Seeds the dialog so it opens on the color already in use.
            System.Drawing.Color color = DocUtil.GetForeColor(this.Document);
            // The chosen color comes back through ref; if the dialog returns false, the document
            // is left unchanged.
            if (DocUtil.ShowColorDialog(ref color))
                DocUtil.SetColor(this.Document, "ForeColor", color);
        }

        /// <summary>
        /// 获取在文档编辑通用框中支持的目标对象
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.Document;
        }
    }
}
