/*
 * Hosts a CheckBox on a ToolStrip and exposes its Checked state; the constructor keeps a typed
 * reference to the hosted control so Checked reads and writes it directly.
 */
using System.Windows.Forms;

namespace Elderel.Controls.Editor
{
    public class ToolStripCustomCheckBox : ToolStripControlHost
    {
        private CheckBox _checkBox;
        public ToolStripCustomCheckBox() : base(new CheckBox())
        {
            _checkBox = (CheckBox)Control;
        }

        public bool Checked
        {
            get
            {
                return _checkBox.Checked;
            }
            set
            {
                _checkBox.Checked = value;
            }
        }


    }
}
