namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// Values are the Win32 keyboard message ids. The system key messages are also sent for F10
    /// without Alt.
    /// </summary>
    public enum WM_KEYBOARD
    {
        /// <summary>
        /// 当按下一非系统键时发送
        /// </summary>
        WM_KEYDOWN = 0x100,

        /// <summary>
        /// 当释放一非系统键时发送
        /// </summary>
        WM_KEYUP = 0x101,

        /// <summary>
        /// 当按下ALT键同时按下另一键时发送
        /// </summary>
        WM_SYSKEYDOWN = 0x104,

        /// <summary>
        /// 当释放ALT键同时释放另一键时发送
        /// </summary>
        WM_SYSKEYUP = 0x105,
    }
}
