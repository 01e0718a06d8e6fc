/*
 * Signature of a native hook callback taking code, wParam and lParam.
 */
using System;

namespace Elderel.Controls.Editor.Hook
{
    public delegate int HookProc(int nCode, int wParam, IntPtr lParam);
}
