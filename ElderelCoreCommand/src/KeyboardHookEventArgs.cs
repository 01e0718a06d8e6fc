/*
 * Carries a keyboard hook callback's raw values to KeyPress handlers, with read-only values set
 * once in the constructor. Only Handled is writable, and KeyboardHook.Process reads it back.
 */
using System;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 键盘钩子事件参数：钩子回调的 nCode、wParam（虚拟键值）与 lParam
    /// </summary>
    public class KeyboardHookEventArgs : EventArgs
    {
        public KeyboardHookEventArgs(int nCode, int wParam, long lParam)
        {
            this.nCode = nCode;
            this.wParam = wParam;
            this.lParam = lParam;
        }

        /// <summary>
        /// 设为 true 时该按键不再传给后续处理
        /// </summary>
        public bool Handled { get; set; }

        public int nCode { get; private set; }

        public int wParam { get; private set; }

        /// <summary>
        /// Held as long so a pointer-sized lParam fits in both 32-bit and 64-bit processes.
        /// </summary>
        public long lParam { get; private set; }
    }
}
