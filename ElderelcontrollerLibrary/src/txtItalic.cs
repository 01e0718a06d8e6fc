/*
 * Button controller that applies italic formatting to the current selection through the document's
 * Italic editing command. The button shows as checked when the selection is already italic and is
 * always enabled.
 */
using Elderel.ResourceLib;
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 设置文本倾斜
    /// </summary>
    [ControllerAttribute("a2Italic", Description = "", Author = "", CreateDate = "")]
    public class txtItalic : BaseController
    {

        #region 构造函数
        public txtItalic()
        {
            this.Description =  Resource.wdSetItalic;
            BgImg = Resource.italic;

        }
        #endregion

        #region 点击插入按钮

        protected override void ClickInsert()
        {
            // Italic toggles the style on the current selection. No UI is shown and no value is
            // needed.
            Document.ExecCommand("Italic", false, null);
        }
        #endregion

        #region 是否引发状态

        /// <summary>
        /// 当前选区为倾斜时按钮为选中状态
        /// </summary>
        /// <returns>被选中状态</returns>
        protected override bool GetObjectChecked()
        {
            try
            {
                // The checked state follows the document's own state for the Italic command.
                return DocUtil.QueryCommandState(DomDocument, "Italic");
            }
            catch
            {
                // Any failure while querying the state reports the button as unchecked.
                return false;
            }
        }
        #endregion

        #region 获取一个值通过该值该对象是否可用
        /// <summary>
        /// 获取一个值通过该值该对象是否可用
        /// </summary>
        /// <returns>可用性</returns>
        protected override bool GetObjectEnabled()
        {
            // The button is enabled whatever the selection is.
            return true;
        }
        #endregion

        #region 获取目标
        /// <summary>
        /// 获取目标
        /// </summary>
        /// <returns>目标</returns>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return Elderel.Controller.CirculatesTarget.ETarget.View;
        }
        #endregion
    }
}
