/*
 * Inserts a Flash image gallery into the edited document. Insert3DImage shows _3DImageForm, and on
 * OK it removes earlier galleries with the same tag and copies one of three template folders into
 * the project's temp folder. It then copies each chosen image with a one-fifth-size PNG thumbnail,
 * rewrites the template's gallery.xml and gallery_1\items.xml, and inserts an object tag that
 * loads the template's swf. The new concourse item is added only when the markup insert succeeds;
 * otherwise it is marked ineffective. AccordIDRule and GetViewContent let the editor recognise the
 * fixed tag and show a small placeholder picture in place of the player.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Elderel.Controller;
using System.IO;
namespace Elderel._3DImage
{
    /// <summary>
    /// The tag "3DImageInFlash", set in the constructor and again on each insert, is what
    /// SameControllerPredicate and AccordIDRule match against.
    /// </summary>
    [ControllerAttribute("f023DImage", Description = "", Author = "", CreateDate = "")]
    public class _3DImage : BaseController
    {
        /// <summary>
        /// Holds the form only while Insert3DImage runs: it is created there and set back to null
        /// at its end, whatever the dialog result.
        /// </summary>
        private _3DImageForm _3DImageform = null;
        private flashType fFlashType = flashType.Qiang;
        /// <summary>
        /// Template folders under the start-up folder. The same radio buttons that choose one of
        /// these folders later choose the swf file name, so both choices follow one button.
        /// </summary>
        private string fQiangPath = System.Windows.Forms.Application.StartupPath + "\\Components\\flash\\global\\qiang";
        private string fJinZiTaPath = System.Windows.Forms.Application.StartupPath + "\\Components\\flash\\global\\jinzita";
        private string fDiQiuPath = System.Windows.Forms.Application.StartupPath + "\\Components\\flash\\global\\diqiu";
        /// <summary>
        /// Static, so the block that writes items.xml runs for one caller at a time across every
        /// instance of this controller in the process.
        /// </summary>
        static object fLock = new object();
        public _3DImage()
        {
            BgImg = Elderel.ResourceLib.Resource._3DImage;
            IDTag = "3DImageInFlash";
            IsModify = false;
            Description = "3DImage  " + Elderel.ResourceLib.Resource.wdForWindows;
        }
        protected override void ClickInsert()
        {
            Insert3DImage();
        }
        /// <summary>
        /// Runs the whole insert in order: dialog, removal of old items, template copy, image and
        /// thumbnail copy, XML rewrite, markup insert, then concourse registration.
        /// </summary>
        private void Insert3DImage()
        {
            IDTag = "3DImageInFlash";
            _3DImageform =new _3DImageForm();
            DialogResult dlgResult = _3DImageform.ShowDialog();
            //删除以往的课件--开始
            if(dlgResult == DialogResult.OK && ControllerBuilder != null && ControllerBuilder.Concourse() != null)
            {
                // Collect every earlier item with the same tag so the page ends up with only one
                // gallery. Removal happens only after the dialog returns OK, so cancelling it keeps
                // the earlier gallery.
                IControllerConcourseItem[] citems = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                // Each removal sits in its own empty try, so an item that fails to remove is
                // skipped and the remaining items are still tried.
                if(citems != null)
                {
                    for(int i = 0;i < citems.Length;i++)
                    {
                        try
                        {
                            IControllerConcourseItem item = citems[i];
                            if(item != null)
                            {
                                ControllerBuilder.Concourse().RemoveItem(item);
                                // Takes the item out of the concourse first, then deletes its
                                // markup from Document by the item's ID.
                                RemoveContent(Document, item.ID());
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            //删除以往的课件--结束
            // Only an OK result writes files or inserts markup. Any other result just drops the
            // form.
            if(dlgResult==DialogResult.OK)
            {
                ImageComponent img=_3DImageform.Component;
                List<Img3DStruc> lstImg3Ds=_3DImageform.FinalImg3Ds;

                string filePath = img.FilePath;
     
                string wid, ht;
                
                // Full screen sizes the player to the editor; any other mode uses the form's zoom
                // size. Both values are kept as strings because they go into XML and HTML text.
                if (img.DisplayMode == Elderel.Controller.DisplayMode.FullScreen)
                {
                    wid = EditorUtil.Instance.EditorWidth.ToString();
                    ht = EditorUtil.Instance.EditorHeight.ToString();
                }
                else
                {
                    wid = img.DisplayZoom.Width.ToString();
                    ht = img.DisplayZoom.Height.ToString();
                }

                //复制Flash模版
                DirectoryInfo diTM=null;
                // If neither the pyramid nor the wall button is checked, the globe template is
                // used, so some template is always chosen.
                if (_3DImageform.rbJinZT.Checked)
                {
                    diTM = new DirectoryInfo(fJinZiTaPath);
                }
                else if (_3DImageform.rbQiang.Checked)
                {
                    diTM = new DirectoryInfo(fQiangPath);
                }
                else
                {
                    diTM = new DirectoryInfo(fDiQiuPath);
                }
                // One temp folder per project is reused on every insert. Copies overwrite existing
                // files and nothing is deleted first, so files from an earlier insert that the new
                // one does not replace stay in the folder.
                string tempPath = System.Windows.Forms.Application.StartupPath + "\\Components\\flash\\" + EditorUtil.Instance.ProjectId + "\\temp";
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                CopySourceDir(diTM.FullName,tempPath);
                
               
                #region  //更改配置文件
                // FilePath is a '*'-separated list of full paths. For example,
                // "C:\a\x.jpg*C:\b\y.png" gives two entries, and newImgs becomes "x.jpg*y.png*"
                // before the trailing star is cut.
                string[] imgs = filePath.Split('*');
                FileInfo fi=null;
                int zw=160;
                int zh=160;
                string newImgs = "";
                for (int i = 0; i < imgs.Length; i++)
                {
                    fi =new FileInfo(imgs[i]);
                    
                    string imgPath= fi.Name;

                    newImgs = newImgs +imgPath + "*";

                    // Only the file name is kept, so two images with the same name from different
                    // folders land on one file, and the later one wins.
                    fi.CopyTo(tempPath + "\\gallery_1\\res\\" + imgPath, true);
                    System.Threading.Thread.Sleep(100);

                    // Read and written through managed file calls: under Mono the GDI+ file
                    // calls take the path as it is, without MONO_IOMAP's backslash mapping.
                    Image imgFile = Image.FromStream(new MemoryStream(File.ReadAllBytes(imgs[i])));
                    // Integer division by five: an 800x600 image gives a 160x120 thumbnail. The
                    // 160 defaults set above are always overwritten before use.
                    zw = imgFile.Width / 5;
                    zh = imgFile.Height / 5;
                    // The thumbnail keeps the source file name with a "thumb_" prefix, including
                    // the original extension, even though it is always saved as PNG data.
                    Image newImg = ToolControl.ImageControl.Instance().CopyScalingImage(imgFile, new System.Drawing.Size(zw,zh), ToolControl.EImageScalingPattern.Digest);
                    using (FileStream thumbFile = File.Create(tempPath + "\\gallery_1\\res\\thumb_" + imgPath))
                        newImg.Save(thumbFile, System.Drawing.Imaging.ImageFormat.Png);
                    System.Threading.Thread.Sleep(100);
                    fi = null;
                    imgFile = null;
                }
                //去掉最后的*
                if (!string.IsNullOrEmpty(newImgs))
                {
                    // Drops the single trailing '*' added by the loop; for "x.jpg*y.png*" this
                    // leaves "x.jpg*y.png".
                    newImgs = newImgs.Substring(0, newImgs.Length - 1);
                }


                string mainConfPath = tempPath + "\\gallery.xml";
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading gallery.xml does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                try
                {
                    // One empty catch covers both XML files. If gallery.xml lacks the swfWd or
                    // swfHt node, SelectSingleNode returns null and the assignment throws, which
                    // also skips rebuilding items.xml.
                    if (File.Exists(mainConfPath))
                    {
                        doc.Load(mainConfPath);
                        doc.SelectSingleNode("ncesoft/setting/swfWd").InnerXml = wid;
                        doc.SelectSingleNode("ncesoft/setting/swfHt").InnerXml = ht;
                        doc.Save(mainConfPath);
                    }

                    //更改图片配置文件
                    string imgConfPath = tempPath + "\\gallery_1\\items.xml";
                    // The old items.xml is deleted and a new one is built from scratch, so the
                    // file never keeps entries from an earlier gallery.
                    if (File.Exists(imgConfPath))
                    {
                        File.Delete(imgConfPath);
                        System.Threading.Thread.Sleep(200);
                    }
                    lock (fLock)
                    {
                        XmlDocument imgDoc = new XmlDocument();
                        // Entries come from FinalImg3Ds, not from the copied file list. Each
                        // source and thumb path is "gallery_1/res/" plus ImgName, so ImgName must
                        // match the file names copied above for the player to find them.
                        imgDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><items/>");
                        XmlNode rootNode = imgDoc.DocumentElement;

                        string[] inms = newImgs.Split('*');
                        foreach (Img3DStruc lt in lstImg3Ds)
                        {
                            XmlElement itemNode = imgDoc.CreateElement("item");

                            XmlElement idElement = imgDoc.CreateElement("id");
                            idElement.InnerText = lt.Id;

                            XmlElement source = imgDoc.CreateElement("source");
                            source.InnerText = "gallery_1/res/" + lt.ImgName;

                            XmlElement thumb = imgDoc.CreateElement("thumb");
                            thumb.InnerText = "gallery_1/res/" + "thumb_" + lt.ImgName;

                            XmlElement title = imgDoc.CreateElement("title");
                            title.InnerText = lt.ImgTitle;

                            XmlElement description = imgDoc.CreateElement("description");
                            description.InnerText = lt.ImgNote;

                            XmlElement titleColor = imgDoc.CreateElement("titleColor");
                            // Colour, size, transparency, link and duration values below are the
                            // same fixed text for every entry; only id, source, thumb, title,
                            // description and url vary per image.
                            titleColor.InnerText = "16541184";

                            XmlElement descriptionColor = imgDoc.CreateElement("descriptionColor");
                            descriptionColor.InnerText = "16777215";

                            XmlElement titleSize = imgDoc.CreateElement("titleSize");
                            titleSize.InnerText = "25";

                            XmlElement descriptionSize = imgDoc.CreateElement("descriptionSize");
                            descriptionSize.InnerText = "20";

                            XmlElement textBgColor = imgDoc.CreateElement("textBgColor");
                            textBgColor.InnerText = "0";

                            XmlElement textBgTransparency = imgDoc.CreateElement("textBgTransparency");
                            textBgTransparency.InnerText = "6";

                            XmlElement url = imgDoc.CreateElement("url");
                            url.InnerText = lt.Url;

                            XmlElement target = imgDoc.CreateElement("target");
                            target.InnerText = "_self";

                            XmlElement linkType = imgDoc.CreateElement("linkType");
                            linkType.InnerText = "textLink";

                            XmlElement musics = imgDoc.CreateElement("musics");
                            musics.InnerText = "";

                            XmlElement duration = imgDoc.CreateElement("duration");
                            duration.InnerText = "3000";

                            XmlElement fileType = imgDoc.CreateElement("fileType");
                            fileType.InnerText = "picture";

                            XmlElement aspectRatio = imgDoc.CreateElement("aspectRatio");
                            aspectRatio.InnerText = "original";

                            itemNode.AppendChild(idElement);
                            itemNode.AppendChild(source);
                            itemNode.AppendChild(thumb);
                            itemNode.AppendChild(title);
                            itemNode.AppendChild(description);
                            itemNode.AppendChild(titleColor);
                            itemNode.AppendChild(descriptionColor);
                            itemNode.AppendChild(titleSize);
                            itemNode.AppendChild(descriptionSize);
                            itemNode.AppendChild(textBgColor);
                            itemNode.AppendChild(textBgTransparency);
                            itemNode.AppendChild(url);
                            itemNode.AppendChild(target);
                            itemNode.AppendChild(linkType);
                            itemNode.AppendChild(musics);
                            itemNode.AppendChild(duration);
                            itemNode.AppendChild(fileType);
                            itemNode.AppendChild(aspectRatio);

                            rootNode.AppendChild(itemNode);
                        }
                        // After all items, a single info element records the project's page folder
                        // path under the start-up folder.
                        XmlElement info = imgDoc.CreateElement("info");
                        info.InnerText = string.Format("{0}\\Project\\ProjectPage\\{1}"
                            , Application.StartupPath, EditorUtil.Instance.ProjectId);
                        rootNode.AppendChild(info);
                        imgDoc.Save(imgConfPath);
                    }
                }
                catch
                {
                }
                #endregion
                // Falls back to the tag as element id and to z-index 0 when there is no builder or
                // no new item.
                string id = IDTag;
                int zIndex = 0;

                IInitialControllerConcourseItem iitem = null;
                IControllerConcourseItem newitem = null;

                if (ControllerBuilder != null)
                {
                    newitem = ControllerBuilder.NewControllerItem(this);
                    if(newitem != null)
                    {
                        id = newitem.ID();
                        zIndex = newitem.ZIndex();
                        iitem = ControllerBuilder.GetInitialItem(newitem);
                    }
                }
                // Picks the swf with the same button order as the template choice, so the movie
                // path points into the folder just copied.
                string swfPath;
                if (_3DImageform.rbJinZT.Checked)
                {
                    swfPath = tempPath + "\\jinzita.swf";
                }
                else if (_3DImageform.rbQiang.Checked)
                {
                    swfPath = tempPath+ "\\qiang.swf";
                }
                else
                {
                    swfPath = tempPath + "\\diqiu.swf";
                }
                StringBuilder strbInsertHtml = new StringBuilder();
                // The object is placed absolutely at the top-left with the width and height worked
                // out earlier, and uses the Flash ActiveX class id.
                strbInsertHtml.Append("<object id=\"" + id + "\"  style=\"POSITION: absolute;left:0px; top:0px; z-index: "+zIndex+";\" " +
                    " classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" " +
                    "width=\"" + wid + "\" height=\"" + ht + "\">");

                strbInsertHtml.Append("<param name=\"quality\" value=\"high\">");
                strbInsertHtml.Append("<param name=\"wmode\" value=\"Windows\"/>");
                strbInsertHtml.Append("<param name=\"bgcolor\" value=\"#0\"/>");
                strbInsertHtml.Append("<param name=\"allowScriptAccess\" value=\"always\"/>");
                strbInsertHtml.Append("<param name=\"allowFullScreen\" value=\"true\"/>");
                strbInsertHtml.Append("<param name=\"swfversion\" value=\"9.0.45.0\"/>");
                strbInsertHtml.Append("<param name=\"movie\" ");
                strbInsertHtml.Append(" value=\"" + swfPath + "\"/>");
                strbInsertHtml.Append("</object>");

                
                // Any exception from the insert counts as failure; it decides below whether the
                // new item is registered or discarded.
                bool succed = false;
                try
                {
                    DocUtil.InsertHtmlTxt(Document, DomDocument, strbInsertHtml.ToString());
                    succed = true;
                }
                catch
                {
                    succed = false;
                }

                if (succed)
                {
                    if (iitem != null)
                    {
                        // The item stores the full object markup as its content and, as its view,
                        // the same placeholder div that GetViewContent builds.
                        iitem.SetContent(strbInsertHtml.ToString());
                        string strViewContent = "<div id=\"" + id + "\" ><img src=\"" + Application.StartupPath + "\\images\\3DImage.gif\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                        iitem.SetViewContent(strViewContent.ToString());
                    }

                    if (ControllerBuilder != null)
                    {
                        // Even after a successful insert, the item joins the concourse only if the
                        // builder accepts it.
                        if (ControllerBuilder.EffectiveNewControllerItem(newitem))
                        {
                            ControllerBuilder.Concourse().AddItem(newitem);
                        }
                    }
                }
                else
                {
                    if (ControllerBuilder != null)
                    {
                        // On failure the pending item is handed back to the builder; newitem may
                        // be null here if the builder returned none.
                        ControllerBuilder.IneffectiveNewControllerItem(newitem);
                    }
                }
            }
            _3DImageform = null;
        }
        /// <summary>
        /// Accepts the fixed tag as a valid host id whenever the base rule rejects it; otherwise it
        /// returns the base result unchanged.
        /// </summary>
        public override bool AccordIDRule(string host_id)
        {
            bool value = base.AccordIDRule(host_id);
            if(!value)
            {
                if("3DImageInFlash".Equals(host_id))
                {
                    return true;
                }
            }
            return value;
        }
        /// <summary>
        /// Returns the placeholder picture div only for an HtmlDocument host; any other host, or an
        /// exception, yields null.
        /// </summary>
        public override string GetViewContent(object host, string host_id)
        {
            if(host != null && host is System.Windows.Forms.HtmlDocument)
            {
                System.Windows.Forms.HtmlDocument doc = host as System.Windows.Forms.HtmlDocument;
                try
                {
                    if(doc != null)
                    {
                        string strid = GetID(host_id);
                        string contenttext = "<div id=\"" + strid + "\" ><img src=\"" + Application.StartupPath + "\\images\\3DImage.gif\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                        return contenttext;
                    }
                }
                catch
                {
                }
            }
            return null;
        }
        /// <summary>
        /// Copies a folder tree recursively. Each entry that is a file is copied with overwrite,
        /// and each other entry is treated as a folder, created under the target and copied into.
        /// </summary>
        private void CopySourceDir(string sSourcePath, string sTargetPath)
        {
            FileInfo fi = null;
            string strSourcePath = sSourcePath;
            //copy root dir content
            String[] files = Directory.GetFileSystemEntries(sSourcePath);
            for (int i = 0; i < files.Length; i++)
            {
                string newFile = files[i];
                if (File.Exists(newFile))
                {
                    fi = new FileInfo(newFile);
                    // The target path is the target folder plus the entry path with the source
                    // prefix removed. For example, source "C:\T\qiang" and file
                    // "C:\T\qiang\gallery.xml" give target + "\gallery.xml".
                    fi.CopyTo(string.Format("{0}{1}", sTargetPath, fi.FullName.Replace(strSourcePath, "")), true); 
                }
                else
                {
                    string strNewTargetPath = string.Format("{0}{1}", sTargetPath, newFile.Replace(strSourcePath, ""));
                    Directory.CreateDirectory(strNewTargetPath);

                    CopySourceDir(newFile, strNewTargetPath);
                }
            }
        }
    }
    /// <summary>
    /// Holds one gallery entry's fields, which Insert3DImage writes into items.xml.
    /// </summary>
    public class Img3DStruc
    {
        private string fId;
        private string fImgName;
        private string fImgTitle;
        private string fImgNote;
        private string fUrlType;
        private string fUrl;
        public string Id
        {
            get { return fId; }
            set { fId = value; }
        }

        public string ImgName
        {
            get { return fImgName; }
            set { fImgName = value; }
        }

        public string ImgTitle
        {
            get { return fImgTitle; }
            set { fImgTitle = value; }
        }

        public string ImgNote
        {
            get { return fImgNote; }
            set { fImgNote = value; }
        }

        public string UrlType
        {
            get { return fUrlType; }
            set { fUrlType = value; }
        }

        public string Url
        {
            get { return fUrl; }
            set { fUrl = value; }
        }



        /// <summary>
        /// Sets id, name, note and url to empty strings; ImgTitle and UrlType stay null.
        /// </summary>
        public Img3DStruc()
        {
            fId = fImgName = fImgNote = fUrl = "";
        }
        /// <summary>
        /// ImgTitle and UrlType are not set here and stay null.
        /// </summary>
        public Img3DStruc(string id, string imgName, string imgNote, string url)
        {
            fId = id; fImgName = imgName; fImgNote = imgNote;
            fUrl = url;
        }
    }
}
