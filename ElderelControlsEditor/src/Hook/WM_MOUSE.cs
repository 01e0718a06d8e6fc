namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// Values are Win32 message ids. WM_MOUSEFIRST and WM_MOUSEMOVE share 0x200, so converting
    /// 0x200 back may give either name; compare by value. Process ignores ids not listed here.
    /// </summary>
    public enum WM_MOUSE
    {
        /// <summary>
        /// 光标移动时发送
        /// </summary>
        WM_MOUSEFIRST = 0x200,

        /// <summary>
        /// 光标移动时发送
        /// </summary>
        WM_MOUSEMOVE = 0x200,

        /// <summary>
        /// 左按钮按下时发送
        /// </summary>
        WM_LBUTTONDOWN = 0x201,

        /// <summary>
        /// 左按钮释放时发送
        /// </summary>
        WM_LBUTTONUP = 0x202,

        /// <summary>
        /// 双击左按钮
        /// </summary>
        WM_LBUTTONDBLCLK = 0x203,

        /// <summary>
        /// 右按钮按下时发送
        /// </summary>
        WM_RBUTTONDOWN = 0x204,

        /// <summary>
        /// 右按钮释放时发送
        /// </summary>
        WM_RBUTTONUP = 0x205,

        /// <summary>
        /// 双击右按钮
        /// </summary>
        WM_RBUTTONDBLCLK = 0x206,

        /// <summary>
        /// 中按钮按下时发送
        /// </summary>
        WM_MBUTTONDOWN = 0x207,

        /// <summary>
        /// 中按钮释放时发送
        /// </summary>
        WM_MBUTTONUP = 0x208,

        /// <summary>
        /// 双击中按钮
        /// </summary>
        WM_MBUTTONDBLCLK = 0x209,

        /// <summary>
        /// used to define how many events can be handled at once. WM_MOUSELAST actually has the same value as WM_MOUSEWHEEL, but it is obsolete.
        /// </summary>
        WM_MOUSEWHEEL = 0x020A,
    }
}
