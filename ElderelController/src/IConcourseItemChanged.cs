namespace Elderel.Controller
{
    /// <summary>
    /// 集合项属性发生改变事件监听器
    /// </summary>
    public interface IConcourseItemChanged
    {
        /// <summary>
        /// 集合项属性已改变
        /// </summary>
        /// <param name="item">集合项</param>
        /// <param name="arg">改变参数，如 ControllerItemViewChanged、ControllerItemZIndexChanged</param>
        void ItemChanged(IControllerConcourseItem item, object arg);
    }
}
