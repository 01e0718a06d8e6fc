/*
 * Hosts a standard Button so it can sit on a ToolStrip.
 */
using System.Windows.Forms;

namespace Elderel.Controls.Editor
{
    public class ToolStripCustomButton : ToolStripControlHost
    {
        public ToolStripCustomButton() : base(new Button()) { }
    }
}
