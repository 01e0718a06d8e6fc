/*
 * Toolbar controller that indents the current editor selection by running the document's Indent
 * command.
 */
using Elderel.Controller;
using Elderel.ResourceLib;

using HtmlDocument = System.Windows.Forms.HtmlDocument;
using HtmlElement = System.Windows.Forms.HtmlElement;

using mshtml;


namespace Elderel.controllerLibrary
{
    [ControllerAttribute("e04indent")]
    public class indent:BaseController
    {
        public indent()
        {
            Description =Resource.wdIndentName ;
            BgImg = Resource.indent;
        }

        #region 重写方法
        /// <summary>
        /// 缩进文档内容的处理
        /// </summary>
        protected override void ClickInsert()
        {
            // Runs with no user interface and no value argument; the command applies to the
            // current selection.
            Document.ExecCommand("Indent", false, null);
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
