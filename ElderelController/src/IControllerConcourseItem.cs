namespace Elderel.Controller
{
    /// <summary>
    /// 控件集合项：页面中由某个控制器创建的一个对象
    /// </summary>
    public interface IControllerConcourseItem
    {
        /// <summary>
        /// 编号
        /// </summary>
        string ID();

        /// <summary>
        /// 集合中查找和移除所用的键
        /// </summary>
        object Key();

        /// <summary>
        /// 层次索引
        /// </summary>
        int ZIndex();

        /// <summary>
        /// 内容
        /// </summary>
        string Content();

        /// <summary>
        /// 浏览内容
        /// </summary>
        string ViewContent();

        /// <summary>
        /// 创建此项的控制器
        /// </summary>
        BaseController Controller();

        /// <summary>
        /// 上移一层
        /// </summary>
        /// <returns>是否移动</returns>
        bool Upper();

        /// <summary>
        /// 下移一层
        /// </summary>
        /// <returns>是否移动</returns>
        bool Lower();

        /// <summary>
        /// 置顶
        /// </summary>
        /// <returns>新的层次索引</returns>
        int Top();

        /// <summary>
        /// 置底
        /// </summary>
        /// <returns>新的层次索引</returns>
        int Bottom();
    }
}
