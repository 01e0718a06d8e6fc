/*
 * Installs a keyboard hook on the calling thread and turns each callback into a KeyPress event.
 * The handler's Handled flag decides whether the key is swallowed. InstallHook and UnInstallHook
 * guard on the handler field, so each can be called repeatedly, and reinstalling after
 * uninstalling creates a fresh HookHandler.
 */
using System;
using Elderel.Controls.Editor.Hook;
using Elderel.Core.Command;

namespace Elderel.Controls.Editor
{
    /// <summary>
    /// 本线程的键盘钩子（WH_KEYBOARD）：每个按键消息以 KeyPress 事件报出，
    /// 处理者把 Handled 设为 true 时该按键不再传下去
    /// </summary>
    public class KeyboardHook : IHookProcess
    {
        public delegate void KeyPressEventHandler(object sender, KeyboardHookEventArgs e);

        public event KeyPressEventHandler KeyPress;

        private HookHandler _Handler = null;

        public void InstallHook()
        {
            if (_Handler == null)
            {
                _Handler = new HookHandler(new HookModule()
                {
                    Codes = WH_Codes.WH_KEYBOARD,
                    Instrance = IntPtr.Zero,
                    Processer = this,
                    ThreadID = AppDomain.GetCurrentThreadId()
                });
                _Handler.Install();
            }
        }

        public void UnInstallHook()
        {
            if (_Handler != null)
            {
                _Handler.Dispose();
                _Handler = null;
            }
        }

        public bool Process(int nCode, int wParam, IntPtr lParam)
        {
            // Copying the event to a local keeps a handler removed during the call from turning it
            // null between the check and the call.
            KeyPressEventHandler handler = KeyPress;
            if (handler != null)
            {
                KeyboardHookEventArgs e = new KeyboardHookEventArgs(nCode, wParam, lParam.ToInt64());
                handler(this, e);
                // All subscribers share one args object, so the Handled value left after the last
                // handler decides, e.g. true → false → message swallowed.
                return !e.Handled;
            }
            // With no subscribers every key passes on.
            return true;
        }
    }
}
