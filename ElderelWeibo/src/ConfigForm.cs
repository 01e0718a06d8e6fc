/*
 * Defines an empty fixed-size dialog with no icon or maximize button; its constructor builds the
 * window through InitializeComponent, and Dispose releases the component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderel.Weibo
{
    public class ConfigForm : Form
    {
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体组件及方法
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ConfigForm";
            this.ShowIcon = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        }
        #endregion
        public ConfigForm()
        {
            InitializeComponent();
        }
    }
}
