/*
 * Toolbar controller that toggles underline on the editor selection through the document's
 * Underline command. Its checked state mirrors that command's state, and it is always enabled.
 */
using Elderel.Controller;
using Elderel.ResourceLib;

using HtmlDocument = System.Windows.Forms.HtmlDocument;
using HtmlElement = System.Windows.Forms.HtmlElement;

using mshtml;

namespace Elderel.controllerLibrary
{
    [ControllerAttribute("a3Underline")]
    public class Underline:BaseController
    {
        public Underline()
        { 
            Description = Resource.wdSetUnderline; 
            BgImg = Resource.underscore;
        }
        #region 重写方法
        /// <summary>
        /// 添加下划线样式的处理
        /// </summary>
        protected override void ClickInsert()
        {
            Document.ExecCommand("Underline", false, null);
        }

        protected override bool GetObjectChecked()
        {
            try
            {
                // If the command state query throws, the button shows as unchecked instead of
                // failing.
                return DocUtil.QueryCommandState(DomDocument, "Underline");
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
#endregion

        #region 切换器接口
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.ICONTimerDisplay;
        }
        #endregion
    }
}
