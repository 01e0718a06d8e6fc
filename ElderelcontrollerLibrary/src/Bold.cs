/*
 * Applies the bold command to the current selection of the hosted HTML document, and shows the
 * button as checked when the document's command state reports the selection as bold; the button
 * stays enabled regardless of state.
 */
using System.Windows.Forms;

using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;

namespace Elderel.controllerLibrary
{
    [ControllerAttribute("a2Bold", Description = "", Author = "", CreateDate = "")]
    public class Bold : BaseController
    {

        public Bold()
        {
            this.Description = Resource.wdFontSetBold;
            this.BgImg = Resource.bold;
        }

        protected override void ClickInsert()

        {
            base.Document.ExecCommand("Bold", false, null);
        }

        protected override bool GetObjectChecked()
        {
            try
            {
                // Any exception from the state query is swallowed and shown as unchecked rather
                // than being propagated.
                return DocUtil.QueryCommandState(DomDocument, "Bold");
            }
            catch
            {
                return false;
            }
        }

        protected override bool GetObjectEnabled()
        {
            return true;
        }

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.FIELD_SINGLE | CirculatesTarget.ETarget.FIELD_MULTIPLE;
        }
    }
}
