/*
 * Declares the user32 functions that install a Windows hook, remove it, and hand each event on to
 * the next hook in the chain.
 */
using System;
using System.Runtime.InteropServices;

namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// User32 API wrapper
    /// </summary>
    public class HookWin32API
    {
        /// <summary>
        /// Returns the hook handle, or IntPtr.Zero on failure. Later calls to UnhookWindowsHookEx
        /// and CallNextHookEx need this handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowsHookEx", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SetWindowsHookEx(WH_Codes idHook, HookProc lpfn, IntPtr pInstance, int threadId);

        [DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx", CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(IntPtr pHookHandle);

        [DllImport("user32.dll", EntryPoint = "CallNextHookEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(IntPtr pHookHandle, int nCode, int wParam, IntPtr lParam);
    }
}
