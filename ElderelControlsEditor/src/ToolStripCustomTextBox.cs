/*
 * A ToolStrip item that hosts a TextBox and forwards only its ReadOnly property.
 */
using System.Windows.Forms;

namespace Elderel.Controls.Editor
{
    public class ToolStripCustomTextBox : ToolStripControlHost
    {
        private TextBox _textBox;
        public ToolStripCustomTextBox(): base(new TextBox())
        {
            // Control is the TextBox given to the base constructor, so this cast does not yield
            // null.
            this._textBox = this.Control as TextBox;
        }

        public bool ReadOnly
        {
            get
            {
                return _textBox.ReadOnly;
            }
            set
            {
                _textBox.ReadOnly = value;
            }
        }
    }
}
