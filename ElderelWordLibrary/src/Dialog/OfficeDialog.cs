/*
 * Lets the user pick a PowerPoint, Excel or Word file, either from the resource panel or from a
 * local file dialog, and converts it to an HTML page under the application's Project\OfficeHtml
 * folder. The constructor that takes an OfficeComponent sets the document type, the file filter
 * and the panel wiring. The submit handler then fills that component's FilePath, DisplayMode and
 * DisplayZoom and sets DialogResult. The conversion runs inside a LoadingHandler.Show callback,
 * and the form is closed after that call returns. A registry check at construction can disable
 * submitting when Word is not registered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.Core.Command;
using System.IO;

using Elderel.controllerLibrary;
using Elderel.ResourceLib;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;

namespace Elderel.WordLibrary.Dialog
{
    public partial class OfficeDialog : Form
    {
        //ppt,excel,word过滤字符串
        private string _filterStr = string.Empty;
        /// <summary>
        /// Creates an OfficeComponent on first use when none was passed in, so SetDisplayMode and
        /// the submit handler always have an object to write to.
        /// </summary>
        public OfficeComponent Component
        {
            get
            {
                if (_component == null)
                    _component = new OfficeComponent();

                return _component;
            }
        }

        private OfficeComponent _component = null;

        public OfficeDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it changes the enabled state and visibility
            // of controls created there.
            CheckRegeditOffice();
        }

        protected void CheckRegeditOffice()
        {
            RegistryKey hkml = Registry.LocalMachine;
            // Each step uses ?. so a missing Software\Microsoft key gives null instead of
            // throwing; the keys are opened read-only.
            RegistryKey software = hkml.OpenSubKey("software")?.OpenSubKey("Microsoft");

             // Controls are disabled only when an Office key exists but has no Word subkey; if the
             // Office key itself is absent, nothing is disabled.
             if (software?.OpenSubKey("office") != null)
             {
                 if (software.OpenSubKey("office").OpenSubKey("Word") == null)
                 {
                     this.btnSubmit.Enabled = false;
                     this.btnChoose.Enabled = false;
                     this.lbl_OfficeTip.Visible = true;
                 }
             }
        }

        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Fires only when the panel event is wired, which happens in the constructor that
            // takes a component.
            this.txtOfficeSrc.Text = e.FilePath;
        }

        /// <summary>
        /// Chains to this() so the controls exist and the registry check has run first; component
        /// must not be null, since its DocumentType is read at once.
        /// </summary>
        public OfficeDialog(OfficeComponent component)
            : this()
        {
            _component = component;
            SetFilterStr(_component.DocumentType);
            resourcePanel1.ResourceSelect += new EventHandler<ResourcePanel.ResourceSelectEventArgs>(
                resourcePanel1_ResourceSelect);

            // Passes the component's current FilePath, which after a successful submit holds the
            // bare file name without extension.
            resourcePanel1.OldResourceSrcs = _component.FilePath;
            // Aligns the component's DisplayMode with the radio buttons; rbCustomize starts
            // checked, so this normally yields Custom with the size boxes enabled.
            SetDisplayMode();
        }

        /// <summary>
        /// 根据选择的展示模式赋值枚举类型
        /// </summary>
        protected void SetDisplayMode()
        {
            // Both radio handlers call this, so one toggle runs it twice; the result is the same
            // each time.
            if (this.rbFullScreen.Checked)
            {
                Component.DisplayMode = DisplayMode.FullScreen;
                this.txtWidth.Enabled = false;
                this.txtHeight.Enabled = false;
            }
            else
            {
                Component.DisplayMode = DisplayMode.Custom;
                this.txtWidth.Enabled = true;
                this.txtHeight.Enabled = true;
            }
        }

        /// <summary>
        /// 根据type设置过滤字符串
        /// </summary>
        /// <param name="type"></param>
        public void SetFilterStr(Elderel.Controller.OfficeDocumentType  type)
        {
            // Extension list handed to the resource panel; a type not in the switch leaves it
            // empty, leaves _filterStr empty and keeps the form title.
            string str = string.Empty;
            switch (type)
            {
                case Elderel.Controller.OfficeDocumentType.PowerPoint :
                    // Each filter is description|pattern pairs, one pair for the old format and
                    // one for the 2007 format.
                    _filterStr = "Microsoft Office PowerPoint(*.PPT)|*.PPT|Microsoft Office PowerPoint 2007(*.PPTX)|*.PPTX";
                    this.Text = "PowerPoint";
                    str = ".ppt|.pptx";
                    break ;
                case Elderel.Controller.OfficeDocumentType.Excel :
                    _filterStr = "Microsoft Office Excel(*.XLS)|*.XLS|Microsoft Office Excel 2007(*.XLSX)|*.XLSX";
                    this.Text = "Excel";
                    str = ".xls|.xlsx";
                    break ;
                case Elderel.Controller.OfficeDocumentType .Word:
                    _filterStr = "Microsoft Office Word(*.DOC)|*.DOC|Microsoft Office Word 2007(*.DOCX)|*.DOCX";
                    this.Text = "Word";
                    str = ".doc|.docx";
                    break ;
            }
            this.resourcePanel1.TextExt = str;
            this.resourcePanel1.Type = "Text";
        }

        /// <summary>
        /// 全屏放映时发生。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdb_FullScreen_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        /// <summary>
        ///窗口放映时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdb_Customize_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            
                string officeName = string.Empty ;
                string officePath = string.Empty;
                string officeFile = string.Empty;
                #region 转换PowerPoint、Excel、Word、office分支
                

                // A blank or whitespace-only path shows tip 1034 and leaves the dialog open with
                // no DialogResult set.
                if (!string.IsNullOrEmpty(this.txtOfficeSrc.Text.Trim()))
                {
                    officeName = Path.GetFileNameWithoutExtension(this.txtOfficeSrc.Text.Trim());
                    // A true result rejects the name: tip 1032 is shown, DialogResult becomes No
                    // and nothing is converted.
                    if (Tools.Instance().CheckString(officeName))
                    {
                        MessageBox.Show("1032: "+Resource.tipsFileNameContainSC);
                        this.DialogResult = System.Windows.Forms.DialogResult.No;
                        return;
                    }
                    // Control values are read into locals before the callback, so the callback
                    // works with these strings.
                    bool isUpdate = this.chkUpdate.Checked;
                    string officeSrc = this.txtOfficeSrc.Text.Trim();
                    string width = this.txtWidth.Text.Trim();
                    string height = this.txtHeight.Text.Trim();

                    LoadingHandler.Show(this,(args)=>
                    {
                        try
                        {
                            // Sets this thread's UI culture from the Language setting so Resource
                            // messages shown in the callback use that language.
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(AppSetUtility.Instance().GetValue("Language"));
                            #region powerpoint
                            if (this.Component.DocumentType == OfficeDocumentType.PowerPoint)
                            {
                                // For a source C:\docs\report.pptx, officeName is "report" and the
                                // output is <StartupPath>\Project\OfficeHtml\PPT\report.html.
                                officePath = Path.Combine(Application.StartupPath, "Project\\OfficeHtml\\PPT\\");
                                Tools.Instance().CheckAndCreateDir(officePath);
                                officeFile = Path.Combine(officePath, officeName + ".html");
                                // Conversion is skipped when the HTML already exists and Update is
                                // unchecked, so sources with the same file name in different
                                // folders map to one output.
                                if (!File.Exists(officeFile) || isUpdate)//如果不存在 重新从新转换一次PPT
                                    OfficeConvert.Instance().ConvertPPT(officeFile, officeSrc);
                            }
                            #endregion

                            #region excel
                            if (this.Component.DocumentType == OfficeDocumentType.Excel)
                            {
                                officePath = Path.Combine(Application.StartupPath, "Project\\OfficeHtml\\EXCEL\\");
                                Tools.Instance().CheckAndCreateDir(officePath);
                                officeFile = Path.Combine(officePath, officeName + ".html");
                                if (!File.Exists(officeFile) || isUpdate)//如果不存在 重新从新转换一次Excel
                                    OfficeConvert.Instance().ConvertExcel(officeFile, officeSrc);
                            }
                            #endregion

                            #region word office
                            if (this.Component.DocumentType == OfficeDocumentType.Word)
                            {
                                officePath = Path.Combine(Application.StartupPath, "Project\\OfficeHtml\\WORD\\");
                                Tools.Instance().CheckAndCreateDir(officePath);
                                officeFile = Path.Combine(officePath, officeName + ".html");
                                if (!File.Exists(officeFile) || isUpdate)//如果不存在 重新从新转换一次word
                                    OfficeConvert.Instance().ConvertWord(officeFile, officeSrc);
                            }
                            #endregion
                            //在FilePath中保存filename,由OpenWordOffice用filename组合正确的网页地址
                            this.Component.FilePath = officeName;
                            // DisplayZoom is set only in Custom mode; in full-screen mode it keeps
                            // whatever value the component already had.
                            if (this.Component.DisplayMode == DisplayMode.Custom)
                            {
                                //放映尺寸
                                if (Tools.Instance().CheckNumber(width) && Tools.Instance().CheckNumber(height))
                                {
                                    // Widths "1024" and "768" give Size(1024, 768); if either
                                    // fails CheckNumber, such as "abc", the size falls back to
                                    // 800x600.
                                    this.Component.DisplayZoom = new Size(int.Parse(width), int.Parse(height));
                                }
                                else
                                {
                                    //当换算不正确时，默认为800x600
                                    this.Component.DisplayZoom = new Size(800, 600);
                                }
                            }
                            // Reached only when every conversion step finished without throwing.
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        catch (Exception)
                        {
                            // Any exception in the callback, including from a converter or
                            // int.Parse, ends here with tip 1033 and DialogResult No.
                            MessageBox.Show("1033: " + Resource.tipsFileConverErr);
                            this.DialogResult = System.Windows.Forms.DialogResult.No;
                        }
                        #endregion
                    });
                    // Runs after LoadingHandler.Show returns, whether the conversion succeeded or
                    // failed.
                    this.Close();
                }
                else
                {
                    MessageBox.Show("1034: " + Resource.tipsSelectFile);
                    return;
                }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 选择本地Office文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoose_Click(object sender, EventArgs e)
        {
            // _filterStr stays empty when the dialog was built without a component or with an
            // unmatched type, so the button then does nothing.
            if (string.IsNullOrEmpty(_filterStr)) return;

            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = _filterStr;
                // The path box changes only on OK; cancelling the file dialog keeps the previous
                // path.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.txtOfficeSrc.Text = dialog.FileName;
                }
            }
        }
    }
}
