/*
 * Toolbar controller that makes the current paragraphs a bulleted list through the
 * InsertUnorderedList command and reports only the Show target.
 */
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Core.Command;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 无序列表
    /// </summary>
    [ControllerAttribute("e02unorderedList", Description = "", Author = "", CreateDate = "")]
    public class unorderedList : BaseController
    {
        public unorderedList()
        {
            base.Description = Resource.wdParagrah;
            base.BgImg = Resource.uol;
        }

        protected override void ClickInsert()
        {
            // Unlike justifyFull, the show-UI argument is true here; no value is passed.
            base.Document.ExecCommand("InsertUnorderedList", true, null);
        }

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            //只显示
            return CirculatesTarget.ETarget.Show;
        }
    }
}
