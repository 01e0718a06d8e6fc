namespace Elderel.Controller
{
    /// <summary>
    /// 集合项谓词
    /// </summary>
    public interface IConcourseItemPredicate
    {
        /// <summary>
        /// 集合项是否符合条件
        /// </summary>
        bool PredicateItem(IControllerConcourseItem item);
    }
}
