/*
 * Lets the user pick one video and choose full-page or zoomed display, then writes the choice into
 * a VideoComponent. The video can come from the resource panel, which is filtered to the Video
 * type, or from a local file. The parameterless constructor is for inserting, and Component is
 * created lazily on first access. The other constructor loads an existing component's path and
 * mode into the controls. Selecting a resource fills the path box, double-clicking submits, and
 * the caller reads Component after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 视频对话框：从资源库或本地选择视频，设置是否全屏
    /// </summary>
    public class VideoDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private VideoComponent _component = null;

        /// <summary>
        /// Created on first read, so a dialog opened for insertion returns a fresh VideoComponent.
        /// For editing it returns the instance passed in, which submit modifies in place.
        /// </summary>
        public VideoComponent Component
        {
            get
            {
                if (_component == null)
                    _component = new VideoComponent();
                return _component;
            }
        }

        public VideoDialog()
        {
            InitializeComponent();
            openFileDialog1.Filter = "Video Files(*.WMV;*.AVI;*.MPG;*.MPEG;*.ASF;*.MP4)|*.WMV;*.AVI;*.MPG;*.MPEG;*.ASF;*.MP4";
            resourcePanel1.Type = "Video";
        }

        /// <summary>
        /// 修改：对话框显示要修改的视频组件
        /// </summary>
        public VideoDialog(VideoComponent videoComponent)
            : this()
        {
            _component = videoComponent;
            // The current path is handed to the resource panel as OldResourceSrcs, and the
            // full-screen box is checked only for FullPage mode.
            resourcePanel1.OldResourceSrcs = _component.FilePath;
            txtVideoSrc.Text = _component.FilePath;
            ckFullScreen.Checked = _component.DisplayMode == DisplayMode.FullPage;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // CheckString is applied to the file name without its extension. When it returns true,
            // message 1029 is shown, the dialog stays open and the component is left unchanged.
            if (!Elderel.Core.Command.Tools.Instance().CheckString(System.IO.Path.GetFileNameWithoutExtension(txtVideoSrc.Text.Trim())))
            {
                Component.FilePath = txtVideoSrc.Text.Trim();
                if (ckFullScreen.Checked)
                {
                    Component.DisplayMode = DisplayMode.FullPage;
                }
                else
                {
                    Component.DisplayMode = DisplayMode.Zoom;
                    // A new video, or one that was full page, gets 300 by 200; one already zoomed
                    // keeps its size.
                    if (Component.DisplayZoom.IsEmpty)
                        Component.DisplayZoom = new Size(300, 200);
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("1029: " + Resource.tipsFileNameContainSC);
            }
        }

        private void btnVideoSrc_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtVideoSrc.Text = this.openFileDialog1.FileName;
            }
        }

        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            txtVideoSrc.Text = e.FilePath;
        }

        private void resourcePanel1_ResourceDoubleClick(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Double-clicking a resource submits at once, using whatever path the text box holds
            // at that moment.
            btnSubmit_Click(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ckFullScreen = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.resourceTab = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new Elderel.controllerLibrary.ResourcePanel();
            this.btnVideoSrc = new System.Windows.Forms.Button();
            this.lblVideoSrc = new System.Windows.Forms.Label();
            this.txtVideoSrc = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.resourceTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.resourceTab);
            this.tabControl1.Location = new System.Drawing.Point(3, 4);
            this.tabControl1.Size = new System.Drawing.Size(610, 327);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Name = "tabControl1";
            // 
            // resourceTab
            // 
            this.resourceTab.Controls.Add(this.resourcePanel1);
            this.resourceTab.Text = Resource.wdResource;
            this.resourceTab.Font = new Font(Resource.wdFontFaimlyT, 10.5F, System.Drawing.FontStyle.Bold);
            this.resourceTab.Padding = new System.Windows.Forms.Padding(3);
            this.resourceTab.Size = new System.Drawing.Size(602, 301);
            this.resourceTab.Name = "resourceTab";
            this.resourceTab.UseVisualStyleBackColor = true;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.ResourceDoubleClick += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceDoubleClick);
            this.resourcePanel1.ResourceSelect += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceSelect);
            // 
            // lblVideoSrc
            // 
            this.lblVideoSrc.Text = Resource.wdFileFrom;
            this.lblVideoSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblVideoSrc.Location = new System.Drawing.Point(20, 351);
            this.lblVideoSrc.Size = new System.Drawing.Size(91, 16);
            this.lblVideoSrc.Name = "lblVideoSrc";
            // 
            // txtVideoSrc
            // 
            this.txtVideoSrc.Location = new System.Drawing.Point(113, 348);
            this.txtVideoSrc.Size = new System.Drawing.Size(375, 21);
            this.txtVideoSrc.TabIndex = 1;
            this.txtVideoSrc.Name = "txtVideoSrc";
            // 
            // btnVideoSrc
            // 
            this.btnVideoSrc.Text = Resource.wdLocalFile;
            this.btnVideoSrc.Location = new System.Drawing.Point(499, 346);
            this.btnVideoSrc.Size = new System.Drawing.Size(75, 23);
            this.btnVideoSrc.TabIndex = 2;
            this.btnVideoSrc.Name = "btnVideoSrc";
            this.btnVideoSrc.Click += new System.EventHandler(this.btnVideoSrc_Click);
            // 
            // ckFullScreen
            // 
            this.ckFullScreen.Text = Resource.wdFullScreen;
            this.ckFullScreen.Location = new System.Drawing.Point(113, 377);
            this.ckFullScreen.Size = new System.Drawing.Size(97, 25);
            this.ckFullScreen.TabIndex = 3;
            this.ckFullScreen.Name = "ckFullScreen";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.Location = new System.Drawing.Point(413, 377);
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.Location = new System.Drawing.Point(499, 377);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // VideoDialog
            // 
            this.ClientSize = new System.Drawing.Size(615, 406);
            this.Text = Resource.wdInsertVideo;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.AcceptButton = this.btnSubmit;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblVideoSrc);
            this.Controls.Add(this.txtVideoSrc);
            this.Controls.Add(this.btnVideoSrc);
            this.Controls.Add(this.ckFullScreen);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "VideoDialog";
            this.Icon = Resource.newmicon;
            this.ShowInTaskbar = false;
            this.tabControl1.ResumeLayout(false);
            this.resourceTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button btnSubmit;
        private Button btnCancel;
        private OpenFileDialog openFileDialog1;
        private CheckBox ckFullScreen;
        private TabControl tabControl1;
        private TabPage resourceTab;
        private ResourcePanel resourcePanel1;
        private Button btnVideoSrc;
        private Label lblVideoSrc;
        private TextBox txtVideoSrc;
    }
}
