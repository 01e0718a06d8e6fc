/*
 * Toolbar command registered as e02alignLeft that left-aligns the current selection by sending
 * JustifyLeft to the editor document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 左對齊
    /// </summary>
    [ControllerAttribute("e02alignLeft", Description = "", Author = "", CreateDate = "")]
    public class alignLeft : BaseController
    {
        public alignLeft()
        {
            this.Description = Resource.wdLeft;
            this.BgImg = Resource.alignLeft;
        }
        protected override void ClickInsert()
        {            
            Document.ExecCommand("JustifyLeft", false, null);            
        }
        /// <summary>
        /// Returns the same flag set as alignCenter: 操作_非文本, 无样式 and 图片, OR-ed together.
        /// </summary>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.操作_非文本 | CirculatesTarget.ETarget.无样式 | CirculatesTarget.ETarget.图片;
        }
    }
}
