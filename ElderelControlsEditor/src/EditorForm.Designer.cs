namespace Elderel.Controls.Editor
{
    partial class EditorForm
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所必需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.label2 = new System.Windows.Forms.ToolStripLabel();
            this.cbxResolution = new Elderel.Controls.Editor.ToolStripCustomComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblSceneName = new System.Windows.Forms.ToolStripLabel();
            this.txtSceneName = new Elderel.Controls.Editor.ToolStripCustomTextBox();
            this.lblPlayTime = new System.Windows.Forms.ToolStripLabel();
            this.lblmiao = new System.Windows.Forms.ToolStripLabel();
            this.toolStripCheckBox3 = new Elderel.Controls.Editor.ToolStripCustomCheckBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_back = new Elderel.Controls.Editor.ToolStripCustomButton();
            this.btnSaveAll = new Elderel.Controls.Editor.ToolStripCustomButton();
            this.btnPublish = new Elderel.Controls.Editor.ToolStripCustomButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPreview = new System.Windows.Forms.ToolStripButton();
            this.labTips = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_softkeyboard = new Elderel.Controls.Editor.ToolStripCustomButton();
            this.btn_layer = new System.Windows.Forms.Button();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.targetComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.typesetToolStrip = new System.Windows.Forms.ToolStrip();
            this.upLayer = new System.Windows.Forms.ToolStripButton();
            this.downLayer = new System.Windows.Forms.ToolStripButton();
            this.topLayer = new System.Windows.Forms.ToolStripButton();
            this.bottomLayer = new System.Windows.Forms.ToolStripButton();
            this.zoomText = new System.Windows.Forms.TextBox();
            this.zoomTextHost = new System.Windows.Forms.ToolStripControlHost(this.zoomText);
            this.zoomScroll = new System.Windows.Forms.HScrollBar();
            this.zoomScrollHost = new System.Windows.Forms.ToolStripControlHost(this.zoomScroll);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.auto_fontComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.auto_fontSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.first_toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.auto_cutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_copyToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_pasteToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_cleanBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.auto_forwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_backwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_topToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.auto_bottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_end = new System.Windows.Forms.Label();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusTitle = new System.Windows.Forms.ToolStripStatusLabel();
            this.tl_scene = new System.Windows.Forms.TableLayoutPanel();
            this.flowLP_scene = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip_Scenes = new System.Windows.Forms.ToolStrip();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_Add = new System.Windows.Forms.Button();
            this.panel_scenepro = new System.Windows.Forms.Panel();
            this.btn_Forward = new System.Windows.Forms.Button();
            this.btn_Backward = new System.Windows.Forms.Button();
            this.panel_scene_info = new System.Windows.Forms.Panel();
            this.lbl_scene = new System.Windows.Forms.Label();
            this.lbl_playTime = new System.Windows.Forms.Label();
            this.txtBox_Name = new System.Windows.Forms.TextBox();
            this.txtBox_Sec = new System.Windows.Forms.TextBox();
            this.lbl_sec = new System.Windows.Forms.Label();
            this.btn_Del = new System.Windows.Forms.Button();
            this.ttp_Tip = new System.Windows.Forms.ToolTip(this.components);
            this.lkll_Lost = new System.Windows.Forms.LinkLabel();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.typesetToolStrip.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tl_scene.SuspendLayout();
            this.flowLP_scene.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel_scenepro.SuspendLayout();
            this.panel_scene_info.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel7,
            this.btnSave,
            this.label2,
            this.cbxResolution,
            this.toolStripSeparator1,
            this.lblSceneName,
            this.txtSceneName,
            this.lblPlayTime,
            this.lblmiao,
            this.toolStripCheckBox3,
            this.toolStripSeparator4,
            this.btnNew,
            this.toolStripSeparator5,
            this.btn_back,
            this.btnSaveAll,
            this.btnPublish,
            this.toolStripSeparator6,
            this.btnPreview,
            this.labTips,
            this.toolStripSeparator7,
            this.btn_softkeyboard,
            this.toolStripSeparator8,
            this.targetComboBox});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1180, 33);
            this.toolStrip1.TabIndex = 17;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.AutoSize = false;
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new System.Drawing.Size(11, 22);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::Elderel.ResourceLib.Resource.SaveImage;
            this.btnSave.Size = new System.Drawing.Size(23, 30);
            this.btnSave.Name = "btnSave";
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnSave.ToolTipText = global::Elderel.ResourceLib.Resource.wdSave;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = false;
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 30);
            this.label2.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label2.Text = global::Elderel.ResourceLib.Resource.wdResolution;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.Visible = false;
            // 
            // cbxResolution
            // 
            this.cbxResolution.DisplayMember = global::Elderel.ResourceLib.Resource.tips1CheckManagePlayer;
            this.cbxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxResolution.FormattingEnabled = false;
            this.cbxResolution.Name = "cbxResolution";
            this.cbxResolution.Size = new System.Drawing.Size(90, 30);
            this.cbxResolution.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.cbxResolution.ValueMember = global::Elderel.ResourceLib.Resource.tips1CheckManagePlayer;
            this.cbxResolution.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // lblSceneName
            // 
            this.lblSceneName.AutoSize = false;
            this.lblSceneName.Name = "lblSceneName";
            this.lblSceneName.Size = new System.Drawing.Size(135, 30);
            this.lblSceneName.Text = global::Elderel.ResourceLib.Resource.tipsSceneName;
            this.lblSceneName.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lblSceneName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblSceneName.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            // 
            // txtSceneName
            // 
            this.txtSceneName.AutoSize = false;
            this.txtSceneName.Name = "txtSceneName";
            this.txtSceneName.Size = new System.Drawing.Size(120, 22);
            this.txtSceneName.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            // 
            // lblPlayTime
            // 
            this.lblPlayTime.AutoSize = false;
            this.lblPlayTime.Name = "lblPlayTime";
            this.lblPlayTime.Size = new System.Drawing.Size(75, 30);
            this.lblPlayTime.Text = "  " + global::Elderel.ResourceLib.Resource.wdPlayDuration;
            this.lblPlayTime.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lblPlayTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblmiao
            // 
            this.lblmiao.AutoSize = false;
            this.lblmiao.Name = "lblmiao";
            this.lblmiao.Size = new System.Drawing.Size(20, 30);
            this.lblmiao.Text = global::Elderel.ResourceLib.Resource.wdSec;
            this.lblmiao.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            // 
            // toolStripCheckBox3
            // 
            this.toolStripCheckBox3.Checked = false;
            this.toolStripCheckBox3.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.toolStripCheckBox3.Name = "toolStripCheckBox3";
            this.toolStripCheckBox3.Size = new System.Drawing.Size(75, 30);
            this.toolStripCheckBox3.Text = global::Elderel.ResourceLib.Resource.wdBGMusic;
            this.toolStripCheckBox3.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
            this.toolStripSeparator4.Visible = false;
            // 
            // btnNew
            // 
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(23, 30);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 33);
            // 
            // btn_back
            // 
            this.btn_back.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btn_back.Name = "btn_back";
            this.btn_back.Size = new System.Drawing.Size(75, 30);
            this.btn_back.Text = global::Elderel.ResourceLib.Resource.wdBack;
            this.btn_back.Visible = false;
            this.btn_back.Click += new System.EventHandler(this.btn_back_Click);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Size = new System.Drawing.Size(75, 30);
            this.btnSaveAll.Text = global::Elderel.ResourceLib.Resource.tipsGenerateContent; 
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // btnPublish
            // 
            this.btnPublish.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(84)))), ((int)(((byte)(0)))));
            this.btnPublish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPublish.BackgroundImage = global::Elderel.ResourceLib.Resource.send;
            this.btnPublish.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.Size = new System.Drawing.Size(123, 28);
            this.btnPublish.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 12F);
            this.btnPublish.Text = global::Elderel.ResourceLib.Resource.tipsPublishEx;
            this.btnPublish.ToolTipText = global::Elderel.ResourceLib.Resource.tipsClickPublish;
            this.btnPublish.LostFocus += new System.EventHandler(this.btnPublish_LostFocus);
            this.btnPublish.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPublish_Paint);
            this.btnPublish.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPublish_MouseDown);
            this.btnPublish.MouseEnter += new System.EventHandler(this.btnPublish_MouseEnter);
            this.btnPublish.MouseLeave += new System.EventHandler(this.btnPublish_MouseLeave);
            this.btnPublish.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPublish_MouseUp);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 33);
            // 
            // btnPreview
            // 
            this.btnPreview.Image = global::Elderel.ResourceLib.Resource.editor_preview;
            this.btnPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnPreview.Margin = new System.Windows.Forms.Padding(0);
            this.btnPreview.Padding = new System.Windows.Forms.Padding(0);
            this.btnPreview.Size = new System.Drawing.Size(86, 32);
            this.btnPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.btnPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btnPreview.Text = "  " + global::Elderel.ResourceLib.Resource.wdPreview;
            this.btnPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.btnPreview.AutoSize = false;
            this.btnPreview.ToolTipText = global::Elderel.ResourceLib.Resource.wdPreview;
            // 
            // labTips
            // 
            this.labTips.BackColor = System.Drawing.Color.Transparent;
            this.labTips.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.labTips.Name = "labTips";
            this.labTips.Size = new System.Drawing.Size(100, 22);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 33);
            // 
            // btn_softkeyboard
            // 

            this.btn_softkeyboard.BackgroundImage = global::Elderel.ResourceLib.Resource.KeyboardImage;
            this.btn_softkeyboard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_softkeyboard.Name = "btn_softkeyboard";
            this.btn_softkeyboard.Size = new System.Drawing.Size(50, 50);
            this.btn_softkeyboard.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btn_softkeyboard.ToolTipText = global::Elderel.ResourceLib.Resource.wdSoftKB;
            this.btn_softkeyboard.AutoToolTip = true;
            this.btn_softkeyboard.Click += new System.EventHandler(this.btn_softkeyboard_Click);
            // 
            // btn_layer
            // 
            this.btn_layer.BackgroundImage = global::Elderel.ResourceLib.Resource.editor_open_layer;
            this.btn_layer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_layer.Location = new System.Drawing.Point(4, 4);
            this.btn_layer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.btn_layer.Name = "btn_layer";
            this.btn_layer.Size = new System.Drawing.Size(44, 31);
            this.btn_layer.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btn_layer.Tag = false;
            this.btn_layer.Text = string.Empty;
            this.btn_layer.Click += new System.EventHandler(this.StartLayer);
            this.btn_layer.MouseEnter += new System.EventHandler(this.btn_layer_Enter);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 33);
            // 
            // targetComboBox
            // 
            this.targetComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.targetComboBox.Name = "targetComboBox";
            this.targetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.targetComboBox.Size = new System.Drawing.Size(75, 32);
            this.targetComboBox.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.targetComboBox.ToolTipText = "终端平台";
            this.targetComboBox.SelectedIndexChanged += new System.EventHandler(this.targetComboBox_SelectedIndexChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.auto_fontComboBox,
            this.auto_fontSizeComboBox});
            this.toolStrip2.Location = new System.Drawing.Point(0, 33);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Size = new System.Drawing.Size(1180, 25);
            this.toolStrip2.TabIndex = 18;

            // 
            // typesetToolStrip
            // 
            this.typesetToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.typesetToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomTextHost,
            this.zoomScrollHost,
            this.topLayer,
            this.upLayer,
            this.downLayer,
            this.bottomLayer});
            this.typesetToolStrip.Location = new System.Drawing.Point(0, 58);
            this.typesetToolStrip.Name = "typesetToolStrip";
            this.typesetToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.typesetToolStrip.Size = new System.Drawing.Size(1180, 25);
            this.typesetToolStrip.AutoSize = false;
            this.typesetToolStrip.TabIndex = 19;
            // 
            // upLayer
            // 
            this.upLayer.Image = global::Elderel.ResourceLib.Resource.forward1;
            this.upLayer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.upLayer.Name = "upLayer";
            this.upLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.upLayer.ToolTipText = global::Elderel.ResourceLib.Resource.tipsMoveUp;
            this.upLayer.Click += new System.EventHandler(this.auto_forwardToolStripMenuItem_Click);
            this.upLayer.MouseEnter += new System.EventHandler(MouseHand);
            this.upLayer.MouseLeave += new System.EventHandler(MouseDefault);

            //
            // downLayer
            //
            this.downLayer.Image = global::Elderel.ResourceLib.Resource.backward1;
            this.downLayer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.downLayer.Name = "downLayer";
            this.downLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.downLayer.ToolTipText = global::Elderel.ResourceLib.Resource.tipsMoveDown;
            this.downLayer.Click += new System.EventHandler(this.auto_backwardToolStripMenuItem_Click);
            this.downLayer.MouseEnter += new System.EventHandler(MouseHand);
            this.downLayer.MouseLeave += new System.EventHandler(MouseDefault);

            //
            // topLayer
            //
            this.topLayer.Image = global::Elderel.ResourceLib.Resource.topmost;
            this.topLayer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.topLayer.Name = "topLayer";
            this.topLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.topLayer.ToolTipText = global::Elderel.ResourceLib.Resource.tipsMoveTop;
            this.topLayer.Click += new System.EventHandler(this.auto_topToolStripMenuItem_Click);
            this.topLayer.MouseEnter += new System.EventHandler(MouseHand);
            this.topLayer.MouseLeave += new System.EventHandler(MouseDefault);

            //
            // bottomLayer
            //
            this.bottomLayer.Image = global::Elderel.ResourceLib.Resource.bottommost;
            this.bottomLayer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bottomLayer.Name = "bottomLayer";
            this.bottomLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bottomLayer.ToolTipText = global::Elderel.ResourceLib.Resource.tipsMoveBottom;
            this.bottomLayer.Click += new System.EventHandler(this.auto_bottomToolStripMenuItem_Click);
            this.bottomLayer.MouseEnter += new System.EventHandler(MouseHand);
            this.bottomLayer.MouseLeave += new System.EventHandler(MouseDefault);
            //
            // zoomText
            //
            this.zoomText.Name = "zoomText";
            this.zoomText.Size = new System.Drawing.Size(40, 20);
            this.zoomText.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 8F);
            this.zoomText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zoomText_KeyDown);
            this.zoomText.LostFocus += new System.EventHandler(this.zoomText_LostFocus);
            this.zoomText.MaxLength = 3;
            this.zoomText.Text = "100";
            this.zoomText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            //
            // zoomTextHost
            //
            this.zoomTextHost.AutoSize = false;
            this.zoomTextHost.Name = "zoomTextHost";
            this.zoomTextHost.Size = new System.Drawing.Size(40, 33);
            //
            // zoomScroll
            //
            this.zoomScroll.Minimum = 20;
            this.zoomScroll.Name = "zoomScroll";
            this.zoomScroll.Size = new System.Drawing.Size(200, 22);
            this.zoomScroll.MinimumSize = new System.Drawing.Size(200, 22);
            this.zoomScroll.MaximumSize = new System.Drawing.Size(200, 22);
            this.zoomScroll.Value = 100;
            this.zoomScroll.Maximum = 200 + this.zoomScroll.LargeChange - 1;
            //
            // zoomScrollHost
            //
            this.zoomScrollHost.AutoSize = false;
            this.zoomScrollHost.Name = "zoomScrollHost";
            this.zoomScrollHost.Size = new System.Drawing.Size(200, 33);
            this.zoomScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.zoomScroll_Scroll);
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(11, 22);
            //
            // auto_fontComboBox
            //
            this.auto_fontComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.auto_fontComboBox.Name = "auto_fontComboBox";
            this.auto_fontComboBox.Size = new System.Drawing.Size(121, 25);
            this.auto_fontComboBox.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_fontComboBox.ToolTipText = global::Elderel.ResourceLib.Resource.wdFont;
            //
            // auto_fontSizeComboBox
            //
            this.auto_fontSizeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.auto_fontSizeComboBox.Name = "auto_fontSizeComboBox";
            this.auto_fontSizeComboBox.Size = new System.Drawing.Size(75, 25);
            this.auto_fontSizeComboBox.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_fontSizeComboBox.ToolTipText = global::Elderel.ResourceLib.Resource.wdFontSize;
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.first_toolStripSeparator6,
            this.auto_cutToolStripMenuItem1,
            this.auto_copyToolStripMenuItem2,
            this.auto_pasteToolStripMenuItem3,
            this.auto_deleteToolStripMenuItem,
            this.auto_cleanBackgroundToolStripMenuItem,
            this.auto_toolStripSeparator7,
            this.auto_topToolStripMenuItem,
            this.auto_forwardToolStripMenuItem,
            this.auto_backwardToolStripMenuItem,
            this.auto_bottomToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 170);
            //
            // first_toolStripSeparator6
            // 

            this.first_toolStripSeparator6.Name = "first_toolStripSeparator6";
            this.first_toolStripSeparator6.Size = new System.Drawing.Size(121, 6);
            // 
            // auto_cutToolStripMenuItem1
            // 

            this.auto_cutToolStripMenuItem1.Name = "auto_cutToolStripMenuItem1";
            this.auto_cutToolStripMenuItem1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_cutToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.auto_cutToolStripMenuItem1.Text = global::Elderel.ResourceLib.Resource.wdCut;
            this.auto_cutToolStripMenuItem1.Click += new System.EventHandler(this.auto_cutToolStripMenuItem1_Click);
            // 
            // auto_copyToolStripMenuItem2
            // 
            this.auto_copyToolStripMenuItem2.Name = "auto_copyToolStripMenuItem2";
            this.auto_copyToolStripMenuItem2.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_copyToolStripMenuItem2.Size = new System.Drawing.Size(124, 22);
            this.auto_copyToolStripMenuItem2.Text = global::Elderel.ResourceLib.Resource.wdCopy;
            this.auto_copyToolStripMenuItem2.Click += new System.EventHandler(this.auto_copyToolStripMenuItem2_Click);
            // 
            // auto_pasteToolStripMenuItem3
            // 
            this.auto_pasteToolStripMenuItem3.Name = "auto_pasteToolStripMenuItem3";
            this.auto_pasteToolStripMenuItem3.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_pasteToolStripMenuItem3.Size = new System.Drawing.Size(124, 22);
            this.auto_pasteToolStripMenuItem3.Text = global::Elderel.ResourceLib.Resource.wdPaste;
            this.auto_pasteToolStripMenuItem3.Click += new System.EventHandler(this.auto_pasteToolStripMenuItem3_Click);
            // 
            // auto_deleteToolStripMenuItem
            // 
            this.auto_deleteToolStripMenuItem.Name = "auto_deleteToolStripMenuItem";
            this.auto_deleteToolStripMenuItem.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_deleteToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.auto_deleteToolStripMenuItem.Text = global::Elderel.ResourceLib.Resource.wdDelete;
            this.auto_deleteToolStripMenuItem.Click += new System.EventHandler(this.auto_deleteToolStripMenuItem_Click);
            // 
            // auto_cleanBackgroundToolStripMenuItem
            // 
            this.auto_cleanBackgroundToolStripMenuItem.Name = "auto_cleanBackgroundToolStripMenuItem";
            this.auto_cleanBackgroundToolStripMenuItem.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_cleanBackgroundToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.auto_cleanBackgroundToolStripMenuItem.Text = global::Elderel.ResourceLib.Resource.tipsResetBgImage;
            this.auto_cleanBackgroundToolStripMenuItem.Click += new System.EventHandler(this.auto_cleanBackgroundToolStripMenuItem_Click);
            // 
            // auto_toolStripSeparator7
            // 
            this.auto_toolStripSeparator7.Name = "auto_toolStripSeparator7";
            this.auto_toolStripSeparator7.Size = new System.Drawing.Size(121, 6);
            // 
            // auto_forwardToolStripMenuItem
            // 
            this.auto_forwardToolStripMenuItem.Enabled = false;
            this.auto_forwardToolStripMenuItem.Name = "auto_forwardToolStripMenuItem";
            this.auto_forwardToolStripMenuItem.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_forwardToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.auto_forwardToolStripMenuItem.Text = global::Elderel.ResourceLib.Resource.tipsMoveUp;
            this.auto_forwardToolStripMenuItem.Click += new System.EventHandler(this.auto_forwardToolStripMenuItem_Click);
            // 
            // auto_backwardToolStripMenuItem
            // 
            this.auto_backwardToolStripMenuItem.Enabled = false;
            this.auto_backwardToolStripMenuItem.Name = "auto_backwardToolStripMenuItem";
            this.auto_backwardToolStripMenuItem.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_backwardToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.auto_backwardToolStripMenuItem.Text = global::Elderel.ResourceLib.Resource.tipsMoveDown;
            this.auto_backwardToolStripMenuItem.Click += new System.EventHandler(this.auto_backwardToolStripMenuItem_Click);
            // 
            // auto_topToolStripMenuItem
            // 
            this.auto_topToolStripMenuItem.Enabled = false;
            this.auto_topToolStripMenuItem.Name = "auto_topToolStripMenuItem";
            this.auto_topToolStripMenuItem.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_topToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.auto_topToolStripMenuItem.Text = global::Elderel.ResourceLib.Resource.tipsMoveTop;
            this.auto_topToolStripMenuItem.Click += new System.EventHandler(this.auto_topToolStripMenuItem_Click);
            // 
            // auto_bottomToolStripMenuItem
            // 
            this.auto_bottomToolStripMenuItem.Enabled = false;
            this.auto_bottomToolStripMenuItem.Name = "auto_bottomToolStripMenuItem";
            this.auto_bottomToolStripMenuItem.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.auto_bottomToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.auto_bottomToolStripMenuItem.Text = global::Elderel.ResourceLib.Resource.tipsMoveBottom;
            this.auto_bottomToolStripMenuItem.Click += new System.EventHandler(this.auto_bottomToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.label_end);
            this.panel1.Controls.Add(this.webBrowser);
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(0, 119);
            this.panel1.Name = "panel1";
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel1.Size = new System.Drawing.Size(1180, 618);
            this.panel1.TabIndex = 19;
            // 
            // label_end
            // 
            this.label_end.Location = new System.Drawing.Point(3, 215);
            this.label_end.Name = "label_end";
            this.label_end.Size = new System.Drawing.Size(0, 12);
            this.label_end.TabIndex = 18;
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 1);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(0, 2, 0, 15);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(124, 140);
            this.webBrowser.TabIndex = 17;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusTitle});
            this.statusStrip1.Location = new System.Drawing.Point(0, 737);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1180, 22);
            this.statusStrip1.TabIndex = 20;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusTitle
            // 
            this.statusTitle.Name = "statusTitle";
            this.statusTitle.Size = new System.Drawing.Size(0, 17);
            // 
            // tl_scene
            // 
            this.tl_scene.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 424F));
            this.tl_scene.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tl_scene.BackgroundImage = global::Elderel.ResourceLib.Resource.bg_blue;
            this.tl_scene.ColumnCount = 2;
            this.tl_scene.Location = new System.Drawing.Point(0, 83);
            this.tl_scene.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tl_scene.Name = "tl_scene";
            this.tl_scene.RowCount = 1;
            this.tl_scene.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tl_scene.Size = new System.Drawing.Size(1180, 39);
            this.tl_scene.TabIndex = 19;
            this.tl_scene.Dock = System.Windows.Forms.DockStyle.Top;
            this.tl_scene.Controls.Add(this.panel_scenepro, 0, 0);
            this.tl_scene.Controls.Add(this.flowLP_scene, 1, 0);
            // 
            // flowLP_scene
            // 
            this.flowLP_scene.BackColor = System.Drawing.Color.Transparent;
            this.flowLP_scene.Controls.Add(this.toolStrip_Scenes);
            this.flowLP_scene.Controls.Add(this.panel2);
            this.flowLP_scene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLP_scene.Location = new System.Drawing.Point(424, 0);
            this.flowLP_scene.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.flowLP_scene.Name = "flowLP_scene";
            this.flowLP_scene.Size = new System.Drawing.Size(880, 39);
            this.flowLP_scene.TabIndex = 19;
            // 
            // toolStrip_Scenes
            // 
            this.toolStrip_Scenes.BackgroundImage = global::Elderel.ResourceLib.Resource.bg_blue;
            this.toolStrip_Scenes.Name = "toolStrip_Scenes";
            this.toolStrip_Scenes.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Scenes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip_Scenes.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.toolStrip_Scenes.Size = new System.Drawing.Size(102, 46);
            this.toolStrip_Scenes.TabIndex = 0;
            this.toolStrip_Scenes.Text = "toolStrip1";
            this.toolStrip_Scenes.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.toolStrip_Scenes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Scenes.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip_Scenes.MaximumSize = new System.Drawing.Size(560, 0);
            this.toolStrip_Scenes.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_Scenes.GripMargin = new System.Windows.Forms.Padding(0);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.btn_Add);
            this.panel2.Location = new System.Drawing.Point(105, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(30, 40);
            this.panel2.TabIndex = 19;
            // 
            // btn_Add
            // 
            this.btn_Add.BackgroundImage = global::Elderel.ResourceLib.Resource.editor_add_screen;
            this.btn_Add.FlatAppearance.BorderSize = 0;
            this.btn_Add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Add.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btn_Add.Location = new System.Drawing.Point(0, 5);
            this.btn_Add.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.btn_Add.Name = "btn_Add";

            this.btn_Add.Size = new System.Drawing.Size(25, 25);
            this.btn_Add.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Add.TabIndex = 8;
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            this.btn_Add.MouseLeave += new System.EventHandler(this.btn_Add_MouseLeave);
            this.btn_Add.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btn_Add_MouseMove);
            // 
            // panel_scenepro
            // 
            this.panel_scenepro.BackColor = System.Drawing.Color.Transparent;
            this.panel_scenepro.Controls.Add(this.btn_Forward);
            this.panel_scenepro.Controls.Add(this.btn_Backward);
            this.panel_scenepro.Controls.Add(this.panel_scene_info);
            this.panel_scenepro.Controls.Add(this.btn_layer);
            this.panel_scenepro.Location = new System.Drawing.Point(0, 0);
            this.panel_scenepro.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel_scenepro.Name = "panel_scenepro";
            this.panel_scenepro.Size = new System.Drawing.Size(424, 39);
            this.panel_scenepro.TabIndex = 21;
            // 
            // btn_Forward
            // 
            this.btn_Forward.BackgroundImage = global::Elderel.ResourceLib.Resource.editor_left;
            this.btn_Forward.FlatAppearance.BorderSize = 0;
            this.btn_Forward.Location = new System.Drawing.Point(339, 8);
            this.btn_Forward.Name = "btn_Forward";
            this.btn_Forward.Size = new System.Drawing.Size(34, 22);
            this.btn_Forward.TabIndex = 12;
            this.btn_Forward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Forward.UseVisualStyleBackColor = true;
            this.btn_Forward.Click += new System.EventHandler(this.btn_Forward_Click);
            this.btn_Forward.MouseLeave += new System.EventHandler(this.btn_Forward_MouseLeave);
            this.btn_Forward.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btn_Forward_MouseMove);
            // 
            // btn_Backward
            // 
            this.btn_Backward.BackgroundImage = global::Elderel.ResourceLib.Resource.editor_rigth;
            this.btn_Backward.FlatAppearance.BorderSize = 0;
            this.btn_Backward.Location = new System.Drawing.Point(379, 8);
            this.btn_Backward.Name = "btn_Backward";
            this.btn_Backward.Size = new System.Drawing.Size(34, 22);
            this.btn_Backward.TabIndex = 13;
            this.btn_Backward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Backward.UseVisualStyleBackColor = true;
            this.btn_Backward.Click += new System.EventHandler(this.btn_Backward_Click);
            this.btn_Backward.MouseLeave += new System.EventHandler(this.btn_Backward_MouseLeave);
            this.btn_Backward.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btn_Backward_MouseMove);
            // 
            // panel_scene_info
            // 
            this.panel_scene_info.BackgroundImage = global::Elderel.ResourceLib.Resource.blue_panel_bg;
            this.panel_scene_info.Controls.Add(this.lbl_scene);
            this.panel_scene_info.Controls.Add(this.lbl_playTime);
            this.panel_scene_info.Controls.Add(this.txtBox_Name);
            this.panel_scene_info.Controls.Add(this.txtBox_Sec);
            this.panel_scene_info.Controls.Add(this.lbl_sec);
            this.panel_scene_info.Controls.Add(this.btn_Del);
            this.panel_scene_info.Location = new System.Drawing.Point(48, 4);
            this.panel_scene_info.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel_scene_info.Name = "panel_scene_info";
            this.panel_scene_info.Size = new System.Drawing.Size(279, 32);
            this.panel_scene_info.TabIndex = 20;
            // 
            // lbl_scene
            // 
            this.lbl_scene.Name = "lbl_scene";
            this.lbl_scene.Location = new System.Drawing.Point(2, 10);
            this.lbl_scene.Size = new System.Drawing.Size(58, 12);
            this.lbl_scene.TabIndex = 6;
            this.lbl_scene.Text = global::Elderel.ResourceLib.Resource.wdCurrentScene;
            this.lbl_scene.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 8F);
            this.lbl_scene.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_scene.AutoSize = false;
            // 
            // lbl_playTime
            // 
            this.lbl_playTime.Name = "lbl_playTime";
            this.lbl_playTime.Location = new System.Drawing.Point(150, 10);
            this.lbl_playTime.Size = new System.Drawing.Size(58, 12);
            this.lbl_playTime.TabIndex = 8;
            this.lbl_playTime.Text = global::Elderel.ResourceLib.Resource.wdPlayDuration;
            this.lbl_playTime.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 8F);
            this.lbl_playTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_playTime.AutoSize = false;
            // 
            // txtBox_Name
            // 
            this.txtBox_Name.Name = "txtBox_Name";
            this.txtBox_Name.Location = new System.Drawing.Point(63, 6);
            this.txtBox_Name.Size = new System.Drawing.Size(65, 21);
            this.txtBox_Name.TabIndex = 7;
            this.txtBox_Name.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 8F);
            // 
            // txtBox_Sec
            // 
            this.txtBox_Sec.Name = "txtBox_Sec";
            this.txtBox_Sec.Location = new System.Drawing.Point(210, 6);
            this.txtBox_Sec.Size = new System.Drawing.Size(37, 21);
            this.txtBox_Sec.TabIndex = 9;
            this.txtBox_Sec.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 8F);
            this.txtBox_Sec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_Sec_KeyPress);
            // 
            // lbl_sec
            // 
            this.lbl_sec.Name = "lbl_sec";
            this.lbl_sec.Location = new System.Drawing.Point(247, 10);
            this.lbl_sec.Size = new System.Drawing.Size(20, 12);
            this.lbl_sec.TabIndex = 10;
            this.lbl_sec.Text = global::Elderel.ResourceLib.Resource.wdSec;
            this.lbl_sec.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 8F);
            // 
            // btn_Del
            // 
            this.btn_Del.BackgroundImage = global::Elderel.ResourceLib.Resource.del;
            this.btn_Del.Name = "btn_Del";
            this.btn_Del.Location = new System.Drawing.Point(131, 6);
            this.btn_Del.FlatAppearance.BorderSize = 0;
            this.btn_Del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Del.Size = new System.Drawing.Size(20, 20);
            this.btn_Del.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Del.TabIndex = 11;
            this.btn_Del.UseVisualStyleBackColor = true;
            this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            this.btn_Del.MouseLeave += new System.EventHandler(this.btn_Del_MouseLeave);
            this.btn_Del.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btn_Del_MouseMove);
            // 
            // lkll_Lost
            // 
            this.lkll_Lost.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkll_Lost.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.lkll_Lost.Name = "lkll_Lost";
            this.lkll_Lost.Location = new System.Drawing.Point(1086, 36);
            this.lkll_Lost.Size = new System.Drawing.Size(75, 18);
            this.lkll_Lost.TabIndex = 21;
            this.lkll_Lost.TabStop = true;
            this.lkll_Lost.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lkll_Lost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lkll_Lost.Text = Elderel.ResourceLib.Resource.tipsMissingFile;
            this.lkll_Lost.Visible = false;
            this.lkll_Lost.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkll_Lost_LinkClicked);
            // 
            // EditorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);

            this.ClientSize = new System.Drawing.Size(1180, 759);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tl_scene);
            this.Controls.Add(this.typesetToolStrip);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.lkll_Lost);
            this.MaximizeBox = false;
            this.Name = "EditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::Elderel.ResourceLib.Resource.wdContentEditor;
            this.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.Icon = global::Elderel.ResourceLib.Resource.newmicon;
            this.ShowIcon = true;
            this.Load += new System.EventHandler(this.EditorForm_Load);
            this.Shown += new System.EventHandler(this.EditorForm_Shown);
            this.SizeChanged += new System.EventHandler(this.EditorForm_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.typesetToolStrip.ResumeLayout(false);
            this.typesetToolStrip.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tl_scene.ResumeLayout(false);
            this.flowLP_scene.ResumeLayout(false);
            this.flowLP_scene.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel_scenepro.ResumeLayout(false);
            this.panel_scene_info.ResumeLayout(false);
            this.panel_scene_info.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion




    }
}
