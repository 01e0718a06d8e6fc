namespace Elderel.Controller
{
    /// <summary>
    /// 集合发生改变事件监听器
    /// </summary>
    public interface IConcourseChanged
    {
        /// <summary>
        /// 集合已改变
        /// </summary>
        void ConcourseChanged(IControllerConcourse concourse, object arg);
    }
}
