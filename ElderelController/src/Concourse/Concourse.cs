/*
 * Holds one process-wide, eagerly created instance that stores the current control collection.
 * EditorControllerConcourseBuilder.NewConcourse replaces that collection, and GetConcourse returns
 * null until a collection has been set.
 */
namespace Elderel.Controller.Concourse
{
    /// <summary>
    /// 全局控件集合：保存编辑器当前的控件集合
    /// </summary>
    public class Concourse
    {
        private static Concourse _instance = new Concourse();

        private IControllerConcourse _Concourse = null;

        private Concourse() { }

        /// <summary>
        /// 全局唯一引用对象
        /// </summary>
        public static Concourse Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 获取当前控件集合
        /// </summary>
        public IControllerConcourse GetConcourse()
        {
            return _Concourse;
        }

        /// <summary>
        /// 设置当前控件集合，由构建器在新建集合时调用
        /// </summary>
        public void SetConcourse(IControllerConcourse concourse)
        {
            _Concourse = concourse;
        }
    }
}
