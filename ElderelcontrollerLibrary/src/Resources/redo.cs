/*
 * Toolbar button that re-applies the last undone edit by sending the "Redo" command to the
 * document. It enables itself only when the DOM document reports that command as available.
 */
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Resources
{
    /// <summary>
    /// 反操作
    /// 功能：根据滤镜的操作重现操作。
    /// </summary>
    [ControllerAttribute("a1redo", Description = "", Author = "", CreateDate = "")]
    public class redo : BaseController
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public redo()
        {
            this.Description = Resource.wdRedo;

            this.BgImg = Resource.redo;
        }

        /// <summary>
        /// 触发滤镜操作
        /// </summary>
        protected override void ClickInsert()
        {
            // No UI and no argument are passed, so the document's own redo history decides what is
            // re-applied.
            Document.ExecCommand("Redo", false, null);
        }

        /// <summary>
        /// 获取重做按钮的使能属性
        /// </summary>
        protected override bool GetObjectEnabled()
        {
            // Uses DomDocument rather than Document, so the button state follows the editor's live
            // redo availability.
            return DocUtil.QueryCommandEnabled(DomDocument, "Redo");
        }
    }
}
