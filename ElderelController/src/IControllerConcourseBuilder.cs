namespace Elderel.Controller
{
    /// <summary>
    /// 控件集合构建器：持有编辑器的控件集合和已注册的控制器，为控制器创建集合项
    /// </summary>
    public interface IControllerConcourseBuilder
    {
        /// <summary>
        /// 新建控件集合，替换当前集合
        /// </summary>
        void NewConcourse();

        /// <summary>
        /// 当前控件集合
        /// </summary>
        IControllerConcourse Concourse();

        /// <summary>
        /// 初始化集合时所用的集合项选择器
        /// </summary>
        ISelectConcourseItem SelectOperate();

        /// <summary>
        /// 注册控制器
        /// </summary>
        void AddControllers(BaseController controller);

        /// <summary>
        /// 为控制器预留编号和层次索引，创建新集合项。之后必须调用 EffectiveNewControllerItem 或 IneffectiveNewControllerItem
        /// </summary>
        IControllerConcourseItem NewControllerItem(BaseController controller);

        /// <summary>
        /// 确认新集合项的编号和层次索引
        /// </summary>
        /// <returns>是否确认，确认后才加入集合</returns>
        bool EffectiveNewControllerItem(IControllerConcourseItem item);

        /// <summary>
        /// 放弃新集合项的编号和层次索引
        /// </summary>
        void IneffectiveNewControllerItem(IControllerConcourseItem item);

        /// <summary>
        /// 获取集合项的初始化接口
        /// </summary>
        IInitialControllerConcourseItem GetInitialItem(IControllerConcourseItem item);

        /// <summary>
        /// 编号等于 id 的谓词
        /// </summary>
        IConcourseItemPredicate ItemIDPredicate(string id);

        /// <summary>
        /// 浏览元素ID等于 viewID 的谓词
        /// </summary>
        IConcourseItemPredicate ViewIDPredicate(string viewID);

        /// <summary>
        /// 由标识前缀为 idTag 的控制器创建的谓词
        /// </summary>
        IConcourseItemPredicate SameControllerPredicate(string idTag);
    }
}
