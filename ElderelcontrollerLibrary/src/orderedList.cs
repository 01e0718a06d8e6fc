/*
 * Turns the current selection into a numbered list by running the document's InsertOrderedList
 * command. The description and icon come from resources, and the controller reports the fixed
 * PhotoShop target.
 */
using Elderel.ResourceLib;
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 编号
    /// </summary>
    [ControllerAttribute("e01orderedList",
        Description = "", Author = "", CreateDate = "")]
    public class orderedList : BaseController
    {
        #region 初始化
        /// <summary>
        /// 初始化编号控件
        /// </summary>
        public orderedList()
            : base()
        {
            this.Description = Resource.wdSequenceNum;
            this.BgImg = Resource.ol;
        }
        #endregion

        #region 插入编号
        /// <summary>
        /// 创建编号
        /// </summary>
        protected override void ClickInsert()
        {
            Document.ExecCommand("InsertOrderedList", false, null);
        }
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.PhotoShop;
        }
        #endregion
    }
}
