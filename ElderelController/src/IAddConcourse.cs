namespace Elderel.Controller
{
    /// <summary>
    /// 集合项增加事件监听器
    /// </summary>
    public interface IAddConcourse
    {
        /// <summary>
        /// 集合项已增加
        /// </summary>
        void AddConcourseItem(IControllerConcourseItem item);
    }
}
