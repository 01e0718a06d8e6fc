/*
 * Lets the user pick several images from the resource panel, put them in order, and give each one
 * a title, a note and a link, then writes the result into an ImageComponent. Picking images puts
 * the panel's '*'-joined path string into txtImagesSrc, and its TextChanged handler rebuilds the
 * order list and adds one Img3DStruc entry to fImg3Ds for each new file name. fSelectedImg3dStruc
 * marks the entry that the title, note and link boxes belong to. ChangeImg3DStruc copies the boxes
 * back into that entry, so it has to run before the marker moves to another image. On confirm, the
 * final list is rebuilt in list box order with numbered Ids, the paths are joined into
 * Component.FilePath, and the display size and interval are read before the dialog closes with OK.
 */
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.ResourceLib;
using Elderel.controllerLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ComboBox = System.Windows.Forms.ComboBox;

namespace Elderel._3DImage
{
    /// <summary>
    /// 3D图片新元件窗口
    /// </summary>
    public class _3DImageForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblTime;
        /// <summary>
        /// Hidden in the designer, yet btnSubmit_Click still reads it, so the interval comes from
        /// its default text "9" unless Text is set from outside this public field. MaxLength 2
        /// limits typed input to two characters.
        /// </summary>
        public System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label lblUnit;
        private Label lblWidth;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnSubmit;
        private OpenFileDialog openFileDialog1;
        private TabControl tabControl1;
        private TabPage resourceTab;
        private ResourcePanel resourcePanel1;
        private Button btnImagesSrc;
        /// <summary>
        /// Hidden, but it carries the '*'-separated path string, and every change to its Text
        /// rebuilds the order list through txtImagesSrc_TextChanged.
        /// </summary>
        public TextBox txtImagesSrc;
        private Label lblImagesSrc;
        /// <summary>
        /// Each item is a ListItem whose Value is the full path and whose Display is the file name
        /// without extension. The item order here sets both the FilePath order and the Id values.
        /// </summary>
        private ListBox lstbxOrder;
        private Button btnDown;
        private Button btnUp;
        private Button btnCancel;
        /// <summary>
        /// Read only when DisplayMode is Customize. The default is 600 and MaxLength allows at most
        /// four characters.
        /// </summary>
        private TextBox txtWidth;
        private TextBox txtHeight;
        private Panel pan_type;
        private Panel panel1;
        private RadioButton rbCustomize;
        private RadioButton rbFullScreen;
        public RadioButton rbQiang;
        public RadioButton rbJinZT;
        public RadioButton rbQiu;
        public TextBox txt_title;
        private Label lal_title;
        private Panel panel2;
        public TextBox txt_note;
        private Label lal_note;
        private Label lal_link;
        /// <summary>
        /// A DropDownList filled by BindSceneInfo. Item Values are full scene paths under the
        /// startup folder, and index 0 is the placeholder with an empty value.
        /// </summary>
        private ComboBox coBox_scene;
        /// <summary>
        /// Holds the web address used when rad_web is checked, and ChangeImg3DStruc stores its
        /// trimmed text as the Url.
        /// </summary>
        public TextBox txt_url;
        private RadioButton rad_web;
        /// <summary>
        /// This pair decides the link type that ChangeImg3DStruc writes: "0" with the combo's value
        /// when rad_scene is checked, otherwise "1" with the text of txt_url.
        /// </summary>
        private RadioButton rad_scene;
        private Label lal_3Dtype;
        /// <summary>
        /// Holds the width and height boxes, which the mode handlers show only in Customize mode.
        /// </summary>
        private Panel panel_wh;

        #region 基本功能
        private string fImg3DItem_Url;
        /// <summary>
        /// Built by ProcessImgInfo on submit, in list box order. Until then it is null, or an empty
        /// list once FinalImg3Ds has been read.
        /// </summary>
        private List<Img3DStruc> fFinalImg3Ds;
        
        /// <summary>
        /// The chosen images in list box order, each carrying its Id, title, note and link as they
        /// stood at submit.
        /// </summary>
        public List<Img3DStruc> FinalImg3Ds
        {
            get
            {
                // Never returns null. ProcessImgInfo replaces the list on each submit.
                if (fFinalImg3Ds == null)
                {
                    fFinalImg3Ds = new List<Img3DStruc>();
                }
                return fFinalImg3Ds;
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTime = new System.Windows.Forms.Label();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.resourceTab = new System.Windows.Forms.TabPage();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lstbxOrder = new System.Windows.Forms.ListBox();
            this.btnImagesSrc = new System.Windows.Forms.Button();
            this.txtImagesSrc = new System.Windows.Forms.TextBox();
            this.lblImagesSrc = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbQiang = new System.Windows.Forms.RadioButton();
            this.rbJinZT = new System.Windows.Forms.RadioButton();
            this.rbQiu = new System.Windows.Forms.RadioButton();
            this.pan_type = new System.Windows.Forms.Panel();
            this.lal_3Dtype = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.txt_title = new System.Windows.Forms.TextBox();
            this.lal_title = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rad_web = new System.Windows.Forms.RadioButton();
            this.rad_scene = new System.Windows.Forms.RadioButton();
            this.txt_url = new System.Windows.Forms.TextBox();
            this.coBox_scene = new System.Windows.Forms.ComboBox();
            this.lal_link = new System.Windows.Forms.Label();
            this.txt_note = new System.Windows.Forms.TextBox();
            this.lal_note = new System.Windows.Forms.Label();
            this.resourcePanel1 = new Elderel.controllerLibrary.ResourcePanel();
            this.panel_wh = new System.Windows.Forms.Panel();
            this.tabControl1.SuspendLayout();
            this.resourceTab.SuspendLayout();
            this.pan_type.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel_wh.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lblTime.Location = new System.Drawing.Point(398, 377);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(87, 12);
            this.lblTime.TabIndex = 3;
            this.lblTime.Text = Resource.wdChangingTime;
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblTime.Visible = false;
            // 
            // txtTime
            // 
            this.txtTime.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txtTime.Location = new System.Drawing.Point(487, 374);
            this.txtTime.MaxLength = 2;
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(32, 21);
            this.txtTime.TabIndex = 4;
            this.txtTime.Text = "9";
            this.txtTime.Visible = false;
            // 
            // lblUnit
            // 
            this.lblUnit.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lblUnit.Location = new System.Drawing.Point(521, 378);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(25, 25);
            this.lblUnit.TabIndex = 5;
            this.lblUnit.Text = Resource.wdSecond;
            this.lblUnit.Visible = false;
            // 
            // lblWidth
            // 
            this.lblWidth.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lblWidth.Location = new System.Drawing.Point(-3, 3);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(48, 12);
            this.lblWidth.TabIndex = 6;
            this.lblWidth.Text = Resource.wdWidth;
            this.lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWidth
            // 
            this.txtWidth.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txtWidth.Location = new System.Drawing.Point(45, 0);
            this.txtWidth.MaxLength = 4;
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(43, 21);
            this.txtWidth.TabIndex = 7;
            this.txtWidth.Text = "600";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.label1.Location = new System.Drawing.Point(80, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 25);
            this.label1.TabIndex = 8;
            this.label1.Text = "px";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.label2.Location = new System.Drawing.Point(99, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = Resource.wdHeight;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtHeight
            // 
            this.txtHeight.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txtHeight.Location = new System.Drawing.Point(147, 0);
            this.txtHeight.MaxLength = 4;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(43, 21);
            this.txtHeight.TabIndex = 10;
            this.txtHeight.Text = "400";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.label3.Location = new System.Drawing.Point(181, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 25);
            this.label3.TabIndex = 11;
            this.label3.Text = "px";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.btnSubmit.Location = new System.Drawing.Point(552, 374);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 12;
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Title = Resource.wdSelectImg;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.resourceTab);
            this.tabControl1.Location = new System.Drawing.Point(2, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(560, 327);
            this.tabControl1.TabIndex = 13;
            // 
            // resourceTab
            // 
            this.resourceTab.Controls.Add(this.resourcePanel1);
            this.resourceTab.Font = new System.Drawing.Font(Resource.wdSongTi, 10.5F);
            this.resourceTab.Location = new System.Drawing.Point(4, 22);
            this.resourceTab.Name = "resourceTab";
            this.resourceTab.Padding = new System.Windows.Forms.Padding(3);
            this.resourceTab.Size = new System.Drawing.Size(552, 301);
            this.resourceTab.TabIndex = 0;
            this.resourceTab.Text = Resource.wdResource;
            this.resourceTab.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = Resource.btnDown;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Location = new System.Drawing.Point(3, 47);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(39, 39);
            this.btnDown.TabIndex = 2;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImage = Resource.btnUp;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Location = new System.Drawing.Point(3, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(39, 39);
            this.btnUp.TabIndex = 1;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lstbxOrder
            // 
            this.lstbxOrder.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lstbxOrder.FormattingEnabled = true;
            this.lstbxOrder.ItemHeight = 12;
            this.lstbxOrder.Location = new System.Drawing.Point(576, 22);
            this.lstbxOrder.Name = "lstbxOrder";
            this.lstbxOrder.Size = new System.Drawing.Size(137, 304);
            this.lstbxOrder.TabIndex = 0;
            this.lstbxOrder.Click += new System.EventHandler(this.lstbxOrder_Click);
            this.lstbxOrder.SelectedIndexChanged += new System.EventHandler(this.lstbxOrder_SelectedIndexChanged);
            // 
            // btnImagesSrc
            // 
            this.btnImagesSrc.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.btnImagesSrc.Location = new System.Drawing.Point(691, 344);
            this.btnImagesSrc.Name = "btnImagesSrc";
            this.btnImagesSrc.Size = new System.Drawing.Size(75, 23);
            this.btnImagesSrc.TabIndex = 8;
            this.btnImagesSrc.Text = Resource.wdLocalImage;
            this.btnImagesSrc.UseVisualStyleBackColor = true;
            this.btnImagesSrc.Visible = false;
            // 
            // txtImagesSrc
            // 
            this.txtImagesSrc.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txtImagesSrc.Location = new System.Drawing.Point(400, 329);
            this.txtImagesSrc.Name = "txtImagesSrc";
            this.txtImagesSrc.Size = new System.Drawing.Size(358, 21);
            this.txtImagesSrc.TabIndex = 7;
            this.txtImagesSrc.Visible = false;
            this.txtImagesSrc.TextChanged += new System.EventHandler(this.txtImagesSrc_TextChanged);
            // 
            // lblImagesSrc
            // 
            this.lblImagesSrc.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lblImagesSrc.Location = new System.Drawing.Point(326, 333);
            this.lblImagesSrc.Name = "lblImagesSrc";
            this.lblImagesSrc.Size = new System.Drawing.Size(73, 12);
            this.lblImagesSrc.TabIndex = 6;
            this.lblImagesSrc.Text = Resource.wdImageSource;
            this.lblImagesSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblImagesSrc.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.btnCancel.Location = new System.Drawing.Point(638, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rbQiang
            // 
            this.rbQiang.Checked = true;
            this.rbQiang.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.rbQiang.Location = new System.Drawing.Point(3, 23);
            this.rbQiang.Name = "rbQiang";
            this.rbQiang.Size = new System.Drawing.Size(97, 16);
            this.rbQiang.TabIndex = 15;
            this.rbQiang.TabStop = true;
            this.rbQiang.Text = Resource.wdImageWall;
            this.rbQiang.UseVisualStyleBackColor = true;
            // 
            // rbJinZT
            // 
            this.rbJinZT.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.rbJinZT.Location = new System.Drawing.Point(3, 51);
            this.rbJinZT.Name = "rbJinZT";
            this.rbJinZT.Size = new System.Drawing.Size(77, 16);
            this.rbJinZT.TabIndex = 16;
            this.rbJinZT.Text = Resource.wdPyramid;
            this.rbJinZT.UseVisualStyleBackColor = true;
            // 
            // rbQiu
            // 
            this.rbQiu.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.rbQiu.Location = new System.Drawing.Point(3, 79);
            this.rbQiu.Name = "rbQiu";
            this.rbQiu.Size = new System.Drawing.Size(77, 16);
            this.rbQiu.TabIndex = 17;
            this.rbQiu.Text = Resource.wdEarth;
            this.rbQiu.UseVisualStyleBackColor = true;
            // 
            // pan_type
            // 
            this.pan_type.Controls.Add(this.lal_3Dtype);
            this.pan_type.Controls.Add(this.rbQiu);
            this.pan_type.Controls.Add(this.rbQiang);
            this.pan_type.Controls.Add(this.rbJinZT);
            this.pan_type.Location = new System.Drawing.Point(6, 328);
            this.pan_type.Margin = new System.Windows.Forms.Padding(0);
            this.pan_type.Name = "pan_type";
            this.pan_type.Size = new System.Drawing.Size(119, 100);
            this.pan_type.TabIndex = 18;
            // 
            // lal_3Dtype
            // 
            this.lal_3Dtype.Font = new System.Drawing.Font(Resource.wdSongTi, 10F);
            this.lal_3Dtype.Location = new System.Drawing.Point(1, 1);
            this.lal_3Dtype.Name = "lal_3Dtype";
            this.lal_3Dtype.Size = new System.Drawing.Size(73, 16);
            this.lal_3Dtype.TabIndex = 23;
            this.lal_3Dtype.Text = Resource.wd3DTemplate;
            this.lal_3Dtype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel_wh);
            this.panel1.Controls.Add(this.rbCustomize);
            this.panel1.Controls.Add(this.rbFullScreen);
            this.panel1.Location = new System.Drawing.Point(127, 329);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(229, 92);
            this.panel1.TabIndex = 19;
            // 
            // rbCustomize
            // 
            this.rbCustomize.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.rbCustomize.Location = new System.Drawing.Point(32, 30);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.Size = new System.Drawing.Size(77, 16);
            this.rbCustomize.TabIndex = 18;
            this.rbCustomize.Text = Resource.wdCustomize;
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rbCustomize_CheckedChanged);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Checked = true;
            this.rbFullScreen.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.rbFullScreen.Location = new System.Drawing.Point(32, 4);
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.Size = new System.Drawing.Size(97, 16);
            this.rbFullScreen.TabIndex = 17;
            this.rbFullScreen.TabStop = true;
            this.rbFullScreen.Text = Resource.wdFullScreen;
            this.rbFullScreen.UseVisualStyleBackColor = true;
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rbFullScreen_CheckedChanged);
            // 
            // txt_title
            // 
            this.txt_title.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txt_title.Location = new System.Drawing.Point(3, 115);
            this.txt_title.Name = "txt_title";
            this.txt_title.Size = new System.Drawing.Size(178, 21);
            this.txt_title.TabIndex = 21;
            // 
            // lal_title
            // 
            this.lal_title.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lal_title.Location = new System.Drawing.Point(3, 100);
            this.lal_title.Name = "lal_title";
            this.lal_title.Size = new System.Drawing.Size(73, 12);
            this.lal_title.TabIndex = 20;
            this.lal_title.Text = Resource.wdImageTitle;
            this.lal_title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rad_web);
            this.panel2.Controls.Add(this.rad_scene);
            this.panel2.Controls.Add(this.txt_url);
            this.panel2.Controls.Add(this.coBox_scene);
            this.panel2.Controls.Add(this.lal_link);
            this.panel2.Controls.Add(this.txt_note);
            this.panel2.Controls.Add(this.lal_note);
            this.panel2.Controls.Add(this.btnUp);
            this.panel2.Controls.Add(this.txt_title);
            this.panel2.Controls.Add(this.btnDown);
            this.panel2.Controls.Add(this.lal_title);
            this.panel2.Location = new System.Drawing.Point(719, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(199, 301);
            this.panel2.TabIndex = 22;
            // 
            // rad_web
            // 
            this.rad_web.AutoSize = true;
            this.rad_web.Location = new System.Drawing.Point(113, 229);
            this.rad_web.Name = "rad_web";
            this.rad_web.Size = new System.Drawing.Size(89, 16);
            this.rad_web.TabIndex = 28;
            this.rad_web.Text = Resource.wdExternalLinksURL;
            this.rad_web.UseVisualStyleBackColor = true;
            this.rad_web.CheckedChanged += new System.EventHandler(this.rad_web_CheckedChanged);
            // 
            // rad_scene
            // 
            this.rad_scene.AutoSize = true;
            this.rad_scene.Checked = true;
            this.rad_scene.Location = new System.Drawing.Point(60, 229);
            this.rad_scene.Name = "rad_scene";
            this.rad_scene.Size = new System.Drawing.Size(47, 16);
            this.rad_scene.TabIndex = 27;
            this.rad_scene.TabStop = true;
            this.rad_scene.Text = Resource.tipswdScene;
            this.rad_scene.UseVisualStyleBackColor = true;
            this.rad_scene.CheckedChanged += new System.EventHandler(this.rad_scene_CheckedChanged);
            // 
            // txt_url
            // 
            this.txt_url.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txt_url.Location = new System.Drawing.Point(5, 271);
            this.txt_url.Name = "txt_url";
            this.txt_url.Size = new System.Drawing.Size(178, 21);
            this.txt_url.TabIndex = 26;
            this.txt_url.Visible = false;
            // 
            // coBox_scene
            // 
            this.coBox_scene.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coBox_scene.FormattingEnabled = true;
            this.coBox_scene.Location = new System.Drawing.Point(5, 245);
            this.coBox_scene.Name = "coBox_scene";
            this.coBox_scene.Size = new System.Drawing.Size(121, 20);
            this.coBox_scene.TabIndex = 25;
            // 
            // lal_link
            // 
            this.lal_link.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lal_link.Location = new System.Drawing.Point(3, 229);
            this.lal_link.Name = "lal_link";
            this.lal_link.Size = new System.Drawing.Size(73, 12);
            this.lal_link.TabIndex = 24;
            this.lal_link.Text = Resource.wdImageUrl;
            this.lal_link.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_note
            // 
            this.txt_note.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.txt_note.Location = new System.Drawing.Point(3, 163);
            this.txt_note.Multiline = true;
            this.txt_note.Name = "txt_note";
            this.txt_note.Size = new System.Drawing.Size(178, 56);
            this.txt_note.TabIndex = 23;
            // 
            // lal_note
            // 
            this.lal_note.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.lal_note.Location = new System.Drawing.Point(3, 148);
            this.lal_note.Name = "lal_note";
            this.lal_note.Size = new System.Drawing.Size(73, 12);
            this.lal_note.TabIndex = 22;
            this.lal_note.Text = Resource.wdImageDescription;
            this.lal_note.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.Location = new System.Drawing.Point(3, 3);
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.OldResourceSrcs = "";
            this.resourcePanel1.Showcheckbox = false;
            this.resourcePanel1.Size = new System.Drawing.Size(546, 295);
            this.resourcePanel1.TabIndex = 0;
            this.resourcePanel1.TextExt = null;
            this.resourcePanel1.Type = null;
            this.resourcePanel1.ResourceSelect += new System.EventHandler<Elderel.controllerLibrary.ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceSelect);
            // 
            // panel_wh
            // 
            this.panel_wh.Controls.Add(this.txtWidth);
            this.panel_wh.Controls.Add(this.label1);
            this.panel_wh.Controls.Add(this.label3);
            this.panel_wh.Controls.Add(this.lblWidth);
            this.panel_wh.Controls.Add(this.txtHeight);
            this.panel_wh.Controls.Add(this.label2);
            this.panel_wh.Location = new System.Drawing.Point(19, 53);
            this.panel_wh.Name = "panel_wh";
            this.panel_wh.Size = new System.Drawing.Size(207, 37);
            this.panel_wh.TabIndex = 19;
            // 
            // _3DImageForm
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(930, 430);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pan_type);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.txtTime);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.lstbxOrder);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.btnImagesSrc);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtImagesSrc);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblImagesSrc);
            this.Font = new System.Drawing.Font(Resource.wdSongTi, 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Resource.newmicon;
            this.MaximizeBox = false;
            this.Name = "_3DImageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Resource.wd3DImage + "  " + Resource.wdForWindows;
            this.tabControl1.ResumeLayout(false);
            this.resourceTab.ResumeLayout(false);
            this.pan_type.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel_wh.ResumeLayout(false);
            this.panel_wh.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        public _3DImageForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Overrides the designer value so that several images can be picked.
            resourcePanel1.Type = "Image";
            resourcePanel1.MutiSelect = true;
            // The designer sets Checked before it attaches CheckedChanged, so the handlers never
            // ran. The initial mode is synced here instead.
            if (rbFullScreen.Checked)
            {
                this.Component.DisplayMode = DisplayMode.FullScreen;
                panel_wh.Visible = false;
            }
            else
            {
                this.Component.DisplayMode = DisplayMode.Customize;
                panel_wh.Visible = true;
            }
            if (rad_scene.Checked)
            {
                coBox_scene.Visible = true;
                // The scene combo and the URL box share the spot at (5, 245), and only one of them
                // is visible at a time.
                coBox_scene.Top = 245;
                coBox_scene.Left = 5;
                txt_url.Visible = false;
            }
            else if (rad_web.Checked)
            {
                txt_url.Visible = true;
                txt_url.Top = 245;
                txt_url.Left = 5;
                coBox_scene.Visible = false;
            }
            // Runs after InitializeComponent so that coBox_scene already exists. The scene list
            // depends on EditorUtil.Instance.ProjectId naming the current project.
            BindSceneInfo();
        }

        /// <summary>
        /// 绑定场景信息
        /// </summary>
        protected void BindSceneInfo()
        {
            // The scene list comes from the first table of the project's item info, and each row
            // supplies IT_URL and IT_NAME.
            string project_id = EditorUtil.Instance.ProjectId;
            ProjectInfo proj = new ProjectInfo(project_id);
            System.Data.DataSet data_set = proj.GetProjectItemInfo();
            System.Data.DataTable item_info = data_set.Tables[0];
            foreach (System.Data.DataRow item in item_info.Rows)
            {
                string it_url = item["IT_URL"].ToString();
                // Path.Combine returns the second part unchanged when it starts with a backslash,
                // so the backslash is removed first. For example, "\scenes\a" becomes
                // StartupPath\scenes\a.
                if (it_url.StartsWith("\\"))
                {
                    it_url = it_url.Substring(1);
                }

                it_url = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, it_url);
                // The combined full path is the item's value and IT_NAME is its shown text.
                // ChangeImg3DStruc stores this value as Url, and lstbxOrder_Click matches Url
                // against it.
                coBox_scene.Items.Add(new ListItem<string, string>(it_url, item["IT_NAME"].ToString()));
            }
            // The placeholder is inserted after the loop so that it sits at index 0. It has an
            // empty value, so choosing it stores Url "" for the image.
            this.coBox_scene.Items.Insert(0, new ListItem<string, string>("", Resource.wdSelect));
            coBox_scene.DisplayMember = "Display";
            coBox_scene.ValueMember = "Value";
            this.coBox_scene.SelectedIndex = 0;
            
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            // Saves the title, note and link boxes into the entry of the image shown last. Without
            // this step the edits made to the last selected image would be missing from the final
            // list.
            ChangeImg3DStruc(null);
            //图片资源components
            ProcessImgInfo();
            //写入data

            string FilePath = string.Empty;
            foreach (object obj in lstbxOrder.Items)
            {
                string path = ((ListItem<string, string>)obj).Value;
                if (!Tools.Instance().CheckString(path))
                {
                    // The first path that fails the check stops the submit and leaves the dialog
                    // open.
                    MessageBox.Show("1028: " + Resource.tipsFileNameContainSC);
                    return;
                }
                // Paths are joined in list box order with '*' as the separator. The trailing
                // separator is cut below, so "a.jpg", "b.jpg" becomes "a.jpg*b.jpg". With an empty
                // list, Component.FilePath keeps its earlier value.
                FilePath = FilePath + path + "*";
            }

            if (FilePath != string.Empty)
            {
                FilePath = FilePath.Substring(0, FilePath.Length - 1);
                this.Component.FilePath = FilePath;
            }
            // With no images at all, the dialog closes as Cancel.
            if (string.IsNullOrEmpty(this.Component.FilePath))
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                //展示模式
                if (this.Component.DisplayMode == DisplayMode.Customize)
                {
                    // DisplayZoom is only set in Customize mode, so FullScreen leaves the
                    // component's earlier DisplayZoom as it was.
                    string width = txtWidth.Text.Trim();
                    string height = txtHeight.Text.Trim();
                    if (Tools.Instance().CheckNumber(width) && Tools.Instance().CheckNumber(height))
                    {
                        // For example, "640" and "480" give Size(640, 480).
                        this.Component.DisplayZoom = new System.Drawing.Size(int.Parse(width), int.Parse(height));
                    }
                    else
                    {
                        // Used when either box is not a number.
                        this.Component.DisplayZoom = new System.Drawing.Size(800, 600);
                    }
                }
                //时间间隔
                string time = txtTime.Text.Trim();
                if (Tools.Instance().CheckNumber(time))
                {
                    this.Component.Interval = int.Parse(time);
                }
                else
                {
                    // Used when the interval box is not a number.
                    this.Component.Interval = 9;
                }

                // OK is set only on this path, after FilePath is known to be non-empty.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            
        }
        /// <summary>
        /// 绑定排序图片名称
        /// </summary>
        private void BindOrderList()
        {
            // Rebuilt on every change of the source text, so any manual reordering is lost.
            lstbxOrder.Items.Clear();
            string attr = txtImagesSrc.Text;
            if (string.IsNullOrEmpty(attr))
                return;
            // The source text holds '*'-separated paths.
            string[] item_arrs = attr.Split('*');

            // Each path is reduced to its file name, and that name is the key for every lookup
            // into fImg3Ds.
            for (int i = 0; i < item_arrs.Length; i++)
            {
                Img3DStruc img3D = new Img3DStruc();
                bool isAdd = false;
                img3D.ImgName = Path.GetFileName(item_arrs[i].ToString().Trim());
                // isAdd ends true only when the name differs from every entry, because the break
                // stops the scan at the first match.
                foreach (Img3DStruc item in fImg3Ds)
                {
                    if (item.ImgName == img3D.ImgName)
                    {
                        isAdd = false;
                        break;
                    }
                    else
                    {
                        isAdd = true;
                    }
                }
                // When fImg3Ds is empty the inner loop never runs and isAdd stays false, so the
                // Count check is what lets the first image in. Entries are matched by file name
                // only, so two paths with the same file name share one entry. Entries for images
                // no longer selected stay in fImg3Ds.
                if (!isAdd && fImg3Ds.Count > 0)
                {

                }
                else
                {
                    // A newly added image fills the boxes with its defaults and becomes the
                    // selected entry. After a multi-select, the boxes show the last new image.
                    txt_title.Text = Path.GetFileNameWithoutExtension(item_arrs[i].ToString().Trim());
                    img3D.ImgTitle = txt_title.Text;
                    txt_note.Text = "";
                    txt_url.Text = "http://www.demo-site.example/";
                    img3D.ImgNote = "";
                    img3D.UrlType = "0";
                    img3D.Url = "";
                    // A new entry gets a title taken from the file name without its extension, an
                    // empty note, link type "0" and an empty Url.
                    fImg3Ds.Add(img3D);
                    // The boxes were just refilled with this entry's defaults, so the marker now
                    // points at the entry they belong to.
                    fSelectedImg3dStruc = img3D;
                }
            }
            // The list gets every path from the text, in text order, including paths whose entries
            // already existed.
            foreach (string item in item_arrs)
            {
                lstbxOrder.Items.Add(new ListItem<string, string>(item, Path.GetFileNameWithoutExtension(item)));
            }
            lstbxOrder.DisplayMember = "Display";
            lstbxOrder.ValueMember = "Value";
        }

        private void ProcessImgInfo()
        {
            string attr = txtImagesSrc.Text;
            // With no images chosen it returns before replacing fFinalImg3Ds, so FinalImg3Ds keeps
            // whatever it held before.
            if (string.IsNullOrEmpty(attr)) return;
            // Paths come from lstbxOrder rather than txtImagesSrc, so the order set with the up
            // and down buttons decides the final order.
            string[] item_arrs = new string[lstbxOrder.Items.Count];
            for (int j = 0; j < item_arrs.Length; j++)
                item_arrs[j] = ((ListItem<string, string>)lstbxOrder.Items[j]).Value;
            this.fFinalImg3Ds = new List<Img3DStruc>();
            for (int i = 0; i < item_arrs.Length; i++)
            {
                // Lookup is by file name, and the objects placed in the final list are the same
                // Img3DStruc instances held in fImg3Ds, so setting Id changes them there too.
                Img3DStruc imgItem = GetImg3DStruc(Path.GetFileName(item_arrs[i].ToString().Trim()));
                // Id is the 1-based position in the list box order.
                // For example, the third path gets "3".
                imgItem.Id = (i + 1).ToString();
                this.fFinalImg3Ds.Add(imgItem);
            }
        }
        /// <summary>
        /// 当ListBox选择的Item发生改变时触发
        /// </summary>
        private void lstbxOrder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int selected_index = lstbxOrder.SelectedIndex;
            object selected_item = lstbxOrder.SelectedItem;
            if (selected_index >= 0)
            {
                Img3DStruc img3D = GetImg3DStruc(Path.GetFileName(((ListItem<string, string>)lstbxOrder.SelectedItem).Value));
                // fSelectedImg3dStruc still points to the previous image here, because only the
                // Click handler moves it. The boxes are therefore saved into the old entry before
                // they are refilled. This also runs when the up and down buttons change the
                // selection.
                ChangeImg3DStruc(null);
            }

        }

        /// <summary>
        /// Every image added while this dialog is open, one entry per file name, holding its title,
        /// note, UrlType and Url. The order list, the click handler and the final list all look
        /// entries up here by name.
        /// </summary>
        private List<Img3DStruc> fImg3Ds = new List<Img3DStruc>();
        /// <summary>
        /// The entry whose data the title, note and link boxes hold. BindOrderList sets it when an
        /// image is added, and lstbxOrder_Click sets it when another image is clicked.
        /// </summary>
        private Img3DStruc fSelectedImg3dStruc = new Img3DStruc();
        /// <summary>
        /// 单击ListBox时触发
        /// </summary>
        private void lstbxOrder_Click(object sender, System.EventArgs e)
        {
            int selected_index = lstbxOrder.SelectedIndex;
            object selected_item = lstbxOrder.SelectedItem;
            if (selected_index >= 0)
            {
                Img3DStruc img3D = GetImg3DStruc(Path.GetFileName(((ListItem<string, string>)lstbxOrder.SelectedItem).Value));
                // Clicking the image already shown keeps the boxes as they are.
                if (fSelectedImg3dStruc.ImgName == img3D.ImgName)
                {
                    return;
                }
                // Saves the old image's boxes before fSelectedImg3dStruc moves to the new one.
                ChangeImg3DStruc(null);
                fSelectedImg3dStruc = img3D;
                if (img3D != null)
                {
                    // The boxes are loaded after the marker moves, so the next ChangeImg3DStruc
                    // call saves them into this new entry.
                    txt_title.Text = img3D.ImgTitle;
                    txt_note.Text = img3D.ImgNote;
                    // UrlType "0" is a scene link and "1" is a web address, matching what
                    // ChangeImg3DStruc writes.
                    if (img3D.UrlType == "0")
                    {
                        // If rad_scene was not already checked, this runs its CheckedChanged
                        // handler, which places the combo in the shared spot.
                        rad_scene.Checked = true;
                        foreach (object obj in coBox_scene.Items)
                        {
                            ListItem<string, string> item = (ListItem<string, string>)obj;
                            // The stored value is the full scene path. If no item matches, the
                            // combo keeps its current selection.
                            if (item.Value == img3D.Url)
                            {
                                coBox_scene.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        rad_web.Checked = true;
                        // The stored address is shown unchanged. It is trimmed again when
                        // ChangeImg3DStruc saves it back.
                        txt_url.Text = img3D.Url;
                    }

                }
            }
        }
        /// <summary>
        /// Copies the trimmed title and note and the chosen link into every fImg3Ds entry whose
        /// ImgName equals that of fSelectedImg3dStruc, and changes nothing if none matches. It
        /// reads the boxes at call time, so each caller runs it before different data is loaded
        /// into them.
        /// </summary>
        protected void ChangeImg3DStruc(Img3DStruc Img3dItem)
        {
            for (int i = 0; i < fImg3Ds.Count; i++)
            {
                if (fImg3Ds[i].ImgName == fSelectedImg3dStruc.ImgName)
                {
                    fImg3Ds[i].ImgTitle = txt_title.Text.Trim();
                    fImg3Ds[i].ImgNote = txt_note.Text.Trim();
                    if (rad_scene.Checked)
                    {
                        fImg3Ds[i].UrlType = "0";
                        // coBox_scene is a DropDownList whose index is set to 0 at startup, so a
                        // selected item is present here.
                        fImg3Ds[i].Url = ((ListItem<string, string>)coBox_scene.SelectedItem).Value;
                    }
                    else
                    {
                        fImg3Ds[i].UrlType = "1";
                        fImg3Ds[i].Url = txt_url.Text.Trim();
                    }
                }
            }

        }
        /// <summary>
        /// Returns the first entry whose name equals the trimmed argument, or null when none
        /// matches. The comparison is exact, so names that differ only in letter case are different
        /// entries.
        /// </summary>
        private Img3DStruc GetImg3DStruc(string imgName)
        {

            foreach (Img3DStruc obj in fImg3Ds)
            {
                if (obj.ImgName == imgName.Trim())
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// This is also the form's CancelButton, so pressing Esc ends the dialog through the same
        /// handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Moves the selected item by removing it and inserting the same object one place higher,
        /// then selects it again. For example, with a, b, c and b selected, the list becomes b, a,
        /// c with b still selected.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            int selected_index = lstbxOrder.SelectedIndex;
            // The first item cannot move up.
            if (selected_index > 0)
            {
                object selected_item = lstbxOrder.SelectedItem;
                lstbxOrder.Items.RemoveAt(selected_index);
                lstbxOrder.Items.Insert(selected_index - 1, selected_item);
                lstbxOrder.SelectedIndex = selected_index - 1;
            }
        }

        /// <summary>
        /// For example, with three items total_items - 1 is 2, so only indexes 0 and 1 can move
        /// down.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            int total_items = lstbxOrder.Items.Count;
            int selected_index = lstbxOrder.SelectedIndex;
            // The last item cannot move down, and nothing happens with no selection.
            if (selected_index >= 0 && selected_index < total_items - 1)
            {
                object selected_item = lstbxOrder.SelectedItem;
                lstbxOrder.Items.RemoveAt(selected_index);
                lstbxOrder.Items.Insert(selected_index + 1, selected_item);
                lstbxOrder.SelectedIndex = selected_index + 1;
            }
        }

        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // The panel's whole path string replaces the text. Its TextChanged handler then
            // rebuilds the order list.
            txtImagesSrc.Text = e.FilePath;
        }

        private void txtImagesSrc_TextChanged(object sender, EventArgs e)
        {
            // Clearing the text also empties the order list, because BindOrderList clears the list
            // before it returns on empty text.
            BindOrderList();
        }

        private void rbFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            // The mode is written into Component as soon as the choice changes, not at submit. The
            // width and height panel is hidden because those values apply only to Customize.
            this.Component.DisplayMode = DisplayMode.FullScreen;
            panel_wh.Visible = false;
        }

        private void rbCustomize_CheckedChanged(object sender, EventArgs e)
        {
            // Shows the width and height boxes whose values btnSubmit_Click turns into
            // DisplayZoom.
            this.Component.DisplayMode = DisplayMode.Customize;
            panel_wh.Visible = true;
        }

        private void rad_scene_CheckedChanged(object sender, EventArgs e)
        {
            // Places the combo at (5, 245), the spot txt_url also uses, and hides the URL box.
            coBox_scene.Visible = true;
            coBox_scene.Top = 245;
            coBox_scene.Left = 5;
            txt_url.Visible = false;
        }

        private void rad_web_CheckedChanged(object sender, EventArgs e)
        {
            // Places the URL box at (5, 245), the spot the combo also uses, and hides the combo.
            txt_url.Visible = true;
            txt_url.Top = 245;
            txt_url.Left = 5;
            coBox_scene.Visible = false;
        }
        private ImageComponent _component = null;

        public ImageComponent Component
        {
            // Created on first use, so the constructor can set DisplayMode before anything else
            // touches it.
            get { return _component ?? (_component = new ImageComponent()); }
        }
    }
}
