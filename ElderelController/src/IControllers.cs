namespace Elderel.Controller
{
    /// <summary>
    /// 控制器集合
    /// </summary>
    public interface IControllers
    {
        /// <summary>
        /// 获取全部控制器
        /// </summary>
        BaseController[] GetControllers();
    }
}
