namespace Elderel.Controller
{
    /// <summary>
    /// 集合项选择器：初始化集合时从宿主中选出已有的集合项
    /// </summary>
    public interface ISelectConcourseItem
    {
        /// <summary>
        /// 选出集合项
        /// </summary>
        /// <param name="host">界面元素宿主对象</param>
        /// <returns>集合项数组，没有时为null</returns>
        IControllerConcourseItem[] SelectItem(object host);
    }
}
