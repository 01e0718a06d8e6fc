using System.Windows.Forms;
using Elderel.Helper;

namespace Elderel.Controller
{
    /// <summary>
    /// 编辑器的顶层窗口
    /// </summary>
    public class TopForm
    {
        private Form _Form = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="form">顶层窗体</param>
        public TopForm(Form form)
        {
            _Form = form;
        }

        /// <summary>
        /// 顶层窗体
        /// </summary>
        public Form Form
        {
            get { return _Form; }
        }

        /// <summary>
        /// 编辑命令执行后通知窗口，重绘以显示结果
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="command">执行的编辑命令</param>
        public void PrintPreview(object sender, EditCommand command)
        {
            if (_Form != null)
            {
                _Form.Refresh();
            }
        }
    }
}
