/*
 * Toolbar command registered as e04alignJustify that justifies the selection to both margins by
 * sending JustifyFull to the editor document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 兩端對齊
    /// </summary>
    [ControllerAttribute("e04alignJustify", Description = "", Author = "", CreateDate = "")]
    public class alignJustify : BaseController
    {
        public alignJustify()
        {
            this.Description = Resource.wdJustify;
            this.BgImg = Resource.alignJustify;
        }
        protected override void ClickInsert()
        {
            Document.ExecCommand("JustifyFull", false, null);
        }
        /// <summary>
        /// Returns only the 无样式 flag, a smaller set than the other three alignment commands return.
        /// </summary>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.无样式 ;
        }
    }
}
