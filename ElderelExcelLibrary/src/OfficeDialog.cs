/*
 * Lets the user pick a Word, Excel or PowerPoint file, either from disk or from the embedded
 * resource panel. On confirm, it converts the file to HTML under the application's startup folder
 * and writes the result back onto an OfficeComponent. The public constructor takes that component,
 * sets the file filter, the window title and the resource panel's extension list from its
 * DocumentType, and syncs the display mode. Submit reads the control values, runs the conversion
 * inside a LoadingHandler callback, and then stores the base file name, display mode and size on
 * the component. The dialog result tells the caller whether the conversion succeeded.
 */
using System;
using System.Windows.Forms;
using Elderel.controllerLibrary;
using Elderel.ResourceLib;
using Elderel.Core.Command;
using Elderel.Controller;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Drawing;
using Microsoft.Win32;
using Color = System.Drawing.Color;

namespace Elderel.ExcelLibrary
{
    /// <summary>
    /// This dialog picks an office document, converts it to HTML under the startup folder, and
    /// records the name and display size on the OfficeComponent.
    /// </summary>
    public class OfficeDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnChoose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.CheckBox chkUpdate;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private Elderel.controllerLibrary.ResourcePanel resourcePanel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbCustomize;
        private System.Windows.Forms.RadioButton rbFullScreen;
        /// <summary>
        /// Holds the source path. It is filled either by the local file picker or by the resource
        /// panel's selection event, and submit trims it before reading it.
        /// </summary>
        private System.Windows.Forms.TextBox txtOfficeSrc;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.TextBox txtHeight;
        /// <summary>
        /// Hidden by default. Only CheckRegeditOffice makes it visible, together with disabling the
        /// choose and confirm buttons.
        /// </summary>
        private System.Windows.Forms.Label lbl_OfficeTip;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtOfficeSrc = new System.Windows.Forms.TextBox();
            this.btnChoose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.chkUpdate = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new Elderel.controllerLibrary.ResourcePanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.lbl_OfficeTip = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(19, 345);
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = Resource.wdFileFrom;
            this.label1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label1.AutoSize = false;
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtOfficeSrc
            // 
            this.txtOfficeSrc.Name = "txtOfficeSrc";
            this.txtOfficeSrc.TabStop = false;
            this.txtOfficeSrc.Location = new System.Drawing.Point(75, 342);
            this.txtOfficeSrc.Size = new System.Drawing.Size(444, 21);
            this.txtOfficeSrc.TabIndex = 7;
            this.txtOfficeSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            // 
            // btnChoose
            // 
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.TabStop = false;
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Location = new System.Drawing.Point(534, 342);
            this.btnChoose.Size = new System.Drawing.Size(75, 23);
            this.btnChoose.TabIndex = 8;
            this.btnChoose.Text = Resource.wdLocalFile;
            this.btnChoose.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(187, 373);
            this.label2.Size = new System.Drawing.Size(40, 25);
            this.label2.TabIndex = 13;
            this.label2.Text = Resource.wdWidth;
            this.label2.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.label2.AutoSize = false;
            // 
            // label3
            // 
            this.label3.Name = "label3";
            this.label3.Location = new System.Drawing.Point(265, 373);
            this.label3.Size = new System.Drawing.Size(40, 25);
            this.label3.TabIndex = 12;
            this.label3.Text = Resource.wdHeight;
            this.label3.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.label3.AutoSize = false;
            // 
            // txtWidth
            // 
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.TabStop = false;
            this.txtWidth.Location = new System.Drawing.Point(229, 375);
            this.txtWidth.Size = new System.Drawing.Size(32, 21);
            this.txtWidth.TabIndex = 2;
            this.txtWidth.Text = "800";
            this.txtWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            // 
            // txtHeight
            // 
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.TabStop = false;
            this.txtHeight.Location = new System.Drawing.Point(307, 375);
            this.txtHeight.Size = new System.Drawing.Size(32, 21);
            this.txtHeight.TabIndex = 3;
            this.txtHeight.Text = "600";
            this.txtHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Location = new System.Drawing.Point(444, 374);
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 11;
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // chkUpdate
            // 
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.TabStop = false;
            this.chkUpdate.UseVisualStyleBackColor = true;
            this.chkUpdate.Location = new System.Drawing.Point(362, 374);
            this.chkUpdate.Size = new System.Drawing.Size(77, 25);
            this.chkUpdate.TabIndex = 10;
            this.chkUpdate.Text = Resource.wdUpdate;
            this.chkUpdate.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Size = new System.Drawing.Size(610, 327);
            this.tabControl1.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.resourcePanel1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Size = new System.Drawing.Size(602, 301);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = Resource.wdResource;
            this.tabPage1.Font = new System.Drawing.Font(Resource.wdFontFaimlyT, 10.5F, System.Drawing.FontStyle.Bold);
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.OldResourceSrcs = "";
            this.resourcePanel1.Showcheckbox = false;
            this.resourcePanel1.TextExt = null;
            this.resourcePanel1.Type = null;
            this.resourcePanel1.Dock = DockStyle.Fill;
            this.resourcePanel1.Location = new System.Drawing.Point(0, 0);
            this.resourcePanel1.Size = new System.Drawing.Size(602, 301);
            this.resourcePanel1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(533, 374);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.UseVisualStyleBackColor = true;
            this.rbFullScreen.Location = new System.Drawing.Point(20, 373);
            this.rbFullScreen.Size = new System.Drawing.Size(97, 25);
            this.rbFullScreen.TabIndex = 4;
            this.rbFullScreen.Text = Resource.wdFullScreen;
            this.rbFullScreen.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rdb_FullScreen_CheckedChanged);
            // 
            // rbCustomize
            // 
            this.rbCustomize.Checked = true;
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.TabStop = true;
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.Location = new System.Drawing.Point(105, 373);
            this.rbCustomize.Size = new System.Drawing.Size(77, 25);
            this.rbCustomize.TabIndex = 1;
            this.rbCustomize.Text = Resource.wdCustomize;
            this.rbCustomize.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rdb_Customize_CheckedChanged);
            // 
            // lbl_OfficeTip
            // 
            this.lbl_OfficeTip.ForeColor = Color.Red;
            this.lbl_OfficeTip.Name = "lbl_OfficeTip";
            this.lbl_OfficeTip.Location = new System.Drawing.Point(116,409);
            this.lbl_OfficeTip.Size = new System.Drawing.Size(498, 14);
            this.lbl_OfficeTip.TabIndex = 0;
            this.lbl_OfficeTip.Visible = false;
            this.lbl_OfficeTip.Text = Resource.tipsOffinceShow;
            this.lbl_OfficeTip.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.lbl_OfficeTip.TextAlign = ContentAlignment.MiddleRight;
            this.lbl_OfficeTip.AutoSize = false;
            // 
            // OfficeDialog
            // 
            this.Name = "OfficeDialog";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(619, 430);
            this.AcceptButton = this.btnSubmit;
            this.CancelButton = this.btnCancel;
            this.Icon = Elderel.ResourceLib.Resource.newmicon;
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resource.wdOfficeFiles;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.Controls.Add(this.lbl_OfficeTip);
            this.Controls.Add(this.rbCustomize);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.rbFullScreen);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtOfficeSrc);
            this.Controls.Add(this.btnChoose);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.chkUpdate);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the null check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Empty until SetFilterStr matches a known document type. While it is empty,
        /// btnChoose_Click returns without opening a file picker.
        /// </summary>
        private string _filterStr = string.Empty;//查询框过滤条件
        private OfficeComponent _component = null; //office控件
        /// <summary>
        /// The dialog writes its results (FilePath, DisplayMode, DisplayZoom) into this object, so
        /// a caller that passed its own component reads them back from that same instance.
        /// </summary>
        public OfficeComponent Component
        {
            get
            {
                // The component is created lazily, only when no component was supplied.
                if (_component == null) _component = new OfficeComponent();
                return _component;
            }
        }

        /// <summary>
        /// Private, so it is reached only through the public constructor's chained call.
        /// </summary>
        private OfficeDialog()
        {
            InitializeComponent();
            // This must run after InitializeComponent because it disables buttons and shows the
            // tip label created there.
            CheckRegeditOffice();
        }
        //已安装office但没有Excel时不能选取电子文档
        protected void CheckRegeditOffice()
        {
           // Both lookups read machine-wide keys under software\Microsoft, and registry key names
           // match case-insensitively. The null-conditional chain yields null when the software or
           // Microsoft key is missing, so no exception is thrown.
           RegistryKey regsitry = Registry.LocalMachine;
           RegistryKey software = regsitry.OpenSubKey("software")?.OpenSubKey("Microsoft");
            // Selection is blocked only when an office key exists without an Excel subkey. With no
            // office key at all (or no Microsoft key), nothing is disabled.
            if(software?.OpenSubKey("office")!=null)
            {
                if (software.OpenSubKey("office").OpenSubKey("Excel") == null)
                {
                    btnSubmit.Enabled = false;
                    btnChoose.Enabled = false;
                    lbl_OfficeTip.Visible = true;
                }
            }
        } 
        //resourceSelect选择事件（添加资料中心选择文档的事件）
        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Overwrites whatever path the local file picker put there, so the most recent
            // selection from either source wins.
            txtOfficeSrc.Text = e.FilePath;
        }

        /// <summary>
        /// This event handler is attached only here. OldResourceSrcs receives the base name that a
        /// previous submit stored in Component.FilePath.
        /// </summary>
        public OfficeDialog(OfficeComponent component)
            : this()
        {
            _component = component;
            SetFilterStr(_component.DocumentType);
            resourcePanel1.ResourceSelect += new EventHandler<ResourcePanel.ResourceSelectEventArgs>(resourcePanel1_ResourceSelect);
            resourcePanel1.OldResourceSrcs = _component.FilePath;
            // This syncs Component.DisplayMode with the radio default, Custom, when the dialog
            // opens.
            SetDisplayMode();
        }

        /// <summary>
        /// Both radio buttons call this on CheckedChanged, and one click fires it for the button
        /// being unchecked and the one being checked. It reads the current state each time, so
        /// running twice gives the same result.
        /// </summary>
        protected void SetDisplayMode()
        {
            if (rbFullScreen.Checked)
            {
                Component.DisplayMode = DisplayMode.FullScreen;
                txtWidth.Enabled = false;
                txtHeight.Enabled = false;
            }
            else
            {
                Component.DisplayMode = DisplayMode.Custom;
                txtWidth.Enabled = true;
                txtHeight.Enabled = true;
            }
        }

        //设置过滤类型
        public void SetFilterStr(OfficeDocumentType type)
        {
            // For any other document type, ext and _filterStr stay empty, so the local file button
            // does nothing.
            string ext = string.Empty;
            // The window title is replaced by the type name. A type outside these three cases
            // keeps the designer title.
            switch (type)
            {
                case OfficeDocumentType.PowerPoint:
                    // The filter holds description|pattern pairs, giving two selectable entries.
                    _filterStr = "Microsoft Office PowerPoint(*.PPT)|*.PPT|Microsoft Office PowerPoint 2007(*.PPTX)|*.PPTX";
                    this.Text = "PowerPoint";
                    // These are pipe-separated extensions that limit what the resource panel
                    // lists.
                    ext = ".ppt|.pptx";
                    break;
                case OfficeDocumentType.Excel:
                    _filterStr = "Microsoft Office Excel(*.XLS)|*.XLS|Microsoft Office Excel 2007(*.XLSX)|*.XLSX";
                    this.Text = "Excel";
                    ext = ".xls|.xlsx";
                    break;
                case OfficeDocumentType.Word:
                    _filterStr = "Microsoft Office Word(*.DOC)|*.DOC|Microsoft Office Word 2007(*.DOCX)|*.DOCX";
                    this.Text = "Word";
                    ext = ".doc|.docx";
                    break;
            }
            // Assigned even when ext is empty, so the panel always receives the extension list for
            // the current type.
            resourcePanel1.TextExt = ext;
            resourcePanel1.Type = "Text";
        }
        //选择文件
        private void btnChoose_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_filterStr)) return;
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Filter = _filterStr;
                // Cancelling the file picker leaves the current path untouched.
                if (open.ShowDialog() == DialogResult.OK)
                {
                    txtOfficeSrc.Text =  open.FileName;
                }
            }
        }
        //选择完确认转化文档文本框中的文档到设定的空间

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path shows 1034 and returns before Close, so the dialog
            // stays open.
            if (!string.IsNullOrEmpty(txtOfficeSrc.Text.Trim()))
            {
                // The HTML file is named after the source file without its extension, so
                // C:\a\Report.xls becomes Project\OfficeHtml\EXCEL\Report.html. Files with the
                // same name from different folders share one HTML file.
                string officeName = Path.GetFileNameWithoutExtension(txtOfficeSrc.Text.Trim());
                // A name rejected by CheckString stops before any conversion. Setting DialogResult
                // on a modal dialog closes it with No.
                if (Tools.Instance().CheckString(officeName))
                {
                    MessageBox.Show("1032: "+Resource.tipsFileNameContainSC);
                    DialogResult = DialogResult.No;
                    return;
                }
                // The control values are read here so the loading callback works only on these
                // captured strings.
                bool isUpdate = chkUpdate.Checked;
                string officeSrc = txtOfficeSrc.Text.Trim();
                string width = txtWidth.Text.Trim();
                string height = txtHeight.Text.Trim();
                // LoadingHandler receives the dialog as owner and the conversion work as a
                // callback. That callback sets DialogResult to OK on success or No on failure.
                LoadingHandler.Show(this, (LoadingArgs args) =>
                {
                    try
                    {
                        // This sets the UI culture from the Language setting, so culture-dependent
                        // lookups in this callback follow the application's language.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(AppSetUtility.Instance().GetValue("Language"));
                        // For example, an Excel source C:\a\Report.xlsx with a startup folder
                        // D:\App gives officePath D:\App\Project\OfficeHtml\EXCEL\ and officeFile
                        // D:\App\Project\OfficeHtml\EXCEL\Report.html.
                        string officePath = string.Empty;
                        string officeFile = string.Empty;
                        // The switch reads the component's type rather than anything chosen in the
                        // dialog. For a type outside these cases no conversion runs, yet FilePath
                        // below is still set to the name.
                        switch (Component.DocumentType)
                        {
                            case OfficeDocumentType.PowerPoint:
                                officePath = Path.Combine(Application.StartupPath, "Project\\OfficeHtml\\PPT\\");
                                // The folder is created before any conversion, so the converter
                                // always has an existing output directory to write into.
                                Tools.Instance().CheckAndCreateDir(officePath);
                                officeFile = Path.Combine(officePath, officeName + ".html");
                                // An existing HTML file is reused unless the update box is
                                // checked. Converting again overwrites the output for this name.
                                if (!File.Exists(officeFile) || isUpdate) OfficeConvert.Instance().ConvertPPT(officeFile, officeSrc);

                                break;
                            case OfficeDocumentType.Excel:
                                officePath = Path.Combine(Application.StartupPath, "Project\\OfficeHtml\\EXCEL\\");
                                Tools.Instance().CheckAndCreateDir(officePath);
                                officeFile = Path.Combine(officePath, officeName + ".html");
                                if (!File.Exists(officeFile) || isUpdate) OfficeConvert.Instance().ConvertExcel(officeFile, officeSrc);

                                break;
                            case OfficeDocumentType.Word:
                                officePath = Path.Combine(Application.StartupPath, "Project\\OfficeHtml\\WORD\\");
                                Tools.Instance().CheckAndCreateDir(officePath);
                                officeFile = Path.Combine(officePath, officeName + ".html");
                                if (!File.Exists(officeFile) || isUpdate) OfficeConvert.Instance().ConvertWord(officeFile, officeSrc);

                                break;
                        }

                        // Only the base name is stored, with no folder or extension. The
                        // constructor hands this value back to the resource panel as
                        // OldResourceSrcs.
                        Component.FilePath = officeName;
                        if (Component.DisplayMode == DisplayMode.Custom)
                        {
                            // Non-numeric input falls back to 800x600, the same as the text box
                            // defaults. In full-screen mode DisplayZoom is left unchanged.
                            if (Tools.Instance().CheckNumber(width) && Tools.Instance().CheckNumber(height))
                            {
                                // Width and height are parsed only after both pass CheckNumber. If
                                // either one fails, both fall back together rather than each
                                // separately.
                                Component.DisplayZoom = new Size(int.Parse(width),int.Parse(height));
                            }
                            else
                            {
                                Component.DisplayZoom = new Size(800, 600);
                            }
                        }
                        // Reached only when culture setup, folder creation and conversion all
                        // complete without throwing.
                        DialogResult = DialogResult.OK;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("1033: "+Resource.tipsFileConverErr);
                        DialogResult = DialogResult.No;
                    }
                });
            }
            else
            {
                MessageBox.Show("1034: "+Resource.tipsSelectFile);
                return;
            }
            // Reached only for a non-blank path whose name passed CheckString.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button's designer DialogResult is already Cancel, and it is the form's
            // CancelButton, so pressing Escape runs this same handler.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Only SetDisplayMode runs here; the handler itself does no further work.
        /// </summary>
        private void rdb_FullScreen_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        /// <summary>
        /// Shares the same path as the full-screen handler, so the resulting mode depends only on
        /// which radio button is checked.
        /// </summary>
        private void rdb_Customize_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }
    }
}
