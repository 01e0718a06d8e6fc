/*
 * Adds a Word document component to an HTML editor document, and allows insertion only when the
 * constructor finds a Word InstallRoot key in the registry. Insertion shows an OfficeDialog, works
 * out a pixel size, and writes three pieces: a placeholder image, an empty container div and an
 * inline script. The script hides the image and loads an iframe of the matching HTML file,
 * scrolling it on a timer. All three pieces share one base id plus the suffixes Img, Container and
 * Script, which GetID strips and the other members rebuild. The ControllerBuilder concourse tracks
 * inserted items, and Clear drops those whose image has left the document.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.WordLibrary;
using Elderel.ResourceLib;

namespace Elderel.WordLibrary
{
    /// <summary>
    /// Controller for the Word component; its IDTag "word" is both the fallback base id and the key
    /// used to find this controller's items in the concourse.
    /// </summary>
    [Controller("e13Word")]
    public class Word : BaseController
    {
        /// <summary>
        /// Interval in milliseconds handed to setInterval in the generated script; each tick
        /// scrolls the iframe body down by 100 pixels.
        /// </summary>
        private int _speed = 5000;
        /// <summary>
        /// Set by the constructor to the result of IsInstall; ClickInsert does nothing while it is
        /// false.
        /// </summary>
        private bool flag=false;
        /// <summary>
        /// Holds the dialog only while it is shown; InsertWordOffice and ReplaceWordMethod set it
        /// back to null afterwards.
        /// </summary>
        private Elderel.WordLibrary.Dialog.OfficeDialog officeDialog = null;

        /// <summary>
        /// Both branches set the same IDTag, so ids are built the same way either way; only
        /// IsModify, the description, the button image and flag follow the registry check.
        /// </summary>
        public Word()
        {         
            string str_Version="";
            if (IsInstall(out str_Version))
            {
                IsModify = true;
                IDTag = "word";
                Description = Resource.wdInsertWord;
                BgImg = Resource.W;
                flag = true;
            }
            else
            {
                IsModify = false;
                IDTag = "word";
                Description = Resource.wdInstallerWord;
                BgImg = Resource.W1;
                flag = false;
            }           
        }

        /// <summary> 
        /// 是否安装Word
        /// </summary>
        /// <param name="str_Version">版本号</param>
        /// <returns>true为已安装,false为未安装</returns>
        public bool IsInstall(out string str_Version)
        {
            // Installed means GetOfficePath returned a non-empty value from a Word InstallRoot
            // key; str_Version is handed back as an empty string in every case.
            bool bResult = false;
            string str_OfficeVerson = string.Empty;
            str_Version = string.Empty;
            // Registry errors are rethrown inside GetOfficePath, so they propagate out of
            // IsInstall and out of the constructor.
            GetOfficePath(out str_OfficeVerson);
            if (!string.IsNullOrEmpty(str_OfficeVerson))
            {
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// 通过注册表查询Word安装路径
        /// </summary>
        /// <param name="str_OfficePath">路径</param>
        private static void GetOfficePath(out string str_OfficePath)
        {
            // Stays empty when no version key matches or the value is missing, which IsInstall
            // reads as not installed.
            string str_Response = string.Empty;
            string str_Office = string.Empty;
            // Name of the value read from InstallRoot; the 8.0 branch switches it to OfficeBin,
            // and the later branches set it to Path.
            string str_Path = "Path";//注册表中存取路径的字段
            // 返回路径字段的值
            object objPath = null;
            Microsoft.Win32.RegistryKey registryKey_LocalMachiine = null;
            Microsoft.Win32.RegistryKey registryKey_SubKey_InstallRoot = null;
            try
            {
                // 打开HKEY_LOCAL_MACHINE下的SOFTWARE子健               
                registryKey_LocalMachiine = Microsoft.Win32.Registry.LocalMachine;
                // If the Office key itself is absent, every probe is skipped and the result stays
                // empty.
                Microsoft.Win32.RegistryKey registryKey_SubKey_Office = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\");
                if (registryKey_SubKey_Office != null)
                {
                    Microsoft.Win32.RegistryKey registryKey_SubKey_OfficeVersion;
                    Microsoft.Win32.RegistryKey registryKey_SubKey_Word;
                    // Version keys are probed in the fixed order 8.0, 9.0, 10.0, 11.0, 12.0, 14.0,
                    // and each block runs only while InstallRoot is still null. The first listed
                    // version with a Word\InstallRoot key therefore wins, even when several are
                    // present.
                    if (registryKey_SubKey_InstallRoot == null)
                    {
                        //查看注册表中是否存在指定路径下面的子健
                        registryKey_SubKey_OfficeVersion = registryKey_SubKey_Office.OpenSubKey(@"8.0");
                        if (registryKey_SubKey_OfficeVersion != null)
                        {
                            if (registryKey_SubKey_OfficeVersion.OpenSubKey("Word")!= null)
                            {
                                registryKey_SubKey_Word = registryKey_SubKey_OfficeVersion.OpenSubKey("Word").OpenSubKey("InstallRoot");
                                if (registryKey_SubKey_Word != null)
                                {
                                    // The key kept for reading is reopened from LocalMachine by
                                    // its full path, with writable set to false.
                                    registryKey_SubKey_InstallRoot = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\8.0\Word\InstallRoot", false);
                                    str_Office = "Office97";
                                    str_Path = "OfficeBin";
                                }
                            }
                        }
                    }
                    if (registryKey_SubKey_InstallRoot == null)
                    {
                        // 查看注册表中是否存在指定路径下面的子健
                        registryKey_SubKey_OfficeVersion = registryKey_SubKey_Office.OpenSubKey(@"9.0");
                        if (registryKey_SubKey_OfficeVersion != null)
                        {
                            if (registryKey_SubKey_OfficeVersion.OpenSubKey("Word") != null)
                            {
                                registryKey_SubKey_Word = registryKey_SubKey_OfficeVersion.OpenSubKey("Word").OpenSubKey("InstallRoot");
                                if (registryKey_SubKey_Word != null)
                                {
                                    registryKey_SubKey_InstallRoot = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\9.0\Word\InstallRoot", false);
                                    str_Office = "Pffice2000";
                                    str_Path = "Path";
                                }
                            }
                        }
                    }
                    if (registryKey_SubKey_InstallRoot == null)
                    {
                        // 查看注册表中是否存在指定路径下面的子健
                        registryKey_SubKey_OfficeVersion = registryKey_SubKey_Office.OpenSubKey(@"10.0");
                        if (registryKey_SubKey_OfficeVersion != null)
                        {
                            if (registryKey_SubKey_OfficeVersion.OpenSubKey("Word") != null)
                            {
                                registryKey_SubKey_Word = registryKey_SubKey_OfficeVersion.OpenSubKey("Word").OpenSubKey("InstallRoot");
                                if (registryKey_SubKey_Word != null)
                                {
                                    registryKey_SubKey_InstallRoot = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\10.0\Word\InstallRoot", false);
                                    str_Office = "OfficeXP";
                                    str_Path = "Path";
                                }
                            }
                        }
                    }
                    if (registryKey_SubKey_InstallRoot == null)
                    {
                        // 查看注册表中是否存在指定路径下面的子健                       
                        registryKey_SubKey_OfficeVersion = registryKey_SubKey_Office.OpenSubKey(@"11.0");
                        if (registryKey_SubKey_OfficeVersion != null)
                        {
                            if (registryKey_SubKey_OfficeVersion.OpenSubKey("Word") != null)
                            {
                                registryKey_SubKey_Word = registryKey_SubKey_OfficeVersion.OpenSubKey("Word").OpenSubKey("InstallRoot");
                                if (registryKey_SubKey_Word != null)
                                {
                                    registryKey_SubKey_InstallRoot = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\Word\InstallRoot", false);
                                    str_Office = "Office2003";
                                    str_Path = "Path";
                                }
                            }

                        }
                    }
                    if (registryKey_SubKey_InstallRoot == null)
                    {
                        // 查看注册表中是否存在指定路径下面的子健
                        registryKey_SubKey_OfficeVersion = registryKey_SubKey_Office.OpenSubKey(@"12.0");
                        if (registryKey_SubKey_OfficeVersion != null)
                        {
                            if (registryKey_SubKey_OfficeVersion.OpenSubKey("Word") != null)
                            {
                                registryKey_SubKey_Word = registryKey_SubKey_OfficeVersion.OpenSubKey("Word").OpenSubKey("InstallRoot");
                                if (registryKey_SubKey_Word != null)
                                {
                                    registryKey_SubKey_InstallRoot = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Word\InstallRoot", false);
                                    str_Office = "Office2007";
                                    str_Path = "Path";
                                }
                            }
                        }
                    }
                    if (registryKey_SubKey_InstallRoot == null)
                    {
                        // 查看注册表中是否存在指定路径下面的子健
                        registryKey_SubKey_OfficeVersion = registryKey_SubKey_Office.OpenSubKey(@"14.0");
                        if (registryKey_SubKey_OfficeVersion != null)
                        {
                            if (registryKey_SubKey_OfficeVersion.OpenSubKey("Word") != null)
                            {
                                registryKey_SubKey_Word = registryKey_SubKey_OfficeVersion.OpenSubKey("Word").OpenSubKey("InstallRoot");
                                if (registryKey_SubKey_Word != null)
                                {
                                    registryKey_SubKey_InstallRoot = registryKey_LocalMachiine.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Word\InstallRoot", false);
                                    str_Office = "Office2010";
                                    str_Path = "Path";
                                }
                            }
                        }
                    }
                }                
                // 获取指定路径下面的值
                if (registryKey_SubKey_InstallRoot != null)
                {
                    // GetValue returns null when the value name is missing, which leaves
                    // str_Response empty.
                    objPath = registryKey_SubKey_InstallRoot.GetValue(str_Path);
                }

                if (objPath != null)
                {
                    str_Response = objPath.ToString();
                }

            }
            catch (Exception ex)
            {
                // Any registry error is passed on to the caller; the finally block still closes
                // the two tracked keys first.
                throw ex;
            }
            finally
            {
                // 关闭HKEY_LOCAL_MACHINE下的SOFTWARE子健   
                if (registryKey_LocalMachiine != null)
                {
                    // Both the root handle and the InstallRoot handle are closed whether or not a
                    // value was found.
                    registryKey_LocalMachiine.Close();
                    registryKey_LocalMachiine = null;
                }
                if (registryKey_SubKey_InstallRoot!=null)
                {
                    registryKey_SubKey_InstallRoot.Close();
                    registryKey_SubKey_InstallRoot=null;
                }
            }
            // Reached only after the try completes; on an exception the caller gets the exception
            // and no path.
            str_OfficePath = str_Response;
        }

        protected override void ClickInsert()
        {
            // Nothing happens when Word was not found at construction.
            if (flag == false) return;
            // When checkSelectedArea returns true, insertion is abandoned; the tip text passed is
            // Resource.tipsSelSection with "Word" appended.
            if (DocUtil.checkSelectedArea(Document, Resource.tipsSelSection + "Word"))
                return;           
            InsertWordOffice();
        }

        public void InsertWordOffice() {
            // A fresh component typed as WORD seeds the dialog; on OK, the dialog's Component
            // replaces it.
            OfficeComponent officeComponent = new OfficeComponent();
            officeComponent.DocumentType = OfficeDocumentType.WORD;
            officeDialog = new Elderel.WordLibrary.Dialog.OfficeDialog(officeComponent);
            if (officeDialog.ShowDialog() == DialogResult.OK) {
                officeComponent = officeDialog.Component;
                // Only the bare file name is kept: a chosen path such as C:\docs\plan.doc becomes
                // plan. That name later appears in the WORDBEGIN-plan-WORDEND marker and as
                // plan.html in the script.
                string sFileName = System.IO.Path.GetFileNameWithoutExtension(officeComponent.FilePath);
                string sWidth = "";
                string sHeight = "";
                // ORIGINAL mode takes the editor's full width and height; any other mode asks
                // EditorUtil.GetFinalySize for the size at DisplayZoom. Both results become pixel
                // strings for the style.
                if (officeComponent.DisplayMode == DisplayMode.ORIGINAL) {
                    sWidth = EditorUtil.Instance.EditorWidth.ToString();
                    sHeight = EditorUtil.Instance.EditorHeight.ToString();
                }
                else {
                    Size size = EditorUtil.Instance.GetFinalySize(officeComponent.DisplayZoom);
                    sWidth = size.Width.ToString();
                    sHeight = size.Height.ToString();
                }
                InsertWord(sFileName,sWidth,sHeight);
            }
            // Cleared whether the dialog was accepted or cancelled.
            officeDialog = null;
        }

        public void InsertWord(string sFileName, string sWidth, string sHeight) {
            // Base id for all three elements: the new concourse item's ID when the builder
            // supplies one, otherwise IDTag. Without an item the ids become wordImg, wordContainer
            // and wordScript, which AccordIDRule accepts explicitly.
            string dif;
            // Stays 0 unless a concourse item supplies its own z-index.
            int zIndex = 0;
            IInitialControllerConcourseItem initialItem = null;
            IControllerConcourseItem newConcourseItem = null;
            if (ControllerBuilder != null) {
                newConcourseItem = this.ControllerBuilder.NewControllerItem(this);
                if (newConcourseItem != null) {
                    dif = newConcourseItem.ID();
                    zIndex = newConcourseItem.ZIndex();
                    initialItem = this.ControllerBuilder.GetInitialItem(newConcourseItem);
                }
                else {
                    dif = IDTag;
                }
            }
            else {
                dif = IDTag;
            }
            StringBuilder contentBuilder = new StringBuilder();
            // The placeholder image carries the file name inside value as WORDBEGIN-name-WORDEND,
            // and ReplaceWordMethod recovers the name by searching for those exact markers, so
            // both places must keep the same format. The image is absolutely positioned at 0,0
            // with the chosen pixel size.
            contentBuilder.Append("<img component='word' src=\"" + Application.StartupPath + "\\images\\word.jpg\""
                    + " id=\"" + dif + "Img\""
                    + " value=\"" + "WORDBEGIN" + "-" + sFileName+"-WORDEND" + "\""
                    + " style=\"" + ("z-index: "+zIndex+";width:" + sWidth + "px;height:" + sHeight + "px;position:absolute;left:0;top:0;") + "\""
                    + " ><div id=\"" + dif + "Container\"></div>");
            // The script id dif+Script lets ReplaceWordMethod find this script later and rewrite
            // its text.
            contentBuilder.Append("<script type=\"text/javascript\"  id=\"" + dif + "Script\">");
            contentBuilder.Append("(function(){");

            // SetMove runs when the iframe loads. It starts a timer every speed milliseconds that
            // scrolls the body, clears the timer on mouseover and starts a new one on mouseout.
            contentBuilder.Append("function SetMove(){ var speed="+_speed+";");
            contentBuilder.Append("var obj=document.getElementById(\"oWord\").contentWindow.document.body;");
            contentBuilder.Append("if(obj!=null){ obj.pt=0;obj.scrollTop=0; var MyMar=setInterval(Marquee,speed);  obj.onmouseover=function() {clearInterval(MyMar)}; ");
            contentBuilder.Append("obj.onmouseout=function() {MyMar=setInterval(Marquee,speed)}; ");
            // pt counts the intended scroll, while scrollTop stops growing at the bottom. Example:
            // for a body that can scroll only 200 pixels, the third tick gives pt 300 and
            // scrollTop 200, a gap of 100. Two ticks later pt is 500 and the gap reaches 300, so
            // both reset to the top.
            contentBuilder.Append("function Marquee(){ obj.pt+=100;obj.scrollTop+=100; if(obj.pt-obj.scrollTop>=300){obj.pt=0;obj.scrollTop=0;}}}}");

            // The script does nothing if the placeholder image is absent; isClient is false, so
            // the iframe source is always under ../../OfficeHtml/Word/.
            contentBuilder.Append("if(document.getElementById(\"" + dif + "Img\")){var isClient = false;var wordShowPath = \"../../OfficeHtml/Word/\"; if(isClient)wordShowPath=\"\";");
            contentBuilder.Append("var oWordIMG = document.getElementById(\"" + dif + "Img\");");
            // The image is hidden, and the iframe copies its size, position and z-index, so the
            // iframe takes the image's place on the page.
            contentBuilder.Append("oWordIMG.style.display = \"none\";");
            contentBuilder.Append("var oWordIframe = document.createElement(\"iframe\");");
            // The iframe id is the fixed oWord, and SetMove looks the iframe up by that id rather
            // than by dif.
            contentBuilder.Append("oWordIframe.id = \"oWord\";");
            contentBuilder.Append("oWordIframe.style.width = oWordIMG.style.width;");
            contentBuilder.Append("oWordIframe.style.height = oWordIMG.style.height;");
            contentBuilder.Append("oWordIframe.style.top = oWordIMG.style.top;");
            contentBuilder.Append("oWordIframe.style.left = oWordIMG.style.left;");
            contentBuilder.Append("oWordIframe.style.zIndex = oWordIMG.style.zIndex;");
            contentBuilder.Append("oWordIframe.style.position = \"absolute\";");
            // The iframe loads name.html, so the Word file is expected as an HTML file with the
            // same base name in that folder.
            contentBuilder.Append("oWordIframe.src = wordShowPath + \"" + sFileName + ".html\";");
            contentBuilder.Append("document.getElementById(\"" + dif + "Container\").appendChild(oWordIframe);");
            contentBuilder.Append("document.getElementById(\"oWord\").onload =SetMove;}");
            contentBuilder.Append("})();");
            contentBuilder.Append("</script>");       

            bool bSuccess = false;
            try
            {
                // Before inserting, every existing item of this controller is removed from the
                // concourse and its three elements from the document. A failure on one item is
                // ignored and the loop moves on.
                if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
                {
                    IControllerConcourseItem[] items = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(this.IDTag));
                    if (items != null)
                    {
                        for (int i = 0; i < items.Length; i++)
                        {
                            try
                            {
                                IControllerConcourseItem item = items[i];
                                if (item != null)
                                {
                                    ControllerBuilder.Concourse().RemoveItem(item);
                                    this.RemoveContent(this.Document, item.ID());
                                }
                            }
                            catch { }
                        }
                    }
                }

                // Any exception from the removal or the insertion marks the insert as failed
                // instead of propagating.
                Elderel.Controller.DocUtil.InsertHtmlTxt(Document, DomDocument, contentBuilder.ToString());
                bSuccess = true;
            }
            catch
            {
                bSuccess = false;
            }
            if (bSuccess)
            {
                // On success, the initial item stores the full markup as its content and a plain
                // image with id dif as its view content.
                if (initialItem != null)
                {
                    initialItem.SetContent(contentBuilder.ToString());
                    string viewcontent = "<img src=\"" + Application.StartupPath + "\\images\\word.jpg\" id=\"" + dif + "\" />";
                    initialItem.SetViewContent(viewcontent);
                }

                if (ControllerBuilder != null)
                {
                    // The new item joins the concourse only if the builder reports it as
                    // effective.
                    if (ControllerBuilder.EffectiveNewControllerItem(newConcourseItem))
                    {
                        ControllerBuilder.Concourse().AddItem(newConcourseItem);
                    }
                }
            }
            else
            {
                if (ControllerBuilder != null)
                {
                    // On failure the builder is told the new item is ineffective; newConcourseItem
                    // may be null here when none was created.
                    ControllerBuilder.IneffectiveNewControllerItem(newConcourseItem);
                }
            }
        }

        protected override void ClickUpdate()
        {
            ReplaceWordMethod();
        }

        public void ReplaceWordMethod()
        {
            // If createRange throws or yields a range that is not a control range, rangecontorl
            // stays null and the method returns.
            mshtml.IHTMLControlRange rangecontorl = null;
            try
            {
                rangecontorl = DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
            }
            catch
            {
            }
            if (rangecontorl == null) return;
            // Only the first selected control is examined, and only an img element goes on.
            mshtml.HTMLImgClass clickedImgElement = (rangecontorl.item(0)) as mshtml.HTMLImgClass;
            if (clickedImgElement != null)
            {
                // The clicked id may be the bare base id of a view image or dif+Img; GetID strips
                // a recognised suffix when AccordIDRule accepts the id, so both reach the same
                // base.
                string dif = clickedImgElement.id;
                string dif2 = GetID(dif);
                // dif2 carries no suffix, so the placeholder image is looked up by the prefix plus "Img".
                HtmlElement trg = Document.GetElementById(dif2 + "Img");
                if (trg != null)
                {
                    string trgStyle = trg.Style;
                    string sWidth = "";
                    string sHeight = "";
                    string sOuterHtml = trg.OuterHtml;
                    // The file name is read back from the value attribute in the image's outer
                    // HTML; for example, value="WORDBEGIN-plan-WORDEND" yields plan. If either
                    // marker is missing, nothing changes.
                    string sOuterHtmlMark = "value=\"WORDBEGIN-";
                    int index = sOuterHtml.IndexOf(sOuterHtmlMark);
                    if (index == -1) return;
                    string sReplace = sOuterHtml.Substring(index + sOuterHtmlMark.Length);
                    int index2 = sReplace.IndexOf("-WORDEND");
                    if (index2 == -1) return;
                    sReplace = sReplace.Substring(0, index2);
                    OfficeComponent officeComponent = new OfficeComponent();
                    officeComponent.DocumentType = OfficeDocumentType.WORD;
                    // The dialog is seeded with that bare name as FilePath.
                    officeComponent.FilePath = sReplace;
                    officeDialog = new Elderel.WordLibrary.Dialog.OfficeDialog(officeComponent);
                    if (officeDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The size is chosen as in InsertWordOffice, reading officeComponent after
                        // the dialog closes.
                        if (officeComponent.DisplayMode == DisplayMode.ORIGINAL) {
                            sWidth = EditorUtil.Instance.EditorWidth.ToString();
                            sHeight = EditorUtil.Instance.EditorHeight.ToString();
                        }
                        else {
                            Size size = EditorUtil.Instance.GetFinalySize(officeComponent.DisplayZoom);
                            sWidth = size.Width.ToString();
                            sHeight = size.Height.ToString();
                        }
                        // ProcessStyle rewrites the image style with the new width and height; the
                        // iframe copies these from the image when the script runs.
                        trg.Style = Elderel.Controller.DocUtil.ProcessStyle(trgStyle, sWidth, sHeight);                       
                        // trg is reused for the script element dif2+Script, whose text is replaced
                        // below.
                        trg = Document.GetElementById(dif2 + "Script");
                        // The name comes from the component's FilePath after the dialog, stripped
                        // of any directory and extension.
                        string sFileName = System.IO.Path.GetFileNameWithoutExtension(officeComponent.FilePath);
                        StringBuilder contentBuilder = new StringBuilder();
                        contentBuilder.Append("(function(){");
                        contentBuilder.Append("function SetMove(){ var speed=" + _speed + ";");
                        contentBuilder.Append("var obj=document.getElementById(\"oWord\").contentWindow.document.body;");
                        contentBuilder.Append("if(obj!=null){ obj.pt=0;obj.scrollTop=0; var MyMar=setInterval(Marquee,speed);  obj.onmouseover=function() {clearInterval(MyMar)}; ");
                        contentBuilder.Append("obj.onmouseout=function() {MyMar=setInterval(Marquee,speed)}; ");
                        contentBuilder.Append("function Marquee(){ obj.pt+=100;obj.scrollTop+=100; if(obj.pt-obj.scrollTop>=300){obj.pt=0;obj.scrollTop=0;}}}}");
                        
                        contentBuilder.Append("if(document.getElementById(\"" + dif2 + "Img\")){var isClient = false;var wordShowPath = \"../../OfficeHtml/Word/\"; if(isClient)wordShowPath=\"\";");
                        contentBuilder.Append("var oWordIMG = document.getElementById(\"" + dif2 + "Img\");");
                        contentBuilder.Append("oWordIMG.style.display = \"none\";");
                        contentBuilder.Append("var oWordIframe = document.createElement(\"iframe\");");
                        contentBuilder.Append("oWordIframe.id = \"oWord\";");
                        contentBuilder.Append("oWordIframe.style.width = oWordIMG.style.width;");
                        contentBuilder.Append("oWordIframe.style.height = oWordIMG.style.height;");
                        contentBuilder.Append("oWordIframe.style.top = oWordIMG.style.top;");
                        contentBuilder.Append("oWordIframe.style.left = oWordIMG.style.left;");
                        contentBuilder.Append("oWordIframe.style.position = \"absolute\";");
                        contentBuilder.Append("oWordIframe.src = wordShowPath + \"" + sFileName + ".html\";");
                        contentBuilder.Append("document.getElementById(\"" + dif2 + "Container\").appendChild(oWordIframe);");
                        contentBuilder.Append("document.getElementById(\"oWord\").onload =SetMove;}");
                        contentBuilder.Append("})();");
                        // Setting the text attribute replaces the script body in place. The new
                        // body mirrors the function InsertWord writes, without the surrounding
                        // script tag.
                        trg.SetAttribute("text", contentBuilder.ToString());
                    }
                    officeDialog = null;
                }
            }
        }

        /// <summary>
        /// 清除内容
        /// </summary>
        protected override void Clear()
        {
            // Drops concourse items whose placeholder image, found through GetViewID as ID()+Img,
            // is no longer in the document, and removes any leftover elements for them. Items
            // whose image still exists are kept, and an error on one item is skipped.
            if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
            {
                IControllerConcourseItem[] items = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(this.IDTag));
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        try
                        {
                            IControllerConcourseItem item = items[i];
                            if (item != null)
                            {
                                string dif = GetViewID(this.Document, item.ID());
                                HtmlElement trg = Document.GetElementById(dif);
                                if (trg == null)
                                {
                                    ControllerBuilder.Concourse().RemoveItem(item);
                                    this.RemoveContent(this.Document, item.ID());
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        public override bool AccordIDRule(string host_id)
        {
            // Besides the base rule, the three fallback ids that InsertWord writes when it has no
            // concourse item are accepted.
            bool bResult = base.AccordIDRule(host_id);
            if (!bResult)
            {
                if ("wordImg".Equals(host_id) || "wordContainer".Equals(host_id) || "wordScript".Equals(host_id))
                {
                    return true;
                }
            }
            return bResult;
        }

        public override string GetID(string host_id)
        {
            // Null or empty ids, ids rejected by AccordIDRule and accepted ids without a known
            // suffix come back unchanged. Example: wordContainer loses its 9-character suffix and
            // yields word.
            if (!string.IsNullOrEmpty(host_id))
            {
                if (AccordIDRule(host_id))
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

        public override string GetViewID(object host, string controller_id)
        {
            // Appends Img without looking at the host, matching the placeholder id InsertWord
            // writes.
            return controller_id + "Img";
        }

        public override string GetContent(object host, string host_id)
        {
            // Returns the outer HTML of the Img, Container and Script elements for the base id,
            // joined in that order and skipping any that are missing. The result is empty when
            // none exist, and null when host is not an HtmlDocument or an error occurs.
            if (host != null)
            {
                if (host is HtmlDocument)
                {
                    HtmlDocument doc = host as HtmlDocument;
                    try
                    {
                        if (doc != null)
                        {
                            string dif = GetID(host_id);
                            string dif_Img = dif + "Img";
                            string dif_Container = dif + "Container";
                            string dif_Script = dif + "Script";
                            string sContent = string.Empty;
                            HtmlElement element_Img = doc.GetElementById(dif_Img);
                            HtmlElement element_Container = doc.GetElementById(dif_Container);
                            HtmlElement element_Script = doc.GetElementById(dif_Script);
                            if (element_Img != null)
                            {
                                sContent += element_Img.OuterHtml;
                            }
                            if (element_Container != null)
                            {
                                sContent += element_Container.OuterHtml;
                            }
                            if (element_Script != null)
                            {
                                sContent += element_Script.OuterHtml;
                            }
                            return sContent;
                        }
                    }
                    catch { }
                }
            }
            return null;
        }

        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null)
            {
                if (host is HtmlDocument)
                {
                    HtmlDocument doc = host as HtmlDocument;
                    try
                    {
                        if (doc != null)
                        {
                            // host_id may carry any of the suffixes; it is reduced to the base id,
                            // and all three elements are removed through the base implementation.
                            // True is returned once the three calls finish, whatever they return.
                            string dif = GetID(host_id);
                            string dif_Img = dif + "Img";
                            string dif_Container = dif + "Container";
                            string dif_Script = dif + "Script";
                            base.RemoveContent(host, dif_Img);
                            base.RemoveContent(host, dif_Container);
                            base.RemoveContent(host, dif_Script);                          
                            return true;
                        }
                    }
                    catch { }
                }
            }
            return false;
        }

        public override string GetViewContent(object host, string host_id)
        {
            if (host != null)
            {
                if (host is HtmlDocument)
                {
                    HtmlDocument doc = host as HtmlDocument;
                    try
                    {
                        if (doc != null)
                        {
                            // Builds a standalone image whose id is the base id and whose src is
                            // copied from the placeholder, like the view content InsertWord
                            // stores. Returns null when the placeholder is missing.
                            string dif = GetID(host_id);
                            string dif_Img = dif + "Img";
                            HtmlElement element = doc.GetElementById(dif_Img);
                            if (element != null)
                            {
                                return "<img id=\"" + dif + "\" src=\"" + element.GetAttribute("src") + "\" alt=\"\" />";
                            }
                        }
                    }
                    catch { }
                }
            }
            return null;
        }
    }
}
