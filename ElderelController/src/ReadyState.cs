/*
 * Loading stages with values rising from Uninitialized 0 to Complete 4.
 */
namespace Elderel.Controller
{
    /// <summary>
    /// 文档加载状态
    /// </summary>
    public enum ReadyState
    {
        Uninitialized,
        Loading,
        Loaded,
        Interactive,
        Complete
    }
}
