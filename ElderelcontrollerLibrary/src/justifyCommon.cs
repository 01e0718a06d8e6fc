/*
 * Two toolbar controllers that set the alignment of the current selection, one left and one
 * centered. Each passes its command name to Document.ExecCommand with no UI and no value.
 */
using Elderel.ResourceLib;
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 对齐方式.左对齐
    /// </summary>
    [ControllerAttribute("d1justifyLeft", Description = "", Author = "", CreateDate = "")]
    public class justifyLeft : BaseController
    {
        public justifyLeft()
        {
            this.Description = Resource.wdSetJustLeft;
            this.BgImg = Resource.lj;
        }
        protected override void ClickInsert()
        {
            this.Document.ExecCommand("JustifyLeft", false, null);
        }

        /// <summary>
        /// Reports Document as the target, the same as justifyCenter.
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.Document;
        }
    }
    /// <summary>
    /// 对齐方式.居中
    /// </summary>
    [ControllerAttribute("d2justifyCenter", Description = "", Author = "", CreateDate = "")]
    public class justifyCenter : BaseController
    {
        public justifyCenter()
        {
            this.Description = Resource.wdSetJustifyCenter;
            this.BgImg = Resource.cj;
        }
        protected override void ClickInsert()
        {
            // Same call as justifyLeft, with only the command name changed.
            this.Document.ExecCommand("JustifyCenter", false, null);
        }

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.Document;
        }
    }

}
