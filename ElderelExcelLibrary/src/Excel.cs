/*
 * Provides an editor controller that places an Excel workbook into the HTML document being edited.
 * Insertion is enabled only when the local-machine registry has an Excel InstallRoot key under the
 * Office keys. An insert shows an OfficeDialog, works out a pixel size, and writes three elements
 * that share one id: a placeholder img ending in "Img", an empty div ending in "Container", and a
 * script ending in "Script" that hides the image and loads an exported HTML page into an iframe.
 * The workbook name is stored in the image's value attribute between EXCELBEGIN- and -EXCELEND
 * markers, and ReplaceExcelMethod parses it back out. GetID strips the suffixes so that any of the
 * three element ids leads to the shared item id used by the ControllerBuilder concourse.
 */
using System;
using System.Text;
using Elderel.Controller;
using System.Windows.Forms;
using mshtml;
using System.Drawing;
using System.IO;

using Elderel.ResourceLib;

namespace Elderel.ExcelLibrary
{
    [ControllerAttribute("e15excel", Description = "", Author = "", CreateDate = "")]
    public class Excel : BaseController
    {
        /// <summary>
        /// Holds the dialog only while it is shown. InsertOfficeExcel and ReplaceExcelMethod both
        /// set it back to null after ShowDialog returns.
        /// </summary>
        private OfficeDialog officeDialog = null;
        
        /// <summary>
        /// This is the interval in milliseconds that the generated script passes to setInterval.
        /// With 5000, the iframe body scrolls 100 px every five seconds.
        /// </summary>
        private int _speed = 5000;
        
        /// <summary>
        /// Stores the result of the install check made in the constructor. When it is false,
        /// ClickInsert does nothing.
        /// </summary>
        bool flag = false;

        /// <summary>
        /// Runs the registry probe once, at construction. Both branches set IDTag to "excel", but
        /// they differ in IsModify, Description and BgImg, so the toolbar entry reflects whether
        /// Excel was found.
        /// </summary>
        public Excel()
        {  
            string ver = "";
            // The version string from IsInstall is never used here, and IsInstall always returns
            // it empty.
            if (IsInstall(out ver))
            {
                IsModify = true;
                IDTag = "excel";
                Description = Resource.wdInsertExcel;
                BgImg = Resource.X;
                flag = true;
            }
            else
            {
                IsModify = false;
                IDTag = "excel";
                Description = Resource.wdInstallerExcel;
                BgImg = Resource.X1;
                flag = false;
            }
        }
        /// <summary>
        /// 判断是否安装Excel
        /// </summary>
        /// <returns></returns>
        public bool IsInstall(out string str_Version)
        {
            // Returns true exactly when GetOfficePath yields a non-empty value. The out version
            // stays string.Empty on every path.
            bool resV = false;
            string executablePath = string.Empty;
            str_Version = string.Empty;
            GetOfficePath(out executablePath);
            if (!string.IsNullOrEmpty(executablePath))
            {
                resV = true;
            }
            return resV;
        }

        /// <summary>
        /// Probes the Office versions 8.0, 9.0, 10.0, 11.0, 12.0 and 14.0 in that order and reads
        /// the install value from the first one that has an Excel\InstallRoot subkey. Version 8.0
        /// uses the "OfficeBin" value and the others use "Path". The result is an empty string when
        /// no version matches or the value is missing. For example, on a machine with both 11.0 and
        /// 14.0, the 11.0 path is returned because it is checked first.
        /// </summary>
        private static void GetOfficePath(out string str_OfficePath)
        {
            string officePath = string.Empty;
            string versionNum = string.Empty;

            string value_name = "Path";
            object objPath = null;
            Microsoft.Win32.RegistryKey rkOffice = null;
            Microsoft.Win32.RegistryKey rk_O = null;

            try
            {
                rkOffice = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey machibeKey = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\");
                if (machibeKey != null)
                {
                    Microsoft.Win32.RegistryKey subKey_version = null;
                    Microsoft.Win32.RegistryKey subKey_insroot = null;

                    // Each version block runs only while rk_O is still null, so the first version
                    // found wins and later blocks are skipped.
                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("8.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    // Reopens the full InstallRoot path read-only from
                                    // LocalMachine. This handle is the one that is read below and
                                    // closed in the finally block.
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\8.0\\Excel\\InstallRoot", false);
                                    versionNum = "Office97";
                                    value_name = "OfficeBin";
                                }
                            }
                        }
                    }

                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("9.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\9.0\\Excel\\InstallRoot", false);
                                    versionNum = "Pffice2000";
                                    value_name = "Path";
                                }
                            }
                        }
                    }

                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("10.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\10.0\\Excel\\InstallRoot", false);
                                    versionNum = "OfficeXP";
                                    value_name = "Path";
                                }
                            }
                        }
                    }

                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("11.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\11.0\\Excel\\InstallRoot", false);
                                    versionNum = "Office2003";
                                    value_name = "Path";
                                }
                            }
                        }
                    }

                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("12.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\12.0\\Excel\\InstallRoot", false);
                                    versionNum = "Office2007";
                                    value_name = "Path";
                                }
                            }
                        }
                    }

                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("12.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\12.0\\Excel\\InstallRoot", false);
                                    versionNum = "Office2007";
                                    value_name = "Path";
                                }
                            }
                        }
                    }

                    if (rk_O == null)
                    {
                        subKey_version = machibeKey.OpenSubKey("14.0");
                        if (subKey_version != null)
                        {
                            if (subKey_version.OpenSubKey("Excel") != null)
                            {
                                subKey_insroot = subKey_version.OpenSubKey("Excel").OpenSubKey("InstallRoot");
                                if (subKey_insroot != null)
                                {
                                    rk_O = rkOffice.OpenSubKey("SOFTWARE\\Microsoft\\Office\\14.0\\Excel\\InstallRoot", false);
                                    versionNum = "Office2010";
                                    value_name = "Path";
                                }
                            }
                        }
                    }

                }
                // If no version matched, rk_O is null, objPath stays null and the method returns
                // an empty string.
                if (rk_O != null)
                {
                    objPath = rk_O.GetValue(value_name);
                }

                if (objPath != null)
                {
                    officePath = objPath.ToString();
                }
            }
            catch (Exception ex)
            {
                // Registry exceptions are rethrown, so they reach IsInstall and the constructor
                // rather than being treated as "not installed".
                throw ex;
            }
            finally
            {
                // Closes the LocalMachine handle and the selected InstallRoot key whether the
                // probe succeeded or threw.
                if (rkOffice != null)
                {
                    rkOffice.Close();
                    rkOffice = null;
                }
                if (rk_O != null)
                {
                    rk_O.Close();
                    rk_O = null;
                }
            }
            str_OfficePath = officePath;
        }

        /// <summary>
        /// Does nothing when the constructor found no Excel install. Otherwise it stops if
        /// DocUtil.checkSelectedArea returns true, and only then opens the insert dialog.
        /// </summary>
        protected override void ClickInsert()
        {
            if (flag)
            {
                if (DocUtil.checkSelectedArea(base.Document, Resource.tipsSelSection + "Excel"))
                    return;

                InsertOfficeExcel();
            }
        }
        /// <summary>
        /// 插入Office Excel文档
        /// </summary>
        public void InsertOfficeExcel()
        {

            // The new component is marked as Excel before it goes to the dialog. On OK, the
            // updated component is read back from officeDialog.Component.
            OfficeComponent component = new OfficeComponent();
            component.DocumentType = OfficeDocumentType.Excel;
            officeDialog = new OfficeDialog(component);
            if (officeDialog.ShowDialog() == DialogResult.OK)
            {
                component = officeDialog.Component;
                // Only the bare file name is used. For example, a path ending in "\Sales.xlsx"
                // gives "Sales", and the generated iframe then loads "Sales.html".
                string filename = Path.GetFileNameWithoutExtension(component.FilePath);
                string height;
                string width;
                // Full display mode takes the editor's whole width and height. Any other mode asks
                // EditorUtil for a size scaled by DisplayZoom.
                if (component.DisplayMode == DisplayMode.Full)
                {
                    width = EditorUtil.Instance.EditorWidth.ToString();
                    height = EditorUtil.Instance.EditorHeight.ToString();
                }
                else
                {
                    Size finalSize = EditorUtil.Instance.GetFinalySize(component.DisplayZoom);
                    width = finalSize.Width.ToString();
                    height = finalSize.Height.ToString();
                }
                InsertExcel(filename, width, height);
            }
            officeDialog = null;
        }

        /// <summary>
        /// Builds and inserts the three-element block. When there is no ControllerBuilder, or it
        /// returns no item, id stays "excel" and zIndex stays 0, which is why AccordIDRule also
        /// accepts the fixed ids "excelImg", "excelContainer" and "excelScript".
        /// </summary>
        public void InsertExcel(string sFileName, string sWidth, string sHeight)
        {
            string id = IDTag;
            int zIndex = 0;
            IInitialControllerConcourseItem ic = null;
            IControllerConcourseItem item = null;
            if (ControllerBuilder != null)
            {
                item = ControllerBuilder.NewControllerItem(this);
                if (item != null)
                {
                    id = item.ID();
                    zIndex = item.ZIndex();
                    // The initial item receives the content and the view markup only after the
                    // HTML has been inserted successfully.
                    ic = ControllerBuilder.GetInitialItem(item);
                }
            }
            StringBuilder div = new StringBuilder();


            // Builds the placeholder img. Its value attribute carries the file name between the
            // EXCELBEGIN- and -EXCELEND markers, which ReplaceExcelMethod searches for in
            // OuterHtml. Width and height have "px" appended, so callers must pass plain numbers
            // as strings.
            div.Append("<img component='excel' src=\"" + System.Windows.Forms.Application.StartupPath + "\\images\\excel.jpg\" id=\""
                + id + "Img\" value=\"EXCELBEGIN-" + sFileName + "-EXCELEND\" style=\"z-index: "
                + zIndex + ";width:" + sWidth + "px;height:" + sHeight
                + "px;position:absolute;left:0;top:0;\" ><div id=\"" + id + "Container\""
                + "></div>");


            // The script is wrapped in an immediately invoked function with id + "Script", so
            // GetID, GetContent and RemoveContent can find it next to the image and the container.
            div.Append("<script type=\"text/javascript\" id=\"" + id + "Script\">");
            div.Append("(function(){");
            // Marquee adds 100 to both pt and scrollTop on each tick. Once scrollTop stops growing
            // at the bottom, the gap between them widens, and at a gap of 300 both reset to 0. For
            // example, with a maximum scrollTop of 250 the ticks give gaps of 0, 0, 50, 150, 250
            // and then 350, so the view jumps back to the top. Hovering stops the timer and moving
            // the mouse out restarts it.
            div.Append("function SetMove(){ var speed=" + _speed + ";");
            // The iframe is looked up by the fixed id "oExcel", not by the item id.
            div.Append("var obj=document.getElementById(\"oExcel\").contentWindow.document.body;");
            div.Append("if(obj!=null){ obj.pt=0;obj.scrollTop=0; var MyMar=setInterval(Marquee,speed);  obj.onmouseover=function() {clearInterval(MyMar)}; ");
            div.Append("obj.onmouseout=function() {MyMar=setInterval(Marquee,speed)}; ");
            div.Append("function Marquee(){ obj.pt+=100;obj.scrollTop+=100; if(obj.pt-obj.scrollTop>=300){obj.pt=0;obj.scrollTop=0;}}}}");

            // Runs only if the placeholder image exists. isClient is always false here, so the
            // page is loaded from the relative folder "../../OfficeHtml/Excel/".
            div.Append("if(document.getElementById(\"" + id + "Img\")){var isClient = false;var excelShowPath = \"../../OfficeHtml/Excel/\"; if(isClient)excelShowPath=\"\";");
            div.Append("var oExcelIMG = document.getElementById(\"" + id + "Img\");");
            // Hides the image and copies its size, position and z-index onto the new iframe, so
            // the workbook occupies the placeholder's spot.
            div.Append("oExcelIMG.style.display = \"none\";");
            div.Append("var oExcelIframe = document.createElement(\"iframe\");")
            .Append("oExcelIframe.id = \"oExcel\";")
            .Append("oExcelIframe.style.width = oExcelIMG.style.width;")
            .Append("oExcelIframe.style.height = oExcelIMG.style.height;")
            .Append("oExcelIframe.style.top = oExcelIMG.style.top;")
            .Append("oExcelIframe.style.left = oExcelIMG.style.left;")
            .Append("oExcelIframe.style.zIndex = oExcelIMG.style.zIndex;")
            .Append("oExcelIframe.style.position = \"absolute\";")
            .Append("oExcelIframe.src = excelShowPath + \"" + sFileName + ".html\";");
            div.Append("document.getElementById(\"" + id + "Container\").appendChild(oExcelIframe);");
            // SetMove is attached to onload so that the iframe body exists before the scrolling
            // starts.
            div.Append("document.getElementById(\"oExcel\").onload =SetMove;}");

            div.Append("})();");
            div.Append("</script>");
            bool find = false;

            try
            {
                // Before inserting, every existing item with this controller's IDTag is removed
                // from the concourse and from the document. A new insert therefore replaces
                // earlier Excel blocks instead of adding one alongside them.
                if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
                {
                    IControllerConcourseItem[] items = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                    if (items != null)
                    {
                        for (int i = 0; i < items.Length; i++)
                        {
                            // A failure on one item is ignored so that the remaining items are
                            // still removed.
                            try
                            {
                                IControllerConcourseItem itemX = items[i];
                                if (itemX != null)
                                {
                                    ControllerBuilder.Concourse().RemoveItem(itemX);
                                    this.RemoveContent(Document, itemX.ID());

                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // find becomes true only if the concourse cleanup and the HTML insertion both
                // complete without throwing.
                DocUtil.InsertHtmlTxt(Document, DomDocument, div.ToString());
                find = true;
            }
            catch
            {
                find = false;
            }

            // On success, the initial item gets the full HTML and a view img whose id is the bare
            // item id. The item joins the concourse only if EffectiveNewControllerItem accepts it.
            // On failure, the item is handed to IneffectiveNewControllerItem even when it is null.
            if (find)
            {
                if (ic != null)
                {
                    ic.SetContent(div.ToString());
                    string txt = "<img src=\"" + System.Windows.Forms.Application.StartupPath + "\\images\\excel.jpg\" id=\"" + id + "\" />";
                    ic.SetViewContent(txt);
                }
                if (ControllerBuilder != null)
                {
                    if (ControllerBuilder.EffectiveNewControllerItem(item))
                    {
                        ControllerBuilder.Concourse().AddItem(item);
                    }
                }
            }
            else
            {
                if (ControllerBuilder != null)
                {
                    ControllerBuilder.IneffectiveNewControllerItem(item);
                }
            }
        }

        /// <summary>
        /// An update re-edits the currently selected Excel placeholder instead of inserting a new
        /// one.
        /// </summary>
        protected override void ClickUpdate()
        {
            ReplaceExcelMethod();
        }

        /// <summary>
        /// Works only on a control selection whose first element is an img. Its id is mapped
        /// through GetID to the shared item id, and the stored file name is read back from the
        /// markers, for example value="EXCELBEGIN-Sales-EXCELEND" gives "Sales". If either marker
        /// is missing, the method returns without showing the dialog.
        /// </summary>
        public void ReplaceExcelMethod()
        {
            IHTMLControlRange range = null;
            try
            {
                range = DomDocument.selection.createRange() as IHTMLControlRange;
            }
            catch
            {
            }

            // A text selection, or a failed createRange, leaves range null, and the method does
            // nothing.
            HTMLImgClass h = range != null ? range.item(0) as HTMLImgClass : null;
            if (h != null)
            {
                string vid = h.id;
                string id = GetID(vid);
                //基础元素
                HtmlElement hm = Document.GetElementById(id + "Img");
                //原style

                if (hm != null)
                {
                    string strstyle = hm.Style;

                    string width;
                    string height;

                    string outerHtml = hm.OuterHtml;
                    string beginMark = "value=\"EXCELBEGIN-";
                    int beginIndex = outerHtml.IndexOf(beginMark);
                    if (beginIndex == -1)
                        return;
                    string files = outerHtml.Substring(beginIndex + beginMark.Length);
                    int endIndex = files.IndexOf("-EXCELEND");
                    if (endIndex == -1)
                        return;
                    files = files.Substring(0, endIndex);
                    OfficeComponent component = new OfficeComponent();
                    component.DocumentType = OfficeDocumentType.Excel;
                    // The dialog is seeded with the bare stored name, because the insert path kept
                    // no directory or extension.
                    component.FilePath = files;
                    officeDialog = new OfficeDialog(component);
                    if (officeDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The display mode and zoom are read from the same component instance that
                        // was passed to the dialog.
                        if (component.DisplayMode == DisplayMode.Full)
                        {
                            width = EditorUtil.Instance.EditorWidth.ToString();
                            height = EditorUtil.Instance.EditorHeight.ToString();

                        }
                        else
                        {
                            Size finalSize = EditorUtil.Instance.GetFinalySize(component.DisplayZoom);
                            width = finalSize.Width.ToString();
                            height = finalSize.Height.ToString();
                        }
                        // ProcessStyle rewrites the existing style string with the new width and
                        // height, so the placeholder's other style settings are carried through.
                        hm.Style = DocUtil.ProcessStyle(strstyle, width, height);

                        // From here hm refers to the script element. Only its text is rebuilt,
                        // with the same logic as in InsertExcel but without the surrounding script
                        // tags. The container element is not touched.
                        hm = Document.GetElementById(id + "Script");
                        string filename = Path.GetFileNameWithoutExtension(component.FilePath);
                        StringBuilder div = new StringBuilder();
                        div.Append("(function(){");
                        div.Append("function SetMove(){ var speed=" + _speed + ";");
                        div.Append("var obj=document.getElementById(\"oExcel\").contentWindow.document.body;");
                        div.Append("if(obj!=null){ obj.pt=0;obj.scrollTop=0; var MyMar=setInterval(Marquee,speed);  obj.onmouseover=function() {clearInterval(MyMar)}; ");
                        div.Append("obj.onmouseout=function() {MyMar=setInterval(Marquee,speed)}; ");
                        div.Append("function Marquee(){ obj.pt+=100;obj.scrollTop+=100; if(obj.pt-obj.scrollTop>=300){obj.pt=0;obj.scrollTop=0;}}}}");

                        div.Append("if(document.getElementById(\"" + id + "Img\")){var isClient = false;var excelShowPath = \"../../OfficeHtml/Excel/\"; if(isClient)excelShowPath=\"\";");
                        div.Append("var oExcelIMG = document.getElementById(\"" + id + "Img\");");
                        div.Append("oExcelIMG.style.display = \"none\";");
                        div.Append("var oExcelIframe = document.createElement(\"iframe\");")
                        .Append("oExcelIframe.id = \"oExcel\";")
                        .Append("oExcelIframe.style.width = oExcelIMG.style.width;")
                        .Append("oExcelIframe.style.height = oExcelIMG.style.height;")
                        .Append("oExcelIframe.style.top = oExcelIMG.style.top;")
                        .Append("oExcelIframe.style.left = oExcelIMG.style.left;")
                        .Append("oExcelIframe.style.zIndex = oExcelIMG.style.zIndex;")
                        .Append("oExcelIframe.style.position = \"absolute\";")
                        .Append("oExcelIframe.src = excelShowPath + \"" + filename + ".html\";");
                        div.Append("document.getElementById(\"" + id + "Container\").appendChild(oExcelIframe);");
                        div.Append("document.getElementById(\"oExcel\").onload =SetMove;}");
                        div.Append("})();");
                        hm.SetAttribute("text", div.ToString());
                    }
                    officeDialog = null;

                }
            }
        }

        /// <summary>
        /// Drops concourse items whose placeholder image (item id + "Img") is no longer in the
        /// document, and removes any of their leftover elements. Errors on one item are swallowed
        /// so that the scan continues.
        /// </summary>
        protected override void Clear()
        {
            if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
            {
                IControllerConcourseItem[] items = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        try
                        {
                            IControllerConcourseItem item = items[i];
                            if (item != null)
                            {
                                string viewid = GetViewID(Document, item.ID());
                                HtmlElement ele = Document.GetElementById(viewid);
                                if (ele == null)
                                {
                                    ControllerBuilder.Concourse().RemoveItem(item);
                                    this.RemoveContent(Document, item.ID());
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #region IEditorController
        /// <summary>
        /// Accepts ids that the base rule accepts, plus the three fixed ids produced when
        /// InsertExcel had no builder item and used "excel" as the id.
        /// </summary>
        public override bool AccordIDRule(string host_id)
        {
            bool b = base.AccordIDRule(host_id);

            if (b == false)
            {
                if ("excelImg".Equals(host_id) || "excelContainer".Equals(host_id) || "excelScript".Equals(host_id))
                {
                    return true;
                }
            }
            return b;
        }

        /// <summary>
        /// Strips a known suffix from ids that pass AccordIDRule, for example "abcImg" gives "abc"
        /// (3 characters) and "abcContainer" gives "abc" (9 characters). Ids that fail the rule or
        /// have none of the suffixes come back unchanged, and the "Img" suffix is checked first.
        /// </summary>
        public override string GetID(string host_id)
        {
            if (string.IsNullOrEmpty(host_id) == false)
            {
                if (this.AccordIDRule(host_id))
                {
                    if (host_id.EndsWith("Img"))
                    {
                        return host_id.Substring(0, host_id.Length - 3);
                    }
                    else if (host_id.EndsWith("Container"))
                    {
                        return host_id.Substring(0, host_id.Length - 9);
                    }
                    else if (host_id.EndsWith("Script"))
                    {
                        return host_id.Substring(0, host_id.Length - 6);
                    }
                }
            }

            return host_id;
        }

        /// <summary>
        /// Always the item id plus "Img", which is the element that Clear checks for presence.
        /// </summary>
        public override string GetViewID(object host, string controller_id)
        {
            return controller_id + "Img";

        }

        /// <summary>
        /// Concatenates the OuterHtml of the image, container and script, in that order, skipping
        /// any that are missing. This gives an empty string when none are found, and null for a
        /// host that is not an HtmlDocument or when an exception occurs.
        /// </summary>
        public override string GetContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hDoc = host as HtmlDocument;
                try
                {
                    if (hDoc != null)
                    {
                        string id = this.GetID(host_id);
                        string imgId = id + "Img", containerId = id + "Container", scriptId = id + "Script";
                        string txt = string.Empty;
                        HtmlElement ele1 = hDoc.GetElementById(imgId);
                        HtmlElement ele2 = hDoc.GetElementById(containerId);
                        HtmlElement ele3 = hDoc.GetElementById(scriptId);
                        if (ele1 != null)
                        {
                            txt += ele1.OuterHtml;
                        }
                        if (ele2 != null)
                        {
                            txt += ele2.OuterHtml;
                        }
                        if (ele3 != null)
                        {
                            txt += ele3.OuterHtml;
                        }
                        return txt;
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Removes all three suffixed elements through the base implementation and ignores the base
        /// return values. It returns true once those calls finish without throwing, even if no
        /// element existed.
        /// </summary>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hDoc = host as HtmlDocument;
                try
                {
                    if (hDoc != null)
                    {
                        string id = this.GetID(host_id);
                        string imgId = id + "Img", containerId = id + "Container", scriptId = id + "Script";
                        base.RemoveContent(host, imgId);
                        base.RemoveContent(host, containerId);
                        base.RemoveContent(host, scriptId);
                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;

        }

        /// <summary>
        /// Builds the same kind of view tag that InsertExcel stores: an img with the bare item id
        /// and the placeholder's src. It returns null if the placeholder is absent or the host is
        /// not an HtmlDocument.
        /// </summary>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hDoc = host as HtmlDocument;
                try
                {
                    if (hDoc != null)
                    {
                        string id = this.GetID(host_id);
                        string imgId = id + "Img";
                        HtmlElement ele1 = hDoc.GetElementById(imgId);
                        if (ele1 != null)
                        {
                            return "<img id=\"" + id + "\" src=\"" + ele1.GetAttribute("src") + "\" alt=\"\" />";
                        }
                    }
                }
                catch
                {
                }
            }

            return null;
        }
        #endregion
    }
}
