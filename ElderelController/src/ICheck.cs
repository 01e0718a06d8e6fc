namespace Elderel.Controller
{
    /// <summary>
    /// 控制项状态检查，编辑器空闲时据此刷新按钮的可用和选中状态
    /// </summary>
    public interface ICheck
    {
        /// <summary>
        /// 是否可用
        /// </summary>
        bool OjbectEnabled();

        /// <summary>
        /// 是否选中
        /// </summary>
        bool ObjectChecked();
    }
}
