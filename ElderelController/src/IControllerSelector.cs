namespace Elderel.Controller
{
    /// <summary>
    /// 控制器选择器：按控制器的编号规则把界面元素对应成集合项
    /// </summary>
    public interface IControllerSelector
    {
        /// <summary>
        /// 选择一个元素对应的集合项
        /// </summary>
        IControllerConcourseItem ItemSelector(object item);

        /// <summary>
        /// 选择上下文中的全部集合项
        /// </summary>
        IControllerConcourseItem[] ContextSelect(object context);

        /// <summary>
        /// 初始化控制器集合
        /// </summary>
        void InitialControllers(IControllers controllers);
    }
}
