/*
 * Toolbar command registered as e02dashkey that toggles superscript on the current text by sending
 * SuperScript to the editor document.
 */
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Helper;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// am130 上标，使文本出现在标准文本行上方的小字符。
    /// </summary>
    [ControllerAttribute("e02dashkey", Description = "", Author = "", CreateDate = "")]
    public class dashkey : BaseController
    {
        public dashkey()
        {
            this.Description = Resource.wdSuperscript;
            this.BgImg = Resource.superScript;
        }
        protected override void ClickInsert()
        {
            Document.ExecCommand("SuperScript", false, null);
        }
        /// <summary>
        /// Returns only the 文字操作 flag, so this command is set up for text operations alone.
        /// </summary>
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.文字操作 ;
        }
    }
}
