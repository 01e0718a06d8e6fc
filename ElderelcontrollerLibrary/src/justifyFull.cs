/*
 * Toolbar controller that fully justifies the current selection through the document's JustifyFull
 * command and reports only the Show target.
 */
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 两端对齐
    /// </summary>
    [ControllerAttribute("d4justifyFull", Description = "", Author = "", CreateDate = "")]
    public class justifyFull : BaseController
    {
        public justifyFull()
        {
            base.Description = Resource.wdFullLine;
            base.BgImg = Resource.fj;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        protected override void ClickInsert()
        {
            // Passes false for the show-UI flag and null for the value, because the command needs
            // no argument.
            Document.ExecCommand("JustifyFull", false, null);
        }

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            //只显示
            return CirculatesTarget.ETarget.Show;
        }

    }
}
