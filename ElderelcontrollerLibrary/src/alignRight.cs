/*
 * Toolbar command registered as e03alignRight that right-aligns the current selection by sending
 * JustifyRight to the editor document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 靠右對齊
    /// </summary>
    [ControllerAttribute("e03alignRight", Description = "", Author = "", CreateDate = "")]
    public class alignRight : BaseController
    {
        public alignRight()
        {
            this.Description = Resource.wdRight;
            this.BgImg = Resource.alignRight;
        }
        protected override void ClickInsert()
        {
            Document.ExecCommand("JustifyRight", false, null);
        }
        /// <summary>
        /// Returns the same three OR-ed flags as alignLeft and alignCenter.
        /// </summary>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.操作_非文本 | CirculatesTarget.ETarget.无样式 | CirculatesTarget.ETarget.图片;
        }
    }
}
