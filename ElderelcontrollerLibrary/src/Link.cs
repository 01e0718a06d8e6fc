/*
 * Attaches a hyperlink to whatever is selected in the editor. A click runs SelectLink, which shows
 * a LinkDialog. If the dialog is accepted with a non-empty URI, the dialog's URL goes to
 * InsertLink. InsertLink resolves .html/.htm names under the current project's page folder. It
 * then either runs the CreateLink command on a text selection, or, for a control selection, wraps
 * the element in a transparent button whose onclick navigates to the URL and inserts that markup.
 * GetObjectEnabled uses the same selection tests to decide when the command is available: any text
 * selection, or a selected image, or an object whose id contains "flashObject".
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;
using System.Windows.Forms;
using System.IO;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 链接
    /// </summary>
    [ControllerAttribute("c1Link",
       Description = "", Author = "", CreateDate = "")]
    public class Link : BaseController
    {
        #region 初始化
        /// <summary>
        /// 初始化链接控件
        /// </summary>
        public Link()
            : base()
        {
            // The description and icon both come from the shared resource library.
            this.Description = Resource.wdCreateLink;
            this.BgImg = Resource.link;
        }
        #endregion

        #region 插入链接 link

        /// <summary>
        /// 创建链接
        /// </summary>
        protected override void ClickInsert()
        {
            // The insert click goes through SelectLink, so the same dialog flow can also be
            // started directly from outside.
            SelectLink();
        }
        /// <summary>
        /// 选择链接
        /// </summary>
        public void SelectLink()
        {
            // The using block disposes the dialog on every exit, including both early returns
            // below.
            using (LinkDialog dialog = new LinkDialog())
            {
                dialog.ShowDialog();
                // Cancelling the dialog leaves the document unchanged.
                if (!dialog.Accepted)
                    return;
                string bookmarkKey = dialog.URI;
                // A null or empty URI ends the command with no change; only when URI has text is
                // the URL value passed on.
                if (bookmarkKey == null || bookmarkKey.Length == 0)
                {
                    return;
                }
                InsertLink(dialog.URL);
            }
        }
        /// <summary>
        /// 插入链接的内部实现
        /// </summary>
        /// <param name="url"></param>
        public void InsertLink(string url)
        {
            // The comparison is case-sensitive, so ".HTML" is left as given. Example: project id
            // P1 and url "index.html" give StartupPath + "\Project\ProjectPage\P1\index.html".
            // Path.Combine returns url unchanged if url is already rooted.
            if (Path.GetExtension(url) == ".html" || Path.GetExtension(url) == ".htm")
            {
                string projectId = EditorUtil.Instance.ProjectId;
                url = Path.Combine(Application.StartupPath + "\\Project\\ProjectPage\\" + projectId, url);
            }
            // The selection type is read before the DOM is changed, so the switch at the end
            // reflects what the user had selected.
            SelectionType selectionType = DocUtil.GetSelectionType(Document);

            //新的组件 开始
            string content = "";
            string view = "";
            // zindex receives the random button number below; it is not written into any style.
            int zindex = 0;
            // Prefix of the new button id. A random suffix is appended, unless the id of an
            // existing wrapping button replaces it.
            string setID = "btnObj_";
            bool isFlash = false;
            bool isPicture = false;
            //判断是否已经为flash对象新增
            IHTMLControlRange range = null;
            // For a text selection the cast gives null. The empty catch treats a failed
            // createRange the same way, and content then stays empty.
            try
            {
                range = DomDocument.selection.createRange() as IHTMLControlRange;
            }
            catch
            {
            }
            // Button markup is built only for a control selection. For text, content stays empty
            // and the switch never uses it.
            if (range != null)
            {
                // Only the first item of the control range is linked, even when several elements
                // are selected.
                IHTMLElement element = range.item(0);
                view = element.outerHTML.Replace("\r\n", "");
                string width, height, top = "0", left = "0";
                string allElements = element.parentElement.outerHTML.Replace("\r\n", "");
                string delHtml = allElements.Replace(view, "");
                string divStr_Head = "";
                string divStr;
                string outherObj;
                string jsstr = "";
                width = "" + element.getAttribute("width", 0);
                height = "" + element.getAttribute("height", 0);
                top = "" + element.style.top;
                left = "" + element.style.left;
                Random buttonId = new Random();
                // Next(100000) yields 0..99999. Example: 4711 gives setID "btnObj_4711" and zindex
                // 4711.
                setID += (zindex = buttonId.Next(100000)).ToString();
                // Placeholders: {0} width, {1} height, {2} top, {3} left, {4} target URL. The tag
                // is left open; the closing </button> is appended together with the onload script.
                divStr = "<button id=" + setID + " style=\"position: absolute; width: {0}px; height: {1}px; top: {2}px; left: {3}px; background:transparent; border:0; padding:0; cursor:hand; \"  onclick=\"self.location='{4}'\"> ";
                outherObj = "<object id=\"{0}\" fullscreen=\"{1}\" style=\" left:{2}px; top:{3}px;{4} \" classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" width=\"{5}\" height=\"{6}\">{7}</object>";
                string movieStr = "<param name=\"movie\" value=\"{0}\"> <param name=\"quality\" value=\"high\"> <param name=\"Play\" value=\"-1\"> <param name=\"wmode\" value=\"{1}\"> ";
                // The button starts at zero size at -10,-10, and the onload script later gives it
                // the wrapped element's size and position. Single quotes are escaped because the
                // URL sits inside a single-quoted JavaScript string: "a'b.htm" becomes "a\'b.htm".
                divStr = string.Format(divStr, "0", "0", "-10", "-10", url.Replace("'", "\\'"));
                if (element.parentElement != null)
                {
                    // The hidden div carries addLoadEvent. This helper chains a function after any
                    // existing window.onload instead of overwriting it, so several linked buttons
                    // can each register their own setup.
                    divStr_Head = "<div id=\"AddOnloadEvent_div\" style=\" position: absolute; top:-10px; left:-10px; width: 0px; height: 0px;  display:none; visibility:hidden;\">&nbsp;<script id=\"AddOnloadEvent_Script\" language=\"javascript\" type=\"text/javascript\">";
                    divStr_Head += " function addLoadEvent(adfunc) {  var oldonload = window.onload; if (typeof window.onload != 'function') { window.onload = adfunc; } else {window.onload = function () {oldonload();adfunc();}}}</script></div>";
                    // Any earlier helper div is cleared first, so repeated linking keeps a single
                    // element with this id.
                    if (Document.GetElementById("AddOnloadEvent_div") != null)
                    {
                        DocUtil.ClearElement(Document, "AddOnloadEvent_div");
                    }
                    // An image whose parent is already a button was linked before. That button is
                    // cleared and its id reused, so relinking replaces the old wrapper rather than
                    // nesting a new one.
                    if (element.tagName.ToString().ToLower() == "img")
                    {
                        isPicture = true;
                        if (element.parentElement != null && element.parentElement.tagName.ToLower() == "button")
                        {
                            DocUtil.ClearElement(Document, element.parentElement.id);
                            setID = element.parentElement.id.ToString();
                        }
                        else
                        {
                            //数据异常，目前出现在对元件多次进行链接附加过程中出现。
                        }
                    }
                    else if (element.tagName.ToLower() == "object" && element.id.IndexOf("flashObject") != -1)
                    {
                        // An object counts as Flash only when its id contains "flashObject", the
                        // IDTag used by the flash controller. As with images, an existing button
                        // parent is cleared and its id kept.
                        isFlash = true;
                        if (element.parentElement != null && element.parentElement.tagName.ToLower() == "button")
                        {
                            DocUtil.ClearElement(Document, element.parentElement.id);
                            setID = element.parentElement.id.ToString();
                        }
                        else
                        {
                            //数据异常，目前出现在对元件多次进行链接附加过程中出现。
                        }
                    }
                }
                // Next(1000) giving 42 produces "btn_42" and "flash42". These names are used only
                // as JavaScript variable names inside the generated script.
                Random Str = new Random();
                int strA = Str.Next(1000);
                string btnID = "btn_" + strA.ToString();
                string imgID = "flash" + strA.ToString();
                // {0} and {2} are variable names, {1} is the button id and {3} the selected
                // element's id; doubled braces produce literal JavaScript braces. If both elements
                // exist, the button takes the element's size and position, its inner HTML becomes
                // the element's markup without absolute positioning or id, and the original is
                // hidden. Otherwise the button hides itself and clears its click.
                try
                {
                    string str = " var {0} = document.getElementById(\"{1}\"); var {2}  = document.getElementById(\"{3}\"); if( {0} && {2} ) {{ {2}.setAttribute(\"WMode\", \"transparent\"); {0}.style.width = {2}.width; {0}.style.height = {2}.height; {0}.style.top = {2}.style.top; {0}.style.left = {2}.style.left; {0}.innerHTML = {2}.outerHTML.replace(\"POSITION: absolute;\", \"\").replace(\"id={3}\", \"\"); {2}.style.display = \"none\"; {2}.style.visibility = \"hidden\"; }}else{{ {0}.style.display = \"none\"; {0}.style.visibility = \"hidden\";  {0}.onclick = \"\";}}";
                    jsstr = string.Format(str, btnID, setID, imgID, element.id.ToString());
                }
                catch (Exception e)
                {
                    // If building the script throws, for example while reading element.id, the
                    // button is still emitted but with an empty onload body.
                    jsstr = "";
                }
                // The Flash script also forces WMode to transparent so the button can sit over the
                // movie, and copies the width and height attributes.
                if (isFlash)
                {

                    string str = "var {0} = document.getElementById(\"{1}\"); var {2}  = document.getElementById(\"{3}\"); if({0} && {2}){{ {2}.setAttribute(\"WMode\", \"transparent\"); {0}.style.width = {2}.width; {0}.style.height = {2}.height; {0}.style.top = {2}.style.top; {0}.style.left = {2}.style.left; {0}.innerHTML = {2}.outerHTML.replace(\"POSITION: absolute;\", \"\").replace(\"id={3}\", \"\"); {2}.style.display = \"none\"; {2}.style.visibility = \"hidden\"; }} else{{ {0}.style.display = \"none\"; {0}.style.visibility = \"hidden\";  {0}.onclick = \"\";}}";
                    jsstr = string.Format(str, btnID, setID, imgID, element.id.ToString());
                }
                else if (isPicture)
                {
                    // For an image, the size is taken from style.width and style.height rather
                    // than from attributes.
                    string str = " var {0} = document.getElementById(\"{1}\"); var {2}  = document.getElementById(\"{3}\"); if({0} && {2}) {{ {0}.style.width = {2}.style.width; {0}.style.height = {2}.style.height; {0}.style.top = {2}.style.top; {0}.style.left = {2}.style.left; {0}.innerHTML = {2}.outerHTML.replace(\"POSITION: absolute;\", \"\").replace(\"id={3}\", \"\"); {2}.style.display = \"none\"; {2}.style.visibility = \"hidden\"; }}else{{ {0}.style.display = \"none\"; {0}.style.visibility = \"hidden\";  {0}.onclick = \"\";}}";
                    jsstr = string.Format(str, btnID, setID, imgID, element.id.ToString());
                }
                // Order of the final markup: helper div, opening button, onload registration
                // script, closing button.
                content = divStr_Head + divStr + "<script type=\"text/javascript\"  language=\"javascript\">addLoadEvent(function () { " + jsstr + "})</script></button>";

            }
            //新的组件 结束


            switch (selectionType)
            {
                // A text selection uses the built-in CreateLink command with the URL. The button
                // markup is not used here.
                case SelectionType.Text:
                    {
                        Document.ExecCommand("CreateLink", false, url);
                    }
                    break;
                case SelectionType.Control:
                    {
                        // The button markup is inserted at the control selection. If no control
                        // range was obtained, content is the empty string.
                        DocUtil.InsertHtmlTxt(Document, DomDocument, content);
                    }
                    break;
                // With nothing selected, no link is created.
                case SelectionType.None:
                    {
                    }
                    break;
            }
        }
        /// <summary>
        /// 获取控件是否能用
        /// </summary>
        /// <returns></returns>
        protected override bool GetObjectEnabled()
        {
            // Any exception while inspecting the selection disables the command instead of
            // propagating.
            try
            {
                SelectionType selectionType = DocUtil.GetSelectionType(Document);
                bool isEnabled = false;

                //判断选择的是否 img 或者 flash
                bool isFlash = false;
                bool isPicture = false;
                //判断是否已经为flash对象新增
                IHTMLControlRange range = null;
                try
                {
                    range = DomDocument.selection.createRange() as IHTMLControlRange;
                }
                catch
                {
                }
                if (range != null)
                {
                    IHTMLElement element = range.item(0);
                    // Same Flash test as InsertLink: an object tag whose id contains "flashObject"
                    // and which has a parent. The button check below does not change the outcome.
                    if (element.parentElement != null && element.tagName.ToLower() == "object" && element.id.IndexOf("flashObject") != -1)
                    {
                        isFlash = true;
                        if (element.parentElement.tagName.ToLower() == "button")
                        {

                        }
                        else
                        {
                        }
                    }
                    else if (element.parentElement != null && element.tagName.ToString().ToLower() == "img")
                    {
                        isPicture = true;
                    }
                }
                // Text selections are always enabled and None is disabled. Any other selection
                // type keeps the initial false.
                switch (selectionType)
                {
                    case SelectionType.Text:
                        {
                            isEnabled = true;
                        }
                        break;
                    case SelectionType.Control:
                        {
                            // A control selection enables the command only for an image or Flash
                            // object, the objects InsertLink wraps in a button.
                            if (isFlash || isPicture)
                            {
                                isEnabled = true;
                            }
                        }
                        break;
                    case SelectionType.None:
                        {
                            isEnabled = false;
                        }
                        break;
                }
                return isEnabled;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This controller reports the fixed PhotoShop target value.
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.PhotoShop;
        }
        #endregion
    }
}
