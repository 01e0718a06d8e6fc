/*
 * Contract for receiving editor window-state changes and an event-initialising callback.
 */
using System;
using System.Windows.Forms;

namespace Elderel.Controls.Editor
{
    public interface IWindowsStateInteractive
    {
        void EditorChanged(FormWindowState state);
        void InitEvent(object sender, EventArgs e);
    }
}
