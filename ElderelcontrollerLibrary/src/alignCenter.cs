/*
 * Toolbar command registered as e01alignCenter that centers the current selection by sending
 * JustifyCenter to the editor document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 居中
    /// </summary>
    [ControllerAttribute("e01alignCenter", Description = "", Author = "", CreateDate = "")]
    public class alignCenter : BaseController
    {
        public alignCenter()
        {
            this.Description = Resource.wdCenter;
            this.BgImg = Resource.alignCenter;
        }
        protected override void ClickInsert()
        {
            Document.ExecCommand("JustifyCenter", false, null);
        }
        /// <summary>
        /// Returns three ETarget flags OR-ed together: 操作_非文本, 无样式 and 图片; alignLeft and alignRight
        /// return the same set.
        /// </summary>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.操作_非文本 | CirculatesTarget.ETarget.无样式 | CirculatesTarget.ETarget.图片;
        }
    }
}
