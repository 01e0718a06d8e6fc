/*
 * Shows a small fixed tool window, centered on its parent, with one read-only multiline text box.
 * The box holds sample entries in the participant list format: name, a colon, then a number, with
 * one entry per line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawEditTemplate
{
    /// <summary>
    /// 参与用户名单的填写示例(名字:号码，以回车区分下条数据)
    /// </summary>
    public class StandardzationHelpForm : Form
    {
        public StandardzationHelpForm()
        {
            TextBox tbx_Example = new TextBox();
            tbx_Example.Multiline = true;
            tbx_Example.ReadOnly = true;
            tbx_Example.Dock = DockStyle.Fill;
            tbx_Example.Text = "张三:13800000001\r\n李四:13800000002\r\n王五:13800000003";
            this.Controls.Add(tbx_Example);
            this.ClientSize = new Size(240, 120);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "示例";
        }
    }
}
