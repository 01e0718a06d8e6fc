/*
 * A toolbar command for the editor view reads the document's current background color, opens a
 * color dialog starting from it, and writes the chosen color as BackColor only if the dialog is
 * confirmed.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 设置背景色
    /// </summary>
    [ControllerAttribute("b2backColor", Description = "", Author = "", CreateDate = "")]
    public class BackColor : BaseController
    {
        /// <summary>
        /// 获取此控制命令的响应目标
        /// </summary>
        /// <returns></returns>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return Elderel.Controller.CirculatesTarget.ETarget.EditorView;
        }

        /// <summary>
        /// 构造
        /// </summary>
        public BackColor()
            : base()
        {
            Description = Elderel.ResourceLib.Resource.wdSettingBackColor;
            BgImg = Elderel.ResourceLib.Resource.backcolor;
        }


        protected override void ClickInsert()
        {
            System.Drawing.Color color = DocUtil.GetBackColor(this.Document);

            // The color is passed by ref so the dialog opens on the current color and returns the
            // user's choice; if the dialog is cancelled, the document is not changed.
            if (DocUtil.ShowColorDialog(ref color))
                DocUtil.SetColor(this.Document, "BackColor", color);
        }
    }
}
