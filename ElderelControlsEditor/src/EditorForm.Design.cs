/*
 * Exposes the scene's material type, forwards three public click events to private handler fields,
 * and sets the insert-template button's text, tooltip, hand cursor and margins.
 */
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
        /// <summary>
        /// Adding and removing go straight to the _TemplateClicked field, so that field holds every
        /// subscriber.
        /// </summary>
        public event EventHandler TemplateClick { add { _TemplateClicked += value; } remove { _TemplateClicked -= value; } }
        #endregion
        #region 显示场景编辑器控制面板
        /// <summary>
        /// Same forwarding, into _PreviewClicked; PublishClick below does the same with
        /// _PublishClicked.
        /// </summary>
        public event EventHandler ViewClick { add { _PreviewClicked += value; } remove { _PreviewClicked -= value; } }
        #endregion
        #region 发布事件
        public event EventHandler PublishClick { add { _PublishClicked += value; } remove { _PublishClicked -= value; } }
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
            // Hover handlers are attached on each call, so calling InitTemplateControl twice
            // attaches them twice.
            template.MouseEnter += new EventHandler(MouseHand);
            template.MouseLeave += new EventHandler(MouseDefault);
            template.Margin = new Padding(10, 4, 15, 4);
        }

        /// <summary>
        /// 内容改变
        /// </summary>
        public event ChangedContentHandler changedContent;
        /// <summary>
        /// 编辑器关闭时通知打开它的窗口：项目ID、场景是否改变
        /// </summary>
        public event ChangedContentHandler SaveEditingFormCallBack;

        /// <summary>
        /// switch2_Click clears this flag on every switch between screen and thumbnail kind.
        /// </summary>
        private bool isChangedScene = false;
    }
}
