namespace Elderel.Helper
{
    /// <summary>
    /// 编辑命令，控制器执行后用它通知窗口
    /// </summary>
    public enum EditCommand
    {
        /// <summary>
        /// 背景色
        /// </summary>
        BgRemColor
    }
}
