/*
 * A dialog that edits a Flash component's file path, transparency and display mode. The
 * constructor that takes a component copies its values into the controls. The path then comes from
 * typing, from a single click in the resource panel, or from the local file browser. Submitting
 * checks the file name, writes all three settings back to Component, and ends with
 * DialogResult.OK, so the caller should read Component only after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    public partial class FlashDialog : Form
    {
        /// <summary>
        /// Stays null until the editing constructor supplies a component or Component is first
        /// read.
        /// </summary>
        private FlashComponent _component = null;

        public Elderel.Controller.FlashComponent Component
        {
            // Creates a new FlashComponent on first read, so a dialog opened with the
            // parameterless constructor still has an object for submit to fill.
            get
            {
                if (_component == null)
                    _component = new FlashComponent();
                return _component;
            }
        }
        /// <summary>
        ///     新建。 
        /// </summary>
        public FlashDialog()
        {
            InitializeComponent();
            openFileDialog1.Filter = "Flash Files(*.SWF)|*.SWF";
            // Must follow InitializeComponent, which sets Type to null.
            resourcePanel1.Type = "Flash";
        }
        /// <summary>
        ///     构造函数。 
        /// </summary>
        /// <param name="flashComponent">要编辑的Flash资源控件</param>
        public FlashDialog(FlashComponent flashComponent)
            : this()
        {
            _component = flashComponent;
            // This must run after this(), because InitializeComponent sets OldResourceSrcs to
            // nothing chosen.
            resourcePanel1.OldResourceSrcs = _component.FilePath;
            txtFlashSrc.Text = _component.FilePath;
            // Only FullScreen ticks the box, so any other mode is turned into Zoom if the user
            // submits.
            if (_component.DisplayMode == DisplayMode.FullScreen)
            {
                ckFullScreen.Checked = true;
            }
            if (_component.IsTransparent == true)
            {
                chkFlashMode.Checked = true;
            }
        }

        #region 事件处理函数
        /// <summary>
        ///     双击Flash资源。。 
        /// </summary>
        /// <param name="sender">返回事件触发对象</param>
        /// <param name="e">返回资源选择事件的参数</param>
        /// <returns>返回无</returns>
        private void resourcePanel1_ResourceDoubleClick(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Submit ignores its arguments and commits whatever txtFlashSrc holds at that moment.
            btnSubmit_Click(null, null);
        }
        /// <summary>
        ///     单击提交按钮。
        /// </summary>
        /// <param name="sender">返回事件触发对象</param>
        /// <param name="e">返回事件参数</param>
        /// <returns>返回无</returns>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // The trimmed name, without folder or extension, goes to CheckString; a true result
            // blocks the save.
            if (!Elderel.Core.Command.Tools.Instance().CheckString(System.IO.Path.GetFileNameWithoutExtension(txtFlashSrc.Text.Trim())))
            {
                Component.FilePath = txtFlashSrc.Text.Trim();
                Component.IsTransparent = chkFlashMode.Checked;
                if (ckFullScreen.Checked)
                {
                    // DisplayZoom is left as it is here; switching back later resets it to 300 by
                    // 200, because the mode is then not Zoom.
                    Component.DisplayMode = DisplayMode.FullScreen;
                }
                else
                {
                    // Leaving full screen resets the size to 300 by 200; a component already in
                    // zoom mode with a size keeps its DisplayZoom.
                    if (Component.DisplayMode != DisplayMode.Zoom || Component.DisplayZoom.IsEmpty)
                        Component.DisplayZoom = new Size(300, 200);
                    Component.DisplayMode = DisplayMode.Zoom;
                }
                // Only the valid branch closes the dialog, so the caller sees OK only after
                // Component has been updated.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // The dialog stays open so the user can correct the path.
                MessageBox.Show("1029: " + Resource.tipsFileNameContainSC);
            }
        }
        /// <summary>
        ///     打开本地Flash。。 
        /// </summary>
        /// <param name="sender">返回事件触发对象</param>
        /// <param name="e">返回事件参数</param>
        /// <returns>返回无</returns>
        private void btnFlashSrc_Click(object sender, EventArgs e)
        {
            // If the file dialog is cancelled, the text box keeps its current path.
            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.txtFlashSrc.Text = this.openFileDialog1.FileName;
            }
        }
        /// <summary>
        ///     单击响应函数。。 
        /// </summary>
        /// <param name="sender">返回事件触发对象</param>
        /// <param name="e">返回资源选择事件的参数</param>
        /// <returns>返回无</returns>
        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Only the text box changes; the component is not touched until submit.
            txtFlashSrc.Text = e.FilePath;
        }
        /// <summary>
        ///     注销。
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        /// <returns>返回无</returns>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        ///     关闭窗口。
        /// </summary>
        /// <param name="sender">返回事件触发对象</param>
        /// <param name="e">返回事件参数</param>
        /// <returns>返回无</returns>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Because btnCancel is the form's CancelButton, pressing Escape also runs this, and
            // Component keeps its earlier values.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        #endregion
    }
}
