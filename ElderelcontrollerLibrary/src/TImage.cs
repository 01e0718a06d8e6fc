/*
 * Toolbar controller that inserts an absolutely positioned img element into the editor document
 * and, for a selected image, lets the user replace its file and size. Both paths open an
 * ImageDialog, require a file path that exists, derive width and height from the chosen display
 * mode, and then sync the HTML with a concourse item from ControllerBuilder when one is present.
 * Inserting reserves the item before writing the HTML and adds it to the concourse only after the
 * write succeeds. Replacing finds the existing item through the element id and notifies it of the
 * change. AccordIDRule and GetViewContent support preview by recognizing this controller's ids and
 * returning an element's markup without its inline style.
 */
using System;
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.ResourceLib;
using System.Windows.Forms;
using System.Drawing;
using mshtml;

namespace Elderel.controllerLibrary
{
    [ControllerAttribute("e08image", Description = "", Author = "", CreateDate = "")]
    public class TImage : BaseController
    {
        //image对话框
        private ImageDialog imgDialog = null;

        /// <summary>
        /// 构造
        /// </summary>
        public TImage()
        {
            // Serves as the prefix of fallback element ids built in InsertImage, and is the prefix
            // AccordIDRule checks for.
            IDTag = "ImgObject";
            IsModify = true;
            Description = Resource.wdInsertImg;
            BgImg = Resource.bimage;
        }

        protected override void ClickInsert()
        {
            InsertImage();
        }

        #region 插入图片
        /// <summary>
        /// 插入图片
        /// </summary>
        public void InsertImage()
        {
            // A fresh dialog sized to the editor is created on every call, and the field holds it
            // only until the reset at the end of the method.
            imgDialog = new ImageDialog(EditorUtil.Instance.EditorWidth, EditorUtil.Instance.EditorHeight);
            if (imgDialog.ShowDialog() == DialogResult.OK)
            {
                ImageComponent cmp = imgDialog.Component;
                string url = cmp.FilePath;
                // An empty path, or one that does not exist on disk, leaves the document
                // untouched.
                if (!string.IsNullOrEmpty(url) && System.IO.File.Exists(url))
                {
                    string w = string.Empty;
                    string h = string.Empty;
                    // If DisplayMode matches none of these cases, w and h stay empty strings.
                    switch (cmp.DisplayMode)
                    {
                        case DisplayMode.ActualPage:
                            w = EditorUtil.Instance.EditorWidth.ToString();
                            h = EditorUtil.Instance.EditorHeight.ToString();
                            break;
                        case DisplayMode.ActualImage:
                            // Image.FromFile keeps the file locked until it is disposed, so the
                            // bitmap is opened only to read its pixel size and is released
                            // straight away.
                            Image img1 = Image.FromFile(url);
                            w = img1.Width.ToString();
                            h = img1.Height.ToString();
                            img1.Dispose();
                            break;
                        case DisplayMode.Stretching:
                        case DisplayMode.Proportion:
                            Size size = EditorUtil.Instance.GetFinalySize(cmp.DisplayZoom);
                            w = size.Width.ToString();
                            h = size.Height.ToString();
                            break;
                    }

                    // Fallback id made of IDTag plus a random code, used when no builder item
                    // supplies an id.
                    string sid = Tools.Instance().RandomCode(5);
                    string hid = IDTag + sid;//id

                    int zindex = 0;//层级

                    IInitialControllerConcourseItem initialitem = null;
                    IControllerConcourseItem item = null;
                    // With a builder, the new concourse item sets the element id and z-index,
                    // replacing the fallback id and the default layer 0.
                    if (ControllerBuilder != null)
                    {
                        item = ControllerBuilder.NewControllerItem(this);
                        if (item != null)
                        {
                            hid = item.ID();
                            zindex = item.ZIndex();
                            //初始化项
                            initialitem = ControllerBuilder.GetInitialItem(item);

                        }
                    }

                    string html = "<img component='image' id=\"" + hid + "\" src=\"" + url + "\" style=\"position:absolute; left:0px; top:0px; width:" + w + "px;height:" + h + "px;z-index:" + zindex + ";\" />";
                    bool isSps = false;
                    // Any exception from the insert is swallowed and recorded only as isSps false,
                    // which leads to the ineffective branch below.
                    try
                    {
                        DocUtil.InsertHtmlTxt(Document, DomDocument, html);
                        isSps = true;
                    }
                    catch { isSps = false; }

                    // On success the reserved item is filled and added; on failure the builder is
                    // told the item is ineffective, even when item is null.
                    if (isSps)
                    {
                        if (initialitem != null)
                        {
                            // The stored content keeps the full positioned markup, while the view
                            // content holds a bare img with just its id and src.
                            initialitem.SetContent(html);
                            string noChange = "<img id=\"" + hid + "\" src=\"" + url + "\"  />";
                            initialitem.SetViewContent(noChange);
                        }
                        if (ControllerBuilder != null)
                        {
                            // The item joins the concourse only if the builder accepts it as
                            // effective once the HTML is in place.
                            if (ControllerBuilder.EffectiveNewControllerItem(item))
                            {
                                //添加
                                ControllerBuilder.Concourse().AddItem(item);
                            }
                        }
                    }
                    else
                    {
                        //逆向检索项
                        if (ControllerBuilder != null) { ControllerBuilder.IneffectiveNewControllerItem(item); }
                    }
                }
            }
            imgDialog = null;
        }
        #endregion

        #region 修改图片
        protected override void ClickUpdate()
        {
            ReplaceImageMethod();
        }
        #region 代替图片
        /// <summary>
        /// 代替图片
        /// </summary>
        public void ReplaceImageMethod()
        {
            IHTMLControlRange ctlRange = null;
            try
            {
                // When the selection is text rather than a control, the cast yields null and the
                // method does nothing.
                ctlRange = base.DomDocument.selection.createRange() as IHTMLControlRange;
            }
            catch
            { }
            // Only the first control in the selection is considered, and only when it is an img
            // element.
            HTMLImgClass img = (ctlRange != null && ctlRange.length > 0) ? ctlRange.item(0) as HTMLImgClass : null;
            if (img != null)
            {
                ImageComponent cmp = new ImageComponent();
                // The src comes back URL-encoded, so %20 is turned back into a space to give a
                // file path; other escapes are left as they are.
                cmp.FilePath = img.src.Replace("%20", " ");
                // The current inline width and height, stripped of their px suffix, seed the
                // dialog's zoom size.
                Size size = new Size(Tools.Instance().RemovePX(img.style.width.ToString()), Tools.Instance().RemovePX(img.style.height.ToString()));
                cmp.DisplayZoom = size;

                imgDialog = new ImageDialog(cmp, new Size(EditorUtil.Instance.EditorWidth, EditorUtil.Instance.EditorHeight));
                if (imgDialog.ShowDialog() == DialogResult.OK)
                {
                    cmp = imgDialog.Component;
                    string url = cmp.FilePath;
                    if (!string.IsNullOrEmpty(url) && System.IO.File.Exists(url))
                    {
                        // %20 is decoded again on the path that the dialog returns.
                        url = url.Replace("%20", " ");
                        string w = string.Empty;
                        string h = string.Empty;
                        switch (cmp.DisplayMode)
                        {
                            case DisplayMode.ActualPage:
                                w = EditorUtil.Instance.EditorWidth.ToString();
                                h = EditorUtil.Instance.EditorHeight.ToString();
                                // Page mode also moves the image back to the top-left corner; the
                                // other modes keep its position.
                                img.style.top = "0";
                                img.style.left = "0";
                                break;
                            case DisplayMode.ActualImage:
                                Image img1 = Image.FromFile(url);
                                w = img1.Width.ToString();
                                h = img1.Height.ToString();
                                img1.Dispose();
                                break;
                            case DisplayMode.Stretching:
                            case DisplayMode.Proportion:
                                size = EditorUtil.Instance.GetFinalySize(cmp.DisplayZoom);
                                w = size.Width.ToString();
                                h = size.Height.ToString();
                                break;
                        }
                        // The element is changed in place rather than re-inserted, so its id and
                        // z-index are kept.
                        img.src = url;
                        img.style.width = w;
                        img.style.height = h;
                        if (ControllerBuilder != null)
                        {
                            // If no concourse item matches the id derived from the element, only
                            // the DOM is updated.
                            string id = GetID(img.id);
                            IControllerConcourseItem item = ControllerBuilder.Concourse().GetItem(ControllerBuilder.ItemIDPredicate(id));
                            if (item != null)
                            {
                                IInitialControllerConcourseItem initialitem = ControllerBuilder.GetInitialItem(item);
                                if (initialitem != null)
                                {
                                    // Content is refreshed from the edited element's outerHTML, so
                                    // it carries the new src and size; listeners are then notified
                                    // of a view change.
                                    initialitem.SetContent(img.outerHTML);
                                    initialitem.SetViewContent("<img id=\"" + item.ID() + "\" src=\"" + url + "\"  />");
                                    //修改
                                    ControllerBuilder.Concourse().NotifiedItemChanged(item, new ControllerItemViewChanged());
                                }
                            }
                        }
                    }
                }
                imgDialog = null;
            }
        }
        #endregion
        #endregion

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            //仅显示通知
            return CirculatesTarget.ETarget.Show;
        }

        #region 预览
        public override bool AccordIDRule(string host_id)
        {
            // Ids accepted by the base rule pass directly. Otherwise an id passes when it is IDTag
            // followed by text that int.TryParse accepts: "ImgObject42" is true, while
            // "ImgObjectA1" or "ImgObject" alone is false.
            bool isI = base.AccordIDRule(host_id);
            if (!isI)
            {
                if (host_id.StartsWith(IDTag))
                {
                    string one = host_id.Substring(IDTag.Length);
                    int i = 0;
                    return int.TryParse(one, out i);
                }
            }
            return isI;
        }


        /// <summary>
        /// 获得查看内容
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public override string GetViewContent(object host,string host_id)
        {

            // Only a WinForms HtmlDocument host is handled; any other host, a missing element or
            // an exception gives null.
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        HtmlElement ele = doc.GetElementById(host_id);
                        if (ele != null)
                        {
                            // Cuts the element's inline style text out of its outer markup
                            // wherever that exact text occurs; a null style makes Replace throw,
                            // and the catch turns that into null.
                            return ele.OuterHtml.Replace(ele.Style, "");
                        } 
                    }
                }
                catch { }
            }
            return null;
        }
        #endregion
    }
}
