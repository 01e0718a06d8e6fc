/*
 * Lets the user enter HTML in a dialog and places it in the edited document as an absolutely
 * positioned div. ClickInsert asks ControllerBuilder for a new item to get an id and z-index,
 * removes earlier items matched by SameControllerPredicate, then inserts the markup. If insertion
 * succeeds, it stores the content and a placeholder image view and adds the item to the concourse;
 * otherwise it reports the item as ineffective. AccordIDRule also accepts one fixed host id, and
 * GetViewContent returns the same placeholder markup for an HtmlDocument host.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;
using System.Windows.Forms;
namespace Elderel.HtmlEdit
{
    [ControllerAttribute("f01HtmlEditor", Description = "", Author = "", CreateDate = "")]
    public class HtmlEditor : BaseController
    {
        /// <summary>
        /// Kept across clicks so that the previous dialog can be disposed before a new one is
        /// opened.
        /// </summary>
        private HtmlEditorDialog _Dialog = null;
        public HtmlEditor()
        {
            BgImg = Resource.html;
            // IDTag is the fallback element id when there is no builder or no new item, and it is
            // the key passed to SameControllerPredicate when earlier blocks are removed.
            IDTag = "htmlCode";
            IsModify = true;
            Description = "Html Code  " + Resource.wdForWindows;
        }


        protected override void ClickInsert()
        {
            if (_Dialog != null && !_Dialog.IsDisposed)
                _Dialog.Dispose();
            _Dialog = new HtmlEditorDialog();
            // Cancel or an empty body returns here before any builder item is created, so nothing
            // needs rolling back.
            if (_Dialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(_Dialog.HtmlBody))
                return;
            string new_id = IDTag;
            int new_zindex = 0;
            IInitialControllerConcourseItem initControllerConcourse = null;
            Elderel.Controller.IControllerConcourseItem cci = null;
            if (ControllerBuilder != null)
            {
                cci = ControllerBuilder.NewControllerItem(this);
                if (cci != null)
                {
                    new_id = cci.ID();
                    new_zindex = cci.ZIndex();
                    initControllerConcourse = ControllerBuilder.GetInitialItem(cci);
                }
            }

            string htmlBody = _Dialog.HtmlBody;
            // For example, id "htmlCode" and z-index 0 give a 400x250 scrolling div at z-index 0
            // that wraps the body.
            string htmlText = "<div id=\"" + new_id + "\" style=\"z-index: "+ new_zindex + ";position: absolute;width:400px;height:250px;overflow: auto;word-wrap: break-word;\" >";
            htmlText += htmlBody;
            htmlText += "</div>";

            bool modified = false;
            try
            {
                if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
                {
                    // Each matching item is removed from the concourse and from the document
                    // before the new block goes in. An exception on one item is swallowed so that
                    // the remaining items are still removed.
                    var htmls = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                    if (htmls != null)
                        for (int i = 0; i < htmls.Length; i++)
                        {
                            try
                            {
                                var h = htmls[i];
                                if (h != null)
                                {
                                    ControllerBuilder.Concourse().RemoveItem(h);
                                    RemoveContent(Document, h.ID());
                                }
                            }
                            catch
                            {
                            }
                        }
                }
                // The insert counts as done only if this line is reached and finishes without an
                // exception; any earlier error leaves modified false.
                DocUtil.InsertHtmlTxt(Document, DomDocument, htmlText);
                modified = true;
            }
            catch
            {
                modified = false;
            }
            if (modified)
            {
                // The stored content is the full div, while the view content replaces the body
                // with a fixed html.gif image from the startup folder under the same id.
                if (initControllerConcourse != null)
                {
                    initControllerConcourse.SetContent(htmlText);
                    string htmlViewBody = "<div id=\"" + new_id + "\" ><img src=\"" + Application.StartupPath + "\\images\\html.gif\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                    initControllerConcourse.SetViewContent(htmlViewBody);
                }
                if (ControllerBuilder != null)
                {
                    // The item joins the concourse only when the builder accepts it as effective.
                    if (ControllerBuilder.EffectiveNewControllerItem(cci))
                    {
                        ControllerBuilder.Concourse().AddItem(cci);
                    }
                }
            }
            else
            {
                // The builder is told that the reserved item is ineffective; cci may be null here
                // if no item was created.
                if (ControllerBuilder != null)
                    ControllerBuilder.IneffectiveNewControllerItem(cci);
            }
        }

        public override bool AccordIDRule(string host_id)
        {
            bool bRe = base.AccordIDRule(host_id);
            if (!bRe)
            {
                // A host with this exact id is accepted even when the base rule rejects it.
                if ("ElderelHtmlEditor".Equals(host_id))
                {
                    return true;
                }
            }
            return bRe;
        }

        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is System.Windows.Forms.HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != (HtmlDocument)null)
                    {
                        // The placeholder uses an id from GetID. A host that is not an
                        // HtmlDocument, or any exception, gives null.
                        string new_id = GetID(host_id);
                        string htmlViewBody = "<div id=\"" + new_id + "\" ><img src=\"" + Application.StartupPath + "\\images\\html.gif\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                        return htmlViewBody;
                    }
                }
                catch
                {
                }
            }
            return null;
            
        }
    }
}
