/*
 * A plain value type that holds the settings for one Windows hook: the hook type code, the object
 * that processes hook events, a module handle and a thread id. Three of its fields line up with
 * the idHook, pInstance and threadId arguments of SetWindowsHookEx in HookWin32API.
 */
using System;

namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// Because this is a struct, assigning it copies all four values, so setting a property on a
    /// copy leaves the original unchanged.
    /// </summary>
    public struct HookModule
    {
        WH_Codes _codes;
        IHookProcess _processer;
        IntPtr _instrance;
        int _threadID;

        public WH_Codes Codes
        {
            get
            {
                return _codes;
            }

            set
            {
                _codes = value;
            }
        }

        public IHookProcess Processer
        {
            get
            {
                return _processer;
            }

            set
            {
                _processer = value;
            }
        }

        public IntPtr Instrance
        {
            get
            {
                return _instrance;
            }

            set
            {
                _instrance = value;
            }
        }

        public int ThreadID
        {
            get
            {
                return _threadID;
            }

            set
            {
                _threadID = value;
            }
        }
    }
}
