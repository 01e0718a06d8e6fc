/*
 * Lets the user pick a new document background color, opening the color dialog at the current
 * background color and applying the choice only when the dialog reports confirmation.
 */
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;
using System.Drawing;

namespace Elderel.controllerLibrary
{
    [ControllerAttribute("e06bgcolor", Description = "", Author = "", CreateDate = "")]
    public class bgcolor : BaseController
    {
        public bgcolor()
        {
            this.Description = Resource.wdSettingBackColor;
            this.BgImg = Resource.bgimage;
        }

        protected override void ClickInsert()
        {
            System.Drawing.Color cl = DocUtil.GetBackgroundColor(this.Document);
            // The dialog updates cl in place; when it returns false, the background is left
            // unchanged.
            if (DocUtil.ShowColorDialog(ref cl))
            {
                DocUtil.SetBackgroundColor(this.Document, cl);
            }
        }

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.FIELD_SINGLE | CirculatesTarget.ETarget.FIELD_MULTIPLE;
        }
    }
}
