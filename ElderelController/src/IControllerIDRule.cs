namespace Elderel.Controller
{
    /// <summary>
    /// 控制器编号规则，集合据此分配可用编号
    /// </summary>
    public interface IControllerIDRule
    {
        /// <summary>
        /// 按序号创建编号
        /// </summary>
        /// <param name="serial">序号</param>
        /// <returns>编号</returns>
        string CreateID(long serial);

        /// <summary>
        /// 编号已被占用时是否继续检索下一个
        /// </summary>
        /// <returns>是否继续</returns>
        bool AlongExplore();
    }
}
