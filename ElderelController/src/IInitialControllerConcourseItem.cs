namespace Elderel.Controller
{
    /// <summary>
    /// 集合项初始化：控制器插入对象后写入内容
    /// </summary>
    public interface IInitialControllerConcourseItem
    {
        /// <summary>
        /// 设置内容
        /// </summary>
        void SetContent(string content);

        /// <summary>
        /// 设置浏览内容
        /// </summary>
        void SetViewContent(string viewContent);
    }
}
