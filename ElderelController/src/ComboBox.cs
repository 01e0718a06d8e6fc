using System.Windows.Forms;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器设置面板用的下拉框。自带绑定上下文，未放入窗体前设置 DataSource 和 SelectItem 也有效
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public ComboBox()
        {
            this.BindingContext = new BindingContext();
        }

        /// <summary>
        /// 选中项
        /// </summary>
        public object SelectItem
        {
            get { return this.SelectedItem; }
            set { this.SelectedItem = value; }
        }
    }
}
