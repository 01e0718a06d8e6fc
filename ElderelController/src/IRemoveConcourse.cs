namespace Elderel.Controller
{
    /// <summary>
    /// 集合项删除事件监听器
    /// </summary>
    public interface IRemoveConcourse
    {
        /// <summary>
        /// 集合项已删除
        /// </summary>
        void RemoveConcourseItem(IControllerConcourseItem item);
    }
}
