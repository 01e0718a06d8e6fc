/*
 * Toolbar controller that right-aligns the current editor selection by running the document's
 * JustifyRight command.
 */
using Elderel.Controller;
using Elderel.ResourceLib;


namespace Elderel.controllerLibrary
{
    [ControllerAttribute("d3justifyRight")]
    public class justifyRight:BaseController
    {
        public justifyRight()
        { 
            Description = Resource.wdSetJustRight; 
            BgImg = Resource.rj;
        }

        #region 重写方法
        /// <summary>
        /// 添加右对齐格式的文档内容的处理
        /// </summary>
        protected override void ClickInsert()
        {
            // Runs with no user interface and no value argument, so no dialog appears.
            Document.ExecCommand("JustifyRight", false, null);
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
