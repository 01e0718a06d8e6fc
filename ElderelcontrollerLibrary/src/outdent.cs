/*
 * Toolbar command registered as e03outdent that reduces the indent of the selection by sending
 * Outdent to the editor document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 減少縮排
    /// </summary>
    [ControllerAttribute("e03outdent", Description = "", Author = "", CreateDate = "")]
    public class outdent : BaseController
    {
        public outdent()
        {
            this.Description = Resource.wdUnindent;
            this.BgImg = Resource.outdent;
        }
        protected override void ClickInsert()
        {
            Document.ExecCommand("Outdent", false, null);
        }
        /// <summary>
        /// Returns the 操作_非文本 and 无样式 flags OR-ed together.
        /// </summary>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.操作_非文本 | CirculatesTarget.ETarget.无样式;
        }
    }
}
