/*
 * A ToolStrip item that hosts a ComboBox. It forwards a few ComboBox properties so they can be set
 * on the item itself, and MyControl exposes the box for everything else.
 */
using System.Windows.Forms;

namespace Elderel.Controls.Editor
{
    public class ToolStripCustomComboBox : ToolStripControlHost
    {
        private ComboBox _comboBox;

        public ComboBox MyControl
        {
            get
            {
                return _comboBox;
            }
        }

        public ToolStripCustomComboBox(): base(new ComboBox())
        {
            // base.Control is the ComboBox that was passed to the base constructor, so this cast
            // does not yield null.
            this._comboBox = base.Control as ComboBox;
        }

        public string DisplayMember
        {
            get
            {
                return _comboBox.DisplayMember;
            }
            set
            {
                _comboBox.DisplayMember = value;
            }
        }

        public string ValueMember
        {
            get
            {
                return _comboBox.ValueMember;
            }
            set
            {
                _comboBox.ValueMember = value;
            }
        }

        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return _comboBox.DropDownStyle;
            }
            set
            {
                _comboBox.DropDownStyle = value;
            }
        }
        public bool FormattingEnabled
        {
            get
            {
                return _comboBox.FormattingEnabled;
            }
            set
            {
                _comboBox.FormattingEnabled = value;
            }
        }
        /// <summary>
        /// Returns the box's live collection, so adding items here fills the drop-down directly.
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            get
            {
                return _comboBox.Items;
            }
        }
    }
}
