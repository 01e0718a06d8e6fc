/*
 * Handler called with a hook's arguments; ActivateMouseHookProcess implements it.
 */
using System;

namespace Elderel.Controls.Editor.Hook
{
    public interface IHookProcess
    {
        bool Process(int nCode, int wParam, IntPtr lParam);
    }
}
