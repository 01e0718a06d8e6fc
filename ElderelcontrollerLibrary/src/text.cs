/*
 * Inserts an absolutely positioned div with placeholder text and, when a controller builder
 * exists, registers it as an item. ClickInsert first asks the builder for a new item to take its
 * ID and z-index, falling back to the tag plus a random five-character code and z-index 0. After a
 * successful insert it stores the markup on the initial item and adds the item to the concourse if
 * the builder accepts it; otherwise it reports the item as ineffective. GetViewContent later reads
 * an element back by id without its inline style.
 */
using System;
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.ResourceLib;
using System.Web;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 文本框
    /// 功能：文档添加一个文本框。
    /// </summary>
    [ControllerAttribute("e05text", Description = "", Author = "", CreateDate = "")]
    public class text : BaseController
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public text()
        {
            this.Description = Resource.wdInsertText;

            this.BgImg = Resource.tb_Text;

            this.IDTag = "Text";
        }

        /// <summary>
        /// 滤镜触发文本框插入窗口
        /// </summary>
        protected override void ClickInsert()
        {
            // Fallback id, for example "Text" followed by five random characters, used when no
            // builder item supplies one.
            string randomCode = Tools.Instance().RandomCode(5);
            string id = IDTag + randomCode;
            int zIndex = 0;

            IInitialControllerConcourseItem initialConItem = null;
            IControllerConcourseItem controllerConItem = null;

            if (ControllerBuilder != null)
            {
                controllerConItem = ControllerBuilder.NewControllerItem(this);

                if (controllerConItem != null)
                {
                    id = controllerConItem.ID();
                    zIndex = controllerConItem.ZIndex();
                    initialConItem = ControllerBuilder.GetInitialItem(controllerConItem);
                }
            }

            string strAppend = "<div id=\"" + id + "\" style=\"z-index:" + zIndex + ";position:absolute;\">"+Resource.wdNewCont+"</div>";

            bool isAppend = false;
            // Any exception during insertion counts as a failed insert and routes to the
            // ineffective branch.
            try
            {
                Elderel.Controller.DocUtil.InsertHtmlTxt(this.Document, this.DomDocument, strAppend);
                isAppend = true;
            }
            catch
            {
                isAppend = false;
            }

            if (isAppend)
            {
                if (initialConItem != null)
                {
                    // The stored content keeps the z-index and positioning style, while the view
                    // content is the same div without a style attribute.
                    initialConItem.SetContent(strAppend);

                    string viewContent = "<div id=\"" + id + "\" >"+Resource.wdNewCont+"</div>";

                    initialConItem.SetViewContent(viewContent);
                }

                if (ControllerBuilder != null)
                {
                    // The item joins the concourse only if the builder confirms it as effective.
                    if (ControllerBuilder.EffectiveNewControllerItem(controllerConItem))
                        ControllerBuilder.Concourse().AddItem(controllerConItem);
                }
            }
            else
            {
                // controllerConItem can still be null here when the builder returned no item.
                if (ControllerBuilder != null)
                    ControllerBuilder.IneffectiveNewControllerItem(controllerConItem);
            }
        }


        /// <summary>
        /// 获取在文档编辑通用框中支持的目标对象
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.Document;
        }

        /// <summary>
        /// 通过id从文档中获取对应的控件的视图内容
        /// 每个滤镜继承并实现此方法，获取相应的控件内容
        /// </summary>
        public override string GetViewContent(object host, String host_id)
        {
            // Only a WinForms HtmlDocument host is supported; any other host yields null.
            if (host != null && host is System.Windows.Forms.HtmlDocument)
            {
                System.Windows.Forms.HtmlDocument htmldoc = host as System.Windows.Forms.HtmlDocument;
                try
                {
                    if (htmldoc != null)
                    {
                        System.Windows.Forms.HtmlElement viewElem = htmldoc.GetElementById(host_id);
                        if (viewElem != null)
                            return viewElem.OuterHtml.Replace(viewElem.Style, "");
                    }
                }
                catch { }
            }

            // Reached when the host is not supported, the id is not found or an exception
            // occurred.
            return null;
        }
    }
}
