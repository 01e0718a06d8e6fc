namespace Elderel.Core.Model
{
    /// <summary>
    /// 提醒项名称，以成员名作为配置键保存选择（见 CloseStateUtility）
    /// </summary>
    public enum RemindName
    {
        /// <summary>
        /// 关机提醒
        /// </summary>
        CloseState
    }
}
