/*
 * Shows two libraries of image resources, "Template" and "Motherboard" records, as thumbnails,
 * keeps only the records whose size equals the requested width and height, and lets the user pick
 * one. On Load, BindImageTemplate and BindMotherboard each query their library and pass each row
 * whose file exists under Application.StartupPath to InsertToImageListView, which stores the
 * DataRow in the item's Tag. The same two methods delete library records whose files are missing.
 * Item click handlers read a path column back from Tag into the public txtImageSrc and put the
 * kind into the public lbl_Type. Double-click or confirm then closes the dialog with OK so the
 * caller can read both.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Elderel.Core.Command;
using System.Data;
using Elderel.ResourceLib;
using System.Drawing;
using Manina.Windows.Forms;
using View = Manina.Windows.Forms.View;
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// Pass the size through the Size constructor before the dialog is shown, because the Load
    /// handler reads it to build both filters.
    /// </summary>
    public class TemplateDialog : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose then disposes the form
            // and the controls it holds.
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.imageListView1 = new Manina.Windows.Forms.ImageListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.MBimageListView = new Manina.Windows.Forms.ImageListView();
            this.btnSumbit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtImageSrc = new System.Windows.Forms.TextBox();
            this.lbl_Type = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(1, 3);
            this.tabControl1.Size = new System.Drawing.Size(690, 472);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.imageListView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tabPage1.Size = new System.Drawing.Size(682, 446);
            this.tabPage1.TabIndex = 0;          
            this.tabPage1.Text = Resource.wdIamgeTemplate;
            this.tabPage1.Font = new Font(Resource.wdFontFaimlyT, 10.5f);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // imageListView1
            // 
            this.imageListView1.DefaultImage = Resource.DefaultImage;
            this.imageListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageListView1.Location = new System.Drawing.Point(3, 3);
            this.imageListView1.Size = new System.Drawing.Size(676, 440);
            this.imageListView1.TabIndex = 0;
            this.imageListView1.ErrorImage = Resource.ErrorImage;
            this.imageListView1.HeaderFont = new Font(Resource.wdSongTi, 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.imageListView1.Name = "imageListView1";
            this.imageListView1.SortColumn = Manina.Windows.Forms.ColumnType.FocalLength;
            this.imageListView1.ItemClick += new ItemClickEventHandler(imageListView1_ItemClick);
            this.imageListView1.ItemDoubleClick += new ItemDoubleClickEventHandler(imageListView1_ItemDoubleClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.MBimageListView);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tabPage2.Size = new System.Drawing.Size(682, 446);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = Resource.wdContTemp;
            this.tabPage2.Font = new Font(Resource.wdFontFaimlyT, 10.5f);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // MBimageListView
            // 
            this.MBimageListView.DefaultImage = Resource.DefaultImage;
            this.MBimageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MBimageListView.Location = new System.Drawing.Point(3, 3);
            this.MBimageListView.Size = new System.Drawing.Size(676, 440);
            this.MBimageListView.TabIndex = 0;
            this.MBimageListView.ErrorImage = Resource.ErrorImage;
            this.MBimageListView.HeaderFont = new Font(Resource.wdSongTi, 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.MBimageListView.Name = "MBimageListView";
            this.MBimageListView.SortColumn = Manina.Windows.Forms.ColumnType.FocalLength;
            this.MBimageListView.ItemClick += new ItemClickEventHandler(MBimageListView_ItemClick);
            this.MBimageListView.ItemDoubleClick += new ItemDoubleClickEventHandler(MBimageListView_ItemDoubleClick);
            // 
            // btnSumbit
            // 
            this.btnSumbit.Text = Resource.wdConfirm;
            this.btnSumbit.Font = new Font(Resource.wdFontFaimlyC, 9f);
            this.btnSumbit.Location = new System.Drawing.Point(512, 482);
            this.btnSumbit.Size = new System.Drawing.Size(75, 23);
            this.btnSumbit.TabIndex = 1;
            this.btnSumbit.Name = "btnSumbit";
            this.btnSumbit.UseVisualStyleBackColor = true;
            this.btnSumbit.Click += new System.EventHandler(this.btnSumbit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.Font = new Font(Resource.wdFontFaimlyC, 9f);
            this.btnCancel.Location = new System.Drawing.Point(599, 482);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtImageSrc
            // 
            this.txtImageSrc.Location = new System.Drawing.Point(5, 483);
            this.txtImageSrc.Size = new System.Drawing.Size(426, 21);
            this.txtImageSrc.TabIndex = 3;
            this.txtImageSrc.Visible = false;
            this.txtImageSrc.Font = new Font(Resource.wdFontFaimlyC, 9f);
            this.txtImageSrc.Name = "txtImageSrc";
            // 
            // lbl_Type
            // 
            this.lbl_Type.Text = Resource.wdType;
            this.lbl_Type.Font = new Font(Resource.wdFontFaimlyC, 9f);
            this.lbl_Type.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Type.AutoSize=false;
            this.lbl_Type.Location = new System.Drawing.Point(438, 487);
            this.lbl_Type.Size = new System.Drawing.Size(67, 12);
            this.lbl_Type.TabIndex = 4;
            this.lbl_Type.Visible = false;
            this.lbl_Type.Name = "lbl_Type";
            // 
            // TemplateDialog
            this.Text = Resource.wdTemplate;
            this.Font = new Font(Resource.wdFontFaimlyC, 9);
            this.ClientSize = new System.Drawing.Size(692, 516);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_Type);
            this.Controls.Add(this.txtImageSrc);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSumbit);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = true;
            this.Name = "TemplateDialog";
            this.Icon = Resource.newmicon;
            this.ShowIcon = true;
            this.ShowInTaskbar = false;//隐藏于任务栏
            this.Load += new System.EventHandler(this.TemplateDialog_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button btnSumbit;
        private Button btnCancel;
        private ImageListView imageListView1;

        /// <summary>
        /// Public so the caller can read the chosen relative path after the dialog returns OK.
        /// </summary>
        public TextBox txtImageSrc;

        /// <summary>
        /// Set only by the Size constructor, then read during Load to build the "Width*Height"
        /// filter text for both libraries.
        /// </summary>
        private Size _size = new Size(0, 0);

        /// <summary>
        /// 初始化TemplateDialog类。
        /// </summary>
        public TemplateDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 初始化TemplateDialog类
        /// </summary>
        /// <param name="size">指定查找的模板宽高</param>
        public TemplateDialog(Size size)
            : this()
        {
            // Assigned after this() has run InitializeComponent, but before Load fires, so both
            // bind methods see this value.
            _size = size;
        }

        /// <summary>
        /// tabPage2 is added to the tab control first, so the motherboard tab is the one shown on
        /// open.
        /// </summary>
        private TabPage tabPage2;
        /// <summary>
        /// Holds the Motherboard thumbnails filled by BindMotherboard; its click handlers return
        /// BM_FILE_PATH rather than the thumbnail file.
        /// </summary>
        private ImageListView MBimageListView;
        /// <summary>
        /// Public so the caller can read the chosen kind, "Template" or "Motherboard", set by the
        /// item handlers.
        /// </summary>
        public Label lbl_Type;

        /// <summary>
        /// Template items are bound first and Motherboard items second; each method clears and
        /// refills only its own list.
        /// </summary>
        private void TemplateDialog_Load(object sender, EventArgs e)
        {
            // Both libraries load on open, and each load may delete records whose files are gone.
            BindImageTemplate();

            BindMotherboard();

        }

        /// <summary>
        /// 绑定资源库中的模板
        /// </summary>
        private void BindImageTemplate()
        {
            // Collects the quoted names of matching rows whose file is missing, so they can be
            // deleted together after the loop.
            string delId = "";

            // Reads the whole Template library and then filters it in memory with
            // DataTable.Select.
            DataTable dtTemplate = ResourceManageClass.GetResourceManageData("Template", "").Tables[0];
            // Only rows whose size column equals "Width*Height" are listed; for an 800x600 request
            // the filter is TM_SIZE = '800*600'. With the parameterless constructor _size stays
            // 0x0, so only "0*0" records match.
            DataRow[] rows = dtTemplate.Select(string.Format("TM_SIZE = '{0}'", _size.Width.ToString() + "*" + _size.Height.ToString()));

            // Thumbnails are drawn at 126x96 in both lists.
            imageListView1.View = View.Thumbnails;
            this.imageListView1.IsClickSelect = false;
            this.imageListView1.ThumbnailSize = new Size(126, 96);

            this.imageListView1.SuspendLayout();
            // Clearing first means a second bind replaces the items instead of adding duplicates.
            this.imageListView1.Items.Clear();
            this.imageListView1.ResumeLayout(true);

            if (rows.Length > 0)
            {
                System.Drawing.Bitmap bmpSource = null;
                int index = 0;
                // Walks the matches from last to first, so items are added in the reverse of
                // Select's order. The index counter advances only when an item is added.
                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    DataRow row = rows[i];

                    // TM_FILE_PATH must begin with a separator for this plain concatenation to
                    // form a valid path.
                    string filePath = Application.StartupPath + row["TM_FILE_PATH"].ToString();
                    //文件名称
                    string fileName = row["TM_FILE_NAME"].ToString();
                    // The size text, for example "800*600", becomes the caption prefix in
                    // InsertToImageListView.
                    string fileSize = row["TM_SIZE"].ToString();

                    if (File.Exists(filePath))
                    {
                        // The stored path is joined straight onto Application.StartupPath, so it
                        // is kept relative to the program folder.
                        InsertToImageListView(index, filePath, fileName, row, bmpSource, fileSize, "Template");

                        //添加图片项
                        index++;
                    }
                    else
                    {
                        // Removing the row changes only the in-memory table; the rows array was
                        // filled by Select beforehand, so the loop still visits every element.
                        dtTemplate.Rows.Remove(row);
                        // Builds a quoted, comma-separated name list with single quotes doubled;
                        // names a.png and b'c.png give 'a.png','b''c.png', (the trailing comma is
                        // cut before deleting).
                        delId = delId + "'" + fileName.Replace("'", "''") + "',";
                    }


                }

                // Missing files are collected first and deleted from the library in one call after
                // the loop.
                if (!string.IsNullOrEmpty(delId))
                {
                    ResourceManageClass.DeleteResourceData("Template", delId.Substring(0, delId.Length - 1));
                }
            }
        }

        /// <summary>
        /// 绑定资源库中的底衬
        /// </summary>
        private void BindMotherboard()
        {
            string delId = "";

            // Uses the same steps as BindImageTemplate, but on the Motherboard library and its BM_
            // columns.
            DataTable dtTemplate = ResourceManageClass.GetResourceManageData("Motherboard", "").Tables[0];
            // Example: a 1024x768 request gives the filter BM_SIZE = '1024*768'.
            DataRow[] rows = dtTemplate.Select(string.Format("BM_SIZE = '{0}'", _size.Width.ToString() + "*" + _size.Height.ToString()));



            MBimageListView.View = View.Thumbnails;
            this.MBimageListView.IsClickSelect = false;
            this.MBimageListView.ThumbnailSize = new Size(126, 96);


            this.MBimageListView.SuspendLayout();
            this.MBimageListView.Items.Clear();
            this.MBimageListView.ResumeLayout(true);

            if (rows.Length > 0)
            {
                System.Drawing.Bitmap bmpSource = null;
                int index = 0;
                // Iterates in reverse, like the template loop, so the display order matches the
                // other tab.
                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    DataRow row = rows[i];

                    // The thumbnail comes from BM_IMG_FILE_PATH, but the value shown and returned
                    // on selection is BM_FILE_PATH.
                    string filePath = Application.StartupPath + row["BM_IMG_FILE_PATH"].ToString();
                    //文件名称
                    string fileName = row["BM_FILE_PATH"].ToString();
                    string fileSize = row["BM_SIZE"].ToString();

                    if (File.Exists(filePath))
                    {
                        InsertToImageListView(index, filePath, fileName, row, bmpSource, fileSize, "Motherboard");
                        //添加图片项
                        index++;
                    }
                    else
                    {
                        // The quoted entry here is BM_FILE_PATH, because that column, not the
                        // thumbnail path, names the record to delete.
                        dtTemplate.Rows.Remove(row);
                        delId = delId + "'" + fileName.Replace("'", "''") + "',";
                    }


                }

                if (!string.IsNullOrEmpty(delId))
                {
                    // The closing comma is stripped so the list can be passed as a single quoted
                    // set.
                    ResourceManageClass.DeleteResourceData("Motherboard", delId.Substring(0, delId.Length - 1));
                }
            }


        }

        /// <summary>
        /// 填充imageView数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <param name="row"></param>
        /// <param name="bmpSourcePath"></param>
        /// <param name="fileSize"></param>
        private void InsertToImageListView(int index, string filePath, string fileName, DataRow row, System.Drawing.Image bmpSourcePath, string fileSize,string type)
        {
            //添加imageListView元素
            ImageListViewItem imgitem = new ImageListViewItem(filePath);
            // The click handlers cast Tag back to DataRow and read the path column from it, so Tag
            // must stay the source row.
            imgitem.Tag = row;

            // Caption example: fileSize "800*600" and fileName "bg.png" give "(800*600)bg".
            imgitem.Text = "(" + fileSize + ")" + Path.GetFileNameWithoutExtension(fileName);

            // The type string picks the target list; a value other than "Template" or
            // "Motherboard" adds the item nowhere.
            if (type == "Template")
            {
                this.imageListView1.SuspendLayout();
                this.imageListView1.Items.Add(imgitem);
                this.imageListView1.ResumeLayout(true);
            }
            else if (type == "Motherboard")
            {
                this.MBimageListView.SuspendLayout();
                this.MBimageListView.Items.Add(imgitem);
                this.MBimageListView.ResumeLayout(true);
            }


        }

        /// <summary>
        /// The result depends only on the current text in txtImageSrc. With no item clicked, that
        /// text is whatever the text box holds, so the outcome rests on CheckString alone.
        /// </summary>
        private void btnSumbit_Click(object sender, EventArgs e)
        {
            // Closes with OK only when CheckString returns false for the chosen name without
            // extension; otherwise the dialog stays open and shows a message.
            if (!Tools.Instance().CheckString(Path.GetFileNameWithoutExtension(this.txtImageSrc.Text)))
            {
                this.DialogResult = DialogResult.OK;

                this.Close();
            }
            else
            {
                // The dialog stays open and DialogResult is left unchanged, so the user can pick
                // again.
                MessageBox.Show("1030: ");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The result is set before closing so that ShowDialog returns Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// 图像模板单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void imageListView1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A single click only records the choice; the dialog closes on confirm or
            // double-click.
            this.lbl_Type.Text = "Template";
            // The cast relies on InsertToImageListView having stored the source DataRow in Tag.
            ImageListViewItem imgview = e.Item;
            DataRow temp = ((DataRow)imgview.Tag);
            // The returned value is the stored relative path, without Application.StartupPath in
            // front.
            this.txtImageSrc.Text = temp["TM_FILE_PATH"].ToString();
        }

        /// <summary>
        /// 图像模板双击单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void imageListView1_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            // Does the same as a single click on a template item, then closes the dialog with OK
            // without going through CheckString.
            this.lbl_Type.Text = "Template";
            ImageListViewItem imgview = e.Item;
            DataRow temp = ((DataRow)imgview.Tag);
            this.txtImageSrc.Text = temp["TM_FILE_PATH"].ToString();
            // DialogResult is set before Close so the caller sees OK.
            this.DialogResult = DialogResult.OK;

            this.Close();

        }

        /// <summary>
        /// 底衬单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MBimageListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sets the kind so the caller can tell which library, and so which column's format,
            // the path in txtImageSrc comes from.
            this.lbl_Type.Text = "Motherboard";
            ImageListViewItem imgview = e.Item;
            DataRow temp = ((DataRow)imgview.Tag);
            // This is the BM_FILE_PATH value, which can differ from the BM_IMG_FILE_PATH image
            // shown as the thumbnail.
            this.txtImageSrc.Text = temp["BM_FILE_PATH"].ToString();
        }

        /// <summary>
        /// 底衬双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MBimageListView_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            // Records the motherboard choice and closes right away, skipping the name check that
            // the confirm button applies.
            this.lbl_Type.Text = "Motherboard";
            ImageListViewItem imgview = e.Item;
            DataRow temp = ((DataRow)imgview.Tag);
            this.txtImageSrc.Text = temp["BM_FILE_PATH"].ToString();
            // DialogResult is set before Close so the caller sees OK.
            this.DialogResult = DialogResult.OK;

            this.Close();
        }

    }
}
