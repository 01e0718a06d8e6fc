/*
 * Lists the resources of one category as thumbnails in an ImageListView and reports the file paths
 * the user picks. On Load, CreateListView reads a DataTable for Type, sets the column prefix
 * FieldHeadName and hands the rows to one of four View methods. Each View method stores the source
 * DataRow in the item's Tag, and later code reads columns from that Tag as prefix plus suffix.
 * Paths already chosen in OldResourceSrcs, joined by '*', are preselected and re-raised through
 * ResourceSelect. Clicks fill the detail labels and raise ResourceSelect with one path or a '*'
 * joined list, so Type, MutiSelect, TextExt and OldResourceSrcs must be set before the control
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Elderel.Core.Command;
using System.Data;
using Elderel.Controller;
using Manina.Windows.Forms;
using Elderel.Core.Model;
using Elderel.ResourceLib;
namespace Elderel.controllerLibrary
{
    public partial class ResourcePanel : UserControl
    {

        #region SeeInterface 資源面板的應用介面
        /// <summary>
        /// 物件在子清單類型
        /// </summary>
        private string _type;
        /// <summary>
        /// Full paths (startup path plus stored relative path) joined by '*'; read at load to
        /// preselect items, and in multi-select mode a deselected item's path is cut out of it.
        /// </summary>
        public string OldResourceSrcs
        {
            get { return _oldResourceSrcs; }
            set { _oldResourceSrcs = value; }
        }
        #region SeeParameter 在週遭模型中所要使用的到的參數
        /// <summary>
        /// Raised once at load when OldResourceSrcs is non-empty, and on every item click; FilePath
        /// holds one path or several joined by '*'.
        /// </summary>
        public event EventHandler<ResourceSelectEventArgs> ResourceSelect;
        /// <summary>
        /// Raised only when an item is double-clicked, with that item's startup path plus its
        /// stored file path.
        /// </summary>
        public event EventHandler<ResourceSelectEventArgs> ResourceDoubleClick;
        /// <summary>
        /// FilePath is a single string, which may hold several paths separated by '*'.
        /// </summary>
        public class ResourceSelectEventArgs : EventArgs
        {
            private string _filePath;
            public string FilePath { get { return _filePath; } set { _filePath = value; } }
        }
        #endregion
        /// <summary>
        /// Chooses both the query passed to ResourceManageClass and the column prefix; a null or
        /// empty value makes CreateListView return with an empty list and no event.
        /// </summary>
        public string Type { get { return _type; } set { _type = value; } }
        private bool fshowckbox;
        public bool Showcheckbox { get { return fshowckbox; } set { fshowckbox = value; } }
        private string fTextExt;
        /// <summary>
        /// For the "Text" type this is matched twice: by substring against each file's extension,
        /// then as a whole string such as ".doc|.docx" to pick the icon.
        /// </summary>
        public string TextExt { get { return fTextExt; }set { fTextExt = value; } }
        private bool fMutiSelect = false;
        /// <summary>
        /// When true, clicks collect items in imageItems and ResourceSelect reports every collected
        /// path; the value is also copied to the list's IsClickSelect.
        /// </summary>
        public bool MutiSelect { get { return fMutiSelect; } set { fMutiSelect = value; } }
        #endregion


        #region SeeField 全局變數
        //控件屬性
        string FieldHeadName = string.Empty;
        /// <summary>
        /// Items currently counted as selected in multi-select mode; preselected items are added at
        /// load and clicked items are added or removed on click.
        /// </summary>
        List<ImageListViewItem> imageItems = new List<ImageListViewItem>();
        #endregion

        private string _oldResourceSrcs = "";
        public ResourcePanel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The list is built only here, so properties set after the control is shown have no effect
        /// until it loads again.
        /// </summary>
        private void ResourcePanel_Load(object sender, EventArgs e)
        {
            CreateListView();
        }
        /// <summary>
        /// 根據類型 顯示列表
        /// </summary>
        private void CreateListView()
        {
            if (string.IsNullOrEmpty(Type)) return;
            if (MutiSelect)
            {
                lvDisplayList.IsClickSelect = true;
            }
            else
            {
                lvDisplayList.IsClickSelect = false;
            }
            lvDisplayList.SuspendLayout();
            // Clears earlier items so that a second load does not add duplicates.
            lvDisplayList.Items.Clear();
            lvDisplayList.ResumeLayout(true);
            // Only the first table is used; the View methods walk its rows from last to first, so
            // the last row appears first in the list.
            DataTable dt = ResourceManageClass.GetResourceManageData(Type, null).Tables[0];
            //判斷是否取到值
            if (dt.Rows.Count > 0)
            {
                // Each case sets the prefix that later code uses for column names; any other Type
                // leaves FieldHeadName empty and the list empty. Weibo hides the detail strip
                // through ItemPresentation and enlarges the thumbnails, and OnlineTV uses an empty
                // prefix, so its columns are read as "name" and "img".
                switch (Type)
                {
                    case "Video": FieldHeadName = "VM"; lalPlayLength.Visible = true; lalPlayLengthData.Visible = true; ViewVideoOrMusicOrFlashList(dt, Application.StartupPath + "\\images\\Video.gif"); break;
                    case "Music": FieldHeadName = "MM"; lalPlayLength.Visible = true; lalPlayLengthData.Visible = true; ViewVideoOrMusicOrFlashList(dt, Application.StartupPath + "\\images\\Music.gif"); break;
                    case "Flash": FieldHeadName = "FM"; lalPlayLength.Visible = true; lalPlayLengthData.Visible = true; ViewVideoOrMusicOrFlashList(dt, Application.StartupPath + "\\images\\Flash.gif"); break;
                    case "Image": FieldHeadName = "IM"; labPixel.Visible = true; labPixelData.Visible = true; ViewImageOrTemplateList(dt); break;
                    case "Text": FieldHeadName = "TM"; ViewOfficeList(dt); break;
                    case "Weibo": FieldHeadName = "WUC"; ItemPresentation = false; tableLayoutPanel1.Size = new Size(405, 430); lvDisplayList.Size = new Size(405, 430); lvDisplayList.ThumbnailSize = new Size(175, 170); ViewImageOrTemplateList(dt);
                        break;
                    case "OnlineTV": FieldHeadName = ""; lalPlayLength.Visible = true; lalPlayLengthData.Visible = true; tableLayoutPanel1.Size = new Size(405, 200); lvDisplayList.Size = new Size(405, 200); ViewOnlineTVList(dt); break;
                }
            }
            if (!string.IsNullOrEmpty(OldResourceSrcs))
            {
                string eventSrcs = "";
                // A trailing '*' produces an empty last entry, which the loop below handles as its
                // own case.
                string[] arrSrc = OldResourceSrcs.Split('*');
                int lengthSrc = arrSrc.Length;
                // j starts at 1 and grows on each match or empty entry; once it passes the entry
                // count the scan stops. For "C:\a*C:\b" there are 2 entries, and after both match
                // j is 3 and the loop ends.
                int j = 1;
                foreach (ImageListViewItem item in lvDisplayList.Items)
                {
                    DataRow row = (DataRow)item.Tag;
                    foreach (string src in arrSrc)
                    {
                        // An empty entry ends the comparison for the current item and still counts
                        // toward j, so entries after it are not compared for that item.
                        if (string.IsNullOrEmpty(src)) { j = j + 1; break; }
                        // The comparison is case-insensitive and uses the full path, the same form
                        // that ItemClick writes into OldResourceSrcs.
                        if ((Application.StartupPath + row[FieldHeadName + "_FILE_PATH"]).ToString().ToLower() == src.ToLower())
                        {
                            imageItems.Add(item);
                            item.Selected = true;
                            j = j + 1;
                            break;
                        }
                    }
                    if (j > lengthSrc)
                    {
                        break;
                    }
                }
                // The event carries the original string unchanged, whether or not any item
                // matched.
                eventSrcs = OldResourceSrcs;
                if (ResourceSelect != null)
                {
                    ResourceSelect(this, new ResourceSelectEventArgs { FilePath = eventSrcs });
                }
            }


        }
        /// <summary>
        /// Builds the list for the "Text" type: it keeps rows whose extension appears in TextExt
        /// and whose file exists, and uses one icon for all of them. The icon depends on TextExt as
        /// a whole, so any value other than the three listed cases leaves the icon path empty.
        /// </summary>
        private void ViewOfficeList(DataTable dt)
        {
            string path = "";
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow ddr = dt.Rows[i];
                string filePath1 = System.Windows.Forms.Application.StartupPath + ddr[FieldHeadName + "_FILE_PATH"].ToString();
                string fileName1 = ddr[FieldHeadName + "_FILE_NAME"].ToString();
                string extension = Path.GetExtension(fileName1);
                // This is a substring test, so ".doc" passes for ".doc|.docx". A file with no
                // extension gives an empty string, for which IndexOf returns 0, so that file is
                // not skipped.
                if (TextExt.IndexOf(extension.ToLower()) < 0) continue;
                if (File.Exists(filePath1))
                {
                    switch (TextExt)
                    {
                        case ".doc|.docx":
                            path = System.Windows.Forms.Application.StartupPath + "\\images\\word.gif";
                            break;
                        case ".xls|.xlsx":
                            path = System.Windows.Forms.Application.StartupPath + "\\images\\excel.gif";
                            break;
                        case ".ppt|.pptx":
                            path = System.Windows.Forms.Application.StartupPath + "\\images\\ppt.gif";
                            break;                            
                    }
                    ImageListViewItem imageItem1 = new ImageListViewItem(path);
                    imageItem1.Tag = ddr;
                    imageItem1.Text = fileName1;
                    lvDisplayList.SuspendLayout();
                    lvDisplayList.Items.Add(imageItem1);
                    lvDisplayList.ResumeLayout(true);
                }
            }
        }
        /// <summary>
        /// 視頻 音樂 flash
        /// </summary>
        /// <param name="dt"></param>
        private void ViewVideoOrMusicOrFlashList(DataTable dt, string imagePath)
        {
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow ddr = dt.Rows[i];
                string filePath1 = System.Windows.Forms.Application.StartupPath + ddr[FieldHeadName + "_FILE_PATH"].ToString();
                string fileName1 = ddr[FieldHeadName + "_FILE_NAME"].ToString();
                if (File.Exists(filePath1))
                {
                    ImageListViewItem imageItem1 = new ImageListViewItem(imagePath);
                    imageItem1.Tag = ddr;
                    imageItem1.Text = fileName1;
                    lvDisplayList.SuspendLayout();
                    lvDisplayList.Items.Add(imageItem1);
                    lvDisplayList.ResumeLayout(true);
                }
            }
        }

        private void ViewOnlineTVList(DataTable dt)
        {
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow ddr = dt.Rows[i];
                string fileName1 = ddr[FieldHeadName+"name"].ToString();
                string path = ddr[FieldHeadName+"img"].ToString().Replace("\\\\", "\\");
                if (path.ToLower().StartsWith("http"))
                {
                    path = path.Replace("/", "//");
                }
                else
                {
                    path = System.Windows.Forms.Application.StartupPath + path;
                    path = path.Replace("\\", "//");
                }
                ImageListViewItem imageItem1 = new ImageListViewItem(path);
                imageItem1.Tag = ddr;
                imageItem1.Text = fileName1;
                lvDisplayList.SuspendLayout();
                // The thumbnail size is set again on each item, to 100 by 60.
                lvDisplayList.ThumbnailSize = new Size(100, 60);
                lvDisplayList.Items.Add(imageItem1);
                lvDisplayList.ResumeLayout(true);
            }
        }
        /// <summary>
        /// 圖片 模板 微博  背景
        /// </summary>
        /// <param name="dt"></param>
        private void ViewImageOrTemplateList(DataTable dt)
        {
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow ddr = dt.Rows[i];
                string filePath1 = "";
                ImageListViewItem imageItem1=null;
                switch (Type)
                {
                    case "Weibo":
                        filePath1 = System.Windows.Forms.Application.StartupPath + ddr["WUC_PREVIEW_IMG"].ToString();
                        if (!File.Exists(filePath1))
                        {
                            continue;
                        }
                        string text = ddr["WUC_NAME"].ToString();
                        imageItem1 = new ImageListViewItem(null, text, filePath1);
                        try
                        {
                            // Sets the library's non-public isVirtualItem field to false on the
                            // item built with the three-argument constructor. If the field is not
                            // found nothing changes, and if reflection throws the item is rebuilt
                            // from the path alone, which drops the WUC_NAME text.
                            FieldInfo info = typeof(ImageListViewItem).GetField("isVirtualItem", BindingFlags.Instance | BindingFlags.NonPublic);
                            if (info != null)
                            {
                                info.SetValue(imageItem1, false);
                            }

                        }
                        catch
                        {
                            imageItem1 = new ImageListViewItem(filePath1);
                        }
                        break;
                    default:
                        filePath1 = System.Windows.Forms.Application.StartupPath + ddr[FieldHeadName + "_FILE_PATH"].ToString();
                        if (File.Exists(filePath1))
                        {
                            imageItem1 = new ImageListViewItem(filePath1);
                        }
                        break;
                }
                if (imageItem1 != null)
                {
                    imageItem1.Tag = ddr;
                    lvDisplayList.SuspendLayout();
                    lvDisplayList.Items.Add(imageItem1);
                    lvDisplayList.ResumeLayout(true);
                }
            }
        }
        /// <summary>
        /// 當單個元素雙擊時事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvDisplayList_ItemDoubleClick(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
        {
            if (ResourceDoubleClick != null)
            {
                ImageListViewItem row = e.Item;
                DataRow dr = (DataRow)row.Tag;
                string filePath1 = "";
                filePath1 = System.Windows.Forms.Application.StartupPath + dr[FieldHeadName + "_FILE_PATH"].ToString();                
                ResourceDoubleClick(this, new ResourceSelectEventArgs { FilePath = filePath1});
            }
        }
        /// <summary>
        /// 當單個元素被選中時的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvDisplayList_ItemClick(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
        {
            ImageListViewItem row = e.Item;
            DataRow dr = (DataRow)row.Tag;
            // OnlineTV rows are read without the size column, so the size label is left unchanged.
            if (Type != "OnlineTV")
            {
                lalFileSizeData.Text = dr[FieldHeadName + "_FILE_SIZE"].ToString();
            }
            int w, h;
            switch (Type)
            {
                case "Image":
                    // The pixel size comes from the list item's Dimensions, not from a column in
                    // the row.
                    w = e.Item.Dimensions.Width;
                    h = e.Item.Dimensions.Height;
                    labPixelData.Text = w.ToString() + "*" + h.ToString();
                    break;
                case "Video":
                case "Flash":
                case "Music":
                    lalPlayLengthData.Text = dr[FieldHeadName + "_PLAY_TIME"].ToString();
                    break;
            }
            string allFile = "";
            if (MutiSelect)
            {
                if (row.Selected)
                {
                    if (!imageItems.Contains(row))
                    {
                        imageItems.Add(row);
                    }
                }
                else
                {
                    if (imageItems.Contains(row))
                    {
                        imageItems.Remove(row);
                        string dr1 = Application.StartupPath + ((DataRow)row.Tag)[FieldHeadName + "_FILE_PATH"].ToString();
                        // The path is removed together with its trailing '*' when present, and
                        // otherwise on its own, so the remaining list keeps a single separator
                        // between entries.
                        if (OldResourceSrcs.Contains(dr1 + "*"))
                        {
                            OldResourceSrcs = OldResourceSrcs.Replace(dr1 + "*", "");
                        }
                        else if (OldResourceSrcs.Contains(dr1))
                        {
                            OldResourceSrcs = OldResourceSrcs.Replace(dr1, "");
                        }
                    }
                }
                if (OldResourceSrcs != null && OldResourceSrcs != "")
                {
                    // A '*' is added so that appended paths stay separated.
                    if (OldResourceSrcs.EndsWith("*"))
                    {
                        allFile = OldResourceSrcs;
                    }
                    else
                    {
                        allFile = OldResourceSrcs + "*";
                    }
                }
                foreach (ImageListViewItem i in imageItems)
                {
                    string fileName = Application.StartupPath + ((DataRow)i.Tag)[FieldHeadName + "_FILE_PATH"].ToString();
                    // This substring check, which is case-sensitive, skips a path already in the
                    // string, so a preselected item is not listed twice.
                    if (allFile.IndexOf(fileName) == -1)
                    {
                        allFile = allFile + fileName + "*";
                    }
                }
                // Drops the final '*'; an empty string is left as it is.
                if (allFile.Length > 0)
                {
                    allFile = allFile.Substring(0, allFile.Length - 1);
                }
            }
            else
            {
                allFile = Application.StartupPath + dr[FieldHeadName + "_FILE_PATH"].ToString();
            }
            if (ResourceSelect != null)
            {
                ResourceSelect(this, new ResourceSelectEventArgs { FilePath = allFile });
            }
        }
        /// <summary>
        /// 单个元素被选中时的事件
        /// </summary>
        public event ItemClickEventHandler ItemClick
        {
            add
            {
                if (value != null)
                {
                    this.lvDisplayList.ItemClick += value;
                }
            }
            remove
            {
                this.lvDisplayList.ItemClick -= value;
            }
        }
        /// <summary>
        /// 当单个元素双击时事件
        /// </summary>
        public event ItemDoubleClickEventHandler ItemDoubleClick
        {
            add
            {
                if (value != null)
                {
                    this.lvDisplayList.ItemDoubleClick += value;
                }
            }
            remove
            {
                this.lvDisplayList.ItemDoubleClick -= value;
            }
        }
        /// <summary>
        /// Returns the inner list's live collection, or null only when the lvDisplayList field is
        /// null.
        /// </summary>
        public ImageListView.ImageListViewItemCollection Items
        {
            get
            {
                if (lvDisplayList != null)
                {
                    return lvDisplayList.Items;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Write-only switch that shows or hides the bottom detail strip and all six labels in it
        /// at once.
        /// </summary>
        public bool ItemPresentation
        {
            set
            {
                if (value == true)
                {
                    flowLayoutPanel1.Visible = true;
                    labPixel.Visible = true;
                    labPixelData.Visible = true;
                    lalFileSize.Visible = true;
                    lalFileSizeData.Visible = true;
                    lalPlayLength.Visible = true;
                    lalPlayLengthData.Visible = true;
                }
                else
                {
                    flowLayoutPanel1.Visible = false;
                    labPixel.Visible = false;
                    labPixelData.Visible = false;
                    lalFileSize.Visible = false;
                    lalFileSizeData.Visible = false;
                    lalPlayLength.Visible = false;
                    lalPlayLengthData.Visible = false;
                }
            }
        }
    }
}
