using System;
using System.Windows.Forms;

namespace Elderel.Controls.Editor
{
    public partial class EditorForm : Form
    {
        /// <summary>
        /// 适应材质类型
        /// </summary>
        public MaterialType CurrentMaterialType
        {
            // Goes through _CurrentScene, so even a read creates an empty scene if none is set.
            get { return _CurrentScene.MaterialType; }
            set { _CurrentScene.MaterialType = value; }
        }

        #region 更改模板事件
        public event EventHandler TemplateClick;
        #endregion
        #region 显示场景编辑器控制面板
        public event EventHandler ViewClick;
        #endregion
        #region 发布事件
        public event EventHandler PublishClick;
        #endregion

        /// <summary>
        /// 插入背景按钮
        /// </summary>
        private ToolStripCustomButton template = new ToolStripCustomButton();

        /// <summary>
        /// 初始化插入背景按钮
        /// </summary>
        private void InitTemplateControl()
        {
            template.Text = Elderel.ResourceLib.Resource.tipsInsertTemplate;
            template.Name = "btntemplate";
            template.ToolTipText = Elderel.ResourceLib.Resource.tipsInsertTemplate;
            template.MouseEnter += new EventHandler(MouseHand);
            template.MouseLeave += new EventHandler(MouseDefault);
            template.Margin = new Padding(10, 4, 15, 4);
        }

        /// <summary>
        /// Raised after content edits. Callers invoke it directly.
        /// </summary>
        public delegate void ChangedContentHandler();
        /// <summary>
        /// 内容改变
        /// </summary>
        public event ChangedContentHandler changedContent;

        private bool isChangedScene = false;
    }
}
