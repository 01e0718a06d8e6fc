/*
 * Command control that runs the document's Undo command when clicked and is enabled only while the
 * editor reports Undo as available.
 */
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    using mshtml;
    /// <summary>
    /// 撤消命令
    /// </summary>
    [ControllerAttribute("a0Undo", Description = "", Author = "", CreateDate = "")]
    public class undo : BaseController
    {
        public undo()
        {
            Description = ResourceLib.Resource.wdUndo;
            BgImg = ResourceLib.Resource.undo;
        }

        protected override void ClickInsert()
        {
            this.Document.ExecCommand("Undo", false, null);
        }

        protected override bool GetObjectEnabled()
        {
            // The enabled state follows the editor's own Undo availability.
            return DocUtil.QueryCommandEnabled(this.DomDocument, "Undo");
        }
    }
}
