namespace Elderel.Controller
{
    /// <summary>
    /// 集合项遍历器
    /// </summary>
    public interface IConcourseItemErgodic
    {
        /// <summary>
        /// 遍历一个集合项
        /// </summary>
        void Ergodic(IControllerConcourseItem item);
    }
}
