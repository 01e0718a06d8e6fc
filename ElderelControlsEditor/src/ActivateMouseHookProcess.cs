/*
 * Brings a registered form to the front when a left or right mouse button is pressed over it or
 * over any window below it in its parent chain. Forms are kept in a list guarded by a lock and
 * changed through AddForm, RemoveForm and ClearForm. Process is the hook callback. It keeps only
 * button-down messages, reads the cursor point from the structure at lParam, and walks from the
 * window under the cursor up through GetParent. It then calls Activate on each live registered
 * form whose handle equals the last window reached. HookHandler packages this object as a WH_MOUSE
 * hook for the calling thread, and a lazily created shared Instance is offered beside the public
 * constructor.
 */
using System;
using System.Collections.Generic;
using Elderel.Controls.Editor.Hook;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Elderel.Controls.Editor
{
    public class ActivateMouseHookProcess : IHookProcess
    {
        #region API
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr WindowFromPoint(POINT point);
        [DllImport("user32.dll", EntryPoint = "GetParent", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetParent(IntPtr hWnd);
        #endregion

        /// <summary>
        /// Double-checked creation: the outer test avoids taking the lock once the instance exists,
        /// and the inner test stops two threads that both saw null from each building one.
        /// </summary>
        public static ActivateMouseHookProcess Instance
        {
            get
            {
                if (_Single == null)
                {
                    lock (_LockSingle)
                    {
                        if (_Single == null)
                        {
                            _Single = new ActivateMouseHookProcess();
                        }
                    }
                }
                return _Single;
            }
        }

        #region 基础信息
        private static ActivateMouseHookProcess _Single = null;
        private static volatile object _LockSingle = new object();
        public ActivateMouseHookProcess()
        {
            _Forms = new List<Form>();
        }
        #endregion

        #region 窗体
        /// <summary>
        /// Guards every read and write of _Forms; Process holds it only long enough to copy the
        /// list.
        /// </summary>
        private object _LockForms = new object();
        private List<Form> _Forms = null;
        /// <summary>
        /// A form already in the list is not added a second time.
        /// </summary>
        public void AddForm(Form form)
        {
            if (_Forms != null)
            {
                lock (_LockForms)
                {
                    if (!_Forms.Contains(form))
                    {
                        _Forms.Add(form);
                    }
                }
            }
        }
        public void RemoveForm(Form form)
        {
            if (_Forms != null)
            {
                lock (_LockForms)
                {
                    if (_Forms.Contains(form))
                    {
                        _Forms.Remove(form);
                    }
                }
            }
        }
        public void ClearForm()
        {
            if (_Forms != null)
            {
                lock (_LockForms)
                {
                    _Forms.Clear();
                }
            }
        }
        #endregion

        #region 操作
        #region IHookProcess 成员
        [DllImport("kernel32")]
        private static extern int GetCurrentThreadId();
        /// <summary>
        /// Acts only when nCode is 0 and wParam names a WM_MOUSE value; whatever the message, the
        /// result is true.
        /// </summary>
        public bool Process(int nCode, int wParam, IntPtr lParam)
        {
            if (_Forms != null)
            {
                if (nCode == 0)
                {
                    if (Enum.IsDefined(typeof(WM_MOUSE), wParam))
                    {
                        object mouse = Enum.ToObject(typeof(WM_MOUSE), wParam);
                        if (mouse != null)
                        {
                            WM_MOUSE key;
                            try
                            {
                                key = (WM_MOUSE)mouse;
                            }
                            catch
                            {
                                key = WM_MOUSE.WM_MOUSEFIRST;
                            }
                            // Only presses count; releases, double-clicks, moves, middle-button
                            // and wheel messages fall through. The catch fallback WM_MOUSEFIRST is
                            // not a press, so it also does nothing.
                            if (WM_MOUSE.WM_LBUTTONDOWN.Equals(key) || WM_MOUSE.WM_RBUTTONDOWN.Equals(key))
                            {
                                MouseHookStruct MyMouseHookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
                                IntPtr intPtr = WindowFromPoint(MyMouseHookStruct.Point);
                                IntPtr parent;
                                // parent keeps the last non-zero handle before GetParent returns
                                // zero. For a button in a panel on a form, the chain is button,
                                // panel, form, zero, which leaves parent as the form handle.
                                do
                                {
                                    parent = intPtr;
                                    intPtr = GetParent(parent);
                                }
                                while (!IntPtr.Zero.Equals(intPtr));
                                Point point = new Point(MyMouseHookStruct.Point.X, MyMouseHookStruct.Point.Y);
                                Form[] forms = null;
                                lock (_LockForms)
                                {
                                    // Iterating a copy means forms can be added or removed while
                                    // Activate runs, without disturbing the loop or holding the
                                    // lock.
                                    forms = _Forms.ToArray();
                                }
                                if (forms != null && forms.Length > 0)
                                {
                                    for (int cur = 0; cur < forms.Length; cur++)
                                    {
                                        Form form = forms[cur];
                                        // Reading Handle on a form whose handle does not exist yet
                                        // would create one, so such forms are skipped along with
                                        // disposed ones.
                                        if (form != null && !form.IsDisposed && form.IsHandleCreated)
                                        {
                                            if (parent.Equals(form.Handle))
                                            {
                                                form.Activate();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region 挂钩
        /// <summary>
        /// The thread id comes from the caller, so the hook is tied to whichever thread calls this
        /// method.
        /// </summary>
        public HookHandler HookHandler()
        {
            HookHandler handler = new HookHandler(new HookModule()
            {
                Codes = WH_Codes.WH_MOUSE,
                Instrance = IntPtr.Zero,
                Processer = this,
                ThreadID = CurrentThreadId()
            });
            return handler;
        }

        /// <summary>
        /// kernel32 is absent under Mono; the thread id then comes from the runtime.
        /// </summary>
        private static int CurrentThreadId()
        {
            try
            {
                return GetCurrentThreadId();
            }
            catch (DllNotFoundException)
            {
                return AppDomain.GetCurrentThreadId();
            }
        }
        #endregion

        #endregion
    }
}
