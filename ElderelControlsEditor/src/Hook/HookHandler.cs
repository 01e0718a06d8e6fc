/*
 * Wraps one Windows hook described by a HookModule. Install registers Callback, Callback asks the
 * module's Processer whether to pass each message on, and Dispose removes the hook. The handle
 * doubles as the installed flag, so Install and Dispose can each be repeated harmlessly.
 */
using System;

namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// 按 HookModule 安装一个 Windows 钩子，把每次回调交给它的 Processer；
    /// Processer 返回 true 时消息继续传给下一个钩子，返回 false 时被吞掉
    /// </summary>
    public class HookHandler : IDisposable
    {
        private HookModule _Module;
        private HookProc _Proc = null;
        private IntPtr _Handle = IntPtr.Zero;

        public HookHandler(HookModule module)
        {
            _Module = module;
        }

        /// <summary>
        /// 安装钩子；没有 user32 钩子函数的系统（Mono）上不安装
        /// </summary>
        public void Install()
        {
            // A nonzero handle means a hook is already installed, so a second call does not stack
            // another hook.
            if (_Handle != IntPtr.Zero)
            {
                return;
            }
            // 回调委托保存在字段里，钩子存在期间不会被回收
            _Proc = new HookProc(this.Callback);
            try
            {
                // SetWindowsHookEx returns zero on failure, which leaves the handler uninstalled
                // so Install can be tried again.
                _Handle = HookWin32API.SetWindowsHookEx(_Module.Codes, _Proc, _Module.Instrance, _Module.ThreadID);
            }
            catch (EntryPointNotFoundException)
            {
                _Handle = IntPtr.Zero;
            }
            catch (DllNotFoundException)
            {
                _Handle = IntPtr.Zero;
            }
        }

        private int Callback(int nCode, int wParam, IntPtr lParam)
        {
            // A null Processer lets every message through.
            if (_Module.Processer == null || _Module.Processer.Process(nCode, wParam, lParam))
            {
                return HookWin32API.CallNextHookEx(_Handle, nCode, wParam, lParam);
            }
            // For a keyboard hook, a nonzero return without calling the next hook stops the
            // message there.
            return 1;
        }

        /// <summary>
        /// 卸载钩子
        /// </summary>
        public void Dispose()
        {
            if (_Handle != IntPtr.Zero)
            {
                HookWin32API.UnhookWindowsHookEx(_Handle);
                // Resetting the handle makes repeated Dispose calls do nothing and lets Install
                // hook again.
                _Handle = IntPtr.Zero;
            }
        }
    }
}
