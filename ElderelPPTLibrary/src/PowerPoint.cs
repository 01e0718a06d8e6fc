/*
 * Provides a document-editor controller that embeds a PowerPoint presentation in an HTML document
 * as a placeholder image plus a script. When the script runs, it swaps the image for an iframe
 * that points at an exported HTML copy of the slides. The constructor probes the local machine
 * registry once, and the result decides whether insert clicks do anything and which description
 * and image the controller shows. Inserting and updating both go through OfficeDialog and take
 * their size from EditorUtil. Inserting also registers the block with the ControllerBuilder's
 * concourse, replacing any earlier block of this controller. The remaining overrides map between a
 * block's three element ids (id plus Img, Container or Script) and its shared controller id, so
 * the framework can read, preview and remove a block as a unit.
 */
using System;
using System.Drawing;
using System.Text;
using Elderel.Controller;
using System.Windows.Forms;
using Elderel.Core.Command;

namespace Elderel.PPTLibrary
{
    [ControllerAttribute("e14ppt", Description = "", Author = "", CreateDate = "")]
    public class PowerPoint : BaseController
    {
        /// <summary>
        /// Holds the dialog only while InsertOfficePPT or ReplacePPTMethod runs; both set it back
        /// to null afterwards.
        /// </summary>
        OfficeDialog officeDialog = null;
        /// <summary>
        /// Result of the install probe made in the constructor; ClickInsert does nothing while it
        /// is false.
        /// </summary>
        private bool flag = false;
        /// <summary>
        /// PPT控制器
        /// </summary>
        public PowerPoint()
        {
            // Receives the version out parameter, which IsInstall leaves empty on every path, so
            // only the boolean result matters here.
            string strVersion = "";
            // The registry probe runs once per controller instance; an exception from the registry
            // read is rethrown by GetOfficePath and so escapes the constructor.
            if (IsInstall(out strVersion))
            {
                // Both branches use IDTag "ppt"; this default id is what InsertPPT falls back to
                // when no builder item supplies one, and AccordIDRule accepts its three derived
                // element ids.
                this.IsModify = true;
                IDTag = "ppt";
                Description = Elderel.ResourceLib.Resource.wdInsertPPT;
                BgImg = Elderel.ResourceLib.Resource.p1;
                flag = true;
            }
            else
            {
                // When no install is found the controller still exists, but it shows the
                // not-installed description and image, and flag stays false so insert clicks are
                // ignored.
                this.IsModify = false;
                IDTag = "ppt";
                Description = Elderel.ResourceLib.Resource.wdInstallerPPT;
                BgImg = Elderel.ResourceLib.Resource.p12;
                flag = false;
            }
        }
        #region 扩展方法
        /// <summary>
        /// 检测本机PPT是否已经安装
        /// </summary>
        public bool IsInstall(out string str_Version)
        {
            // Installed means only that GetOfficePath produced a non-empty path string; the path
            // itself is discarded.
            bool bIns = false;
            string strPath = string.Empty;
            str_Version = string.Empty;

            GetOfficePath(out strPath);

            if (!string.IsNullOrEmpty(strPath))
            {
                bIns = true;
            }
            return bIns;
        }

        /// <summary>
        /// 获取OFFICE的安装路径
        /// </summary>
        private static void GetOfficePath(out string str_OfficePath)
        {
            // Searches HKLM\SOFTWARE\Microsoft\Office for a PowerPoint InstallRoot key under
            // version keys 8.0, 9.0, 10.0, 11.0, 12.0 and 14.0, in that order. It returns the
            // string in that key's path value, or an empty string when nothing is found.
            string strPath = string.Empty;
            string officeVersion = string.Empty;

            // Name of the registry value to read; it becomes "OfficeBin" only for the 8.0 key and
            // stays "Path" for every other version.
            string PathKey = "Path";
            object objPath = null;//注册表中的路径  
            Microsoft.Win32.RegistryKey pRegK = null;
            Microsoft.Win32.RegistryKey reg = null;

            try
            {
                pRegK = Microsoft.Win32.Registry.LocalMachine; //指向注册表中的配置单元  
                // If the Office key itself is missing, every version check is skipped, reg stays
                // null and the result is empty.
                Microsoft.Win32.RegistryKey officekey = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\");
                if (officekey != null)
                {
                    //下面进行版本检测  
                    if (reg == null)
                    {
                        //check office97  
                        Microsoft.Win32.RegistryKey vs97Key = officekey.OpenSubKey("8.0");
                        if (vs97Key != null)
                        {
                            if (vs97Key.OpenSubKey("PowerPoint") != null)
                            {
                                // The intermediate PowerPoint and InstallRoot keys are opened only
                                // to test that they exist; the key actually read is reopened
                                // read-only from its full path below.
                                Microsoft.Win32.RegistryKey pptKey = vs97Key.OpenSubKey("PowerPoint").OpenSubKey("InstallRoot");
                                if (pptKey != null)
                                {
                                    //8.0\PowerPoint\InstallRoot  
                                    reg = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\8.0\PowerPoint\InstallRoot", false);
                                    officeVersion = "Office97";
                                    PathKey = "OfficeBin";
                                }
                            }
                        }
                    }

                    // Each later block runs only while reg is still null, so the first version
                    // found wins; for example, a machine with both 11.0 and 14.0 keys yields the
                    // 11.0 path.
                    if (reg == null)
                    {
                        //check office2000  
                        Microsoft.Win32.RegistryKey vs2000Key = officekey.OpenSubKey("9.0");
                        if (vs2000Key != null)
                        {
                            if (vs2000Key.OpenSubKey("PowerPoint") != null)
                            {
                                Microsoft.Win32.RegistryKey pptKey = vs2000Key.OpenSubKey("PowerPoint").OpenSubKey("InstallRoot");
                                if (pptKey != null)
                                {
                                    reg = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\9.0\PowerPoint\InstallRoot", false);
                                    officeVersion = "Pffice2000";
                                    PathKey = "Path";
                                }
                            }
                        }
                    }
                    if (reg == null)
                    {
                        //CHECK OFFICEXP  
                        Microsoft.Win32.RegistryKey officeXPKey = officekey.OpenSubKey("10.0");
                        if (officeXPKey != null)
                        {
                            if (officeXPKey.OpenSubKey("PowerPoint") != null)
                            {
                                Microsoft.Win32.RegistryKey pptKey = officeXPKey.OpenSubKey("PowerPoint").OpenSubKey("InstallRoot");
                                if (pptKey != null)
                                {
                                    reg = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\10.0\PowerPoint\InstallRoot", false);
                                    officeVersion = "OfficeXP";
                                    PathKey = "Path";
                                }
                            }
                        }
                    }
                    if (reg == null)
                    {
                        //CHECK OFFICE2003  
                        Microsoft.Win32.RegistryKey office2003Key = officekey.OpenSubKey("11.0");
                        if (office2003Key != null)
                        {
                            if (office2003Key.OpenSubKey("PowerPoint") != null)
                            {
                                Microsoft.Win32.RegistryKey pptKey = office2003Key.OpenSubKey("PowerPoint").OpenSubKey("InstallRoot");
                                if (pptKey != null)
                                {
                                    reg = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\PowerPoint\InstallRoot", false);
                                    officeVersion = "Office2003";
                                    PathKey = "Path";
                                }
                            }
                        }
                    }
                    if (reg == null)
                    {
                        //CHECK OFFICE2007  
                        Microsoft.Win32.RegistryKey office2007Key = officekey.OpenSubKey("12.0");
                        if (office2007Key != null)
                        {
                            if (office2007Key.OpenSubKey("PowerPoint") != null)
                            {
                                Microsoft.Win32.RegistryKey pptKey = office2007Key.OpenSubKey("PowerPoint").OpenSubKey("InstallRoot");
                                if (pptKey != null)
                                {
                                    reg = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\PowerPoint\InstallRoot", false);
                                    officeVersion = "Office2007";
                                    PathKey = "Path";
                                }
                            }
                        }
                    }
                    if (reg == null)
                    {
                        //CHECK OFFICE2010
                        Microsoft.Win32.RegistryKey office2007Key = officekey.OpenSubKey("14.0");
                        if (office2007Key != null)
                        {
                            if (office2007Key.OpenSubKey("PowerPoint") != null)
                            {
                                Microsoft.Win32.RegistryKey pptKey = office2007Key.OpenSubKey("PowerPoint").OpenSubKey("InstallRoot");
                                if (pptKey != null)
                                {
                                    reg = pRegK.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\PowerPoint\InstallRoot", false);
                                    officeVersion = "Office2010";
                                    PathKey = "Path";
                                }
                            }
                        }
                    }
                }

                // A matching InstallRoot key without the expected value leaves objPath null and
                // the result empty. Later version keys are not tried, because reg is already set.
                if (reg != null)
                {
                    objPath = reg.GetValue(PathKey);
                }

                if (objPath != null)
                {
                    strPath = objPath.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The hive and the opened key are closed in finally so they are released whether
                // the read succeeded or threw.
                if (pRegK != null)
                {
                    pRegK.Close();
                    pRegK = null;
                }
                if (reg != null)
                {
                    reg.Close();
                    reg = null;
                }
            }

            // Assigned after the finally block, so an exception above propagates to IsInstall
            // before this assignment runs.
            str_OfficePath = strPath;
        }
        #endregion

        #region 点击方法列表

        /// <summary>
        /// 插入方法
        /// </summary>
        protected override void ClickInsert()
        {
            // Skips everything when the install probe failed at construction.
            if (flag) {
                // When DocUtil.checkSelectedArea returns true, the insert is abandoned; the tip it
                // receives is the resource text with "PPT" appended.
                if (DocUtil.checkSelectedArea(this.Document, Elderel.ResourceLib.Resource.tipsSelSection + "PPT")) return;
                this.InsertOfficePPT();
            }

        }

        /// <summary>
        /// 插入PPT
        /// </summary>
        public void InsertOfficePPT()
        {
            // A fresh component tagged as PPT seeds the dialog; on OK the dialog's Component is
            // read back, so the file path and display settings come from the user's choices.
            OfficeComponent component = new OfficeComponent();
            component.DocumentType = Elderel.Controller.OfficeDocumentType.PPT;
            officeDialog = new OfficeDialog(component);
            if (officeDialog.ShowDialog()==System.Windows.Forms.DialogResult.OK) {
                component = officeDialog.Component;
                // Only the bare file name is kept, e.g. C:\slides\Report.pptx becomes "Report"; it
                // later names the exported folder and is stored in the placeholder's value
                // attribute.
                string sFileName = System.IO.Path.GetFileNameWithoutExtension(component.FilePath);
                string sHeight, sWidth;
                // Insert mode sizes the block to the full editor area; any other mode scales by
                // DisplayZoom through GetFinalySize. Both give pixel counts as strings.
                if (component.DisplayMode == Elderel.Controller.DisplayMode.InsertMode)//源文件均按大窗口打开
                {
                    sWidth = Elderel.Controller.EditorUtil.Instance.EditorWidth.ToString();
                    sHeight = Elderel.Controller.EditorUtil.Instance.EditorHeight.ToString();
                }
                else//按Zoom缩放文档
                {
                    Size finalySize = Elderel.Controller.EditorUtil.Instance.GetFinalySize(component.DisplayZoom);
                    sWidth = finalySize.Width.ToString();
                    sHeight = finalySize.Height.ToString();
                }
                InsertPPT(sFileName, sWidth, sHeight);
            }
            // Cleared whether the dialog was confirmed or cancelled.
            officeDialog = null;
        }

        /// <summary>
        /// 插入PPT
        /// </summary>
        /// <param name="sFileName">文件名称</param>
        /// <param name="sWidth">宽度</param>
        /// <param name="sHeight">高度</param>
        public void InsertPPT(string sFileName, string sWidth, string sHeight)
        {
            // Falls back to IDTag "ppt" with z-index 0 when there is no builder or it yields no
            // item, giving the element ids "pptImg", "pptContainer" and "pptScript".
            string id = this.IDTag;
            int zIndex = 0;
            IInitialControllerConcourseItem initialItem = null;
            IControllerConcourseItem controllerItem = null;
            if (this.ControllerBuilder != null)
            {
                controllerItem = this.ControllerBuilder.NewControllerItem(this);
                if (controllerItem != null)
                {
                    id = controllerItem.ID();
                    zIndex = controllerItem.ZIndex();
                    // The initial item is fetched here but filled in only after the HTML has been
                    // inserted successfully.
                    initialItem = this.ControllerBuilder.GetInitialItem(controllerItem);
                }
            }

            StringBuilder sbHtml = new StringBuilder("");
            // The placeholder image carries the size, z-index and absolute position. Its value
            // attribute wraps the file name as PPTBEGIN-name-PPTEND, the marker ReplacePPTMethod
            // parses to recover the name.
            sbHtml.Append("<img component='ppt' src=\"" + Application.StartupPath + "\\images\\ppt.jpg\" value=\"PPTBEGIN-" + sFileName + "-PPTEND\" id=\"" + id + "Img\" style=\"z-index: " + zIndex.ToString() + ";width:" + sWidth + "px;height:" + sHeight + "px;position:absolute;left:0;top:0;\" >");
            sbHtml.Append("<div id=\"" + id + "Container\"></div>");
            // The script's id ends in "Script" so GetID, GetContent and RemoveContent can find it
            // together with the image and the container.
            sbHtml.Append("<script type=\"text/javascript\" id=\"" + id + "Script\">");
            sbHtml.Append("(function(){");
            // The script acts only if its image is present: it hides the image and puts an iframe
            // with the image's width, height, position and z-index into the container.
            sbHtml.Append("if(document.getElementById(\"" + id + "Img\")){");
            // isClient is a literal false, so the iframe always loads from the relative folder
            // "../../OfficeHtml/PPT/".
            sbHtml.Append("var isClient = false;var pptShowPath = \"../../OfficeHtml/PPT/\"; if(isClient)pptShowPath=\"\";");
            sbHtml.Append("var oPPTIMG = document.getElementById(\"" + id + "Img\");");
            sbHtml.Append("oPPTIMG.style.display = \"none\";");
            sbHtml.Append("var oPPTIframe = document.createElement(\"iframe\");");
            sbHtml.Append("oPPTIframe.style.width = oPPTIMG.style.width;");
            sbHtml.Append("oPPTIframe.style.height = oPPTIMG.style.height;");
            sbHtml.Append("oPPTIframe.style.top = oPPTIMG.style.top;");
            sbHtml.Append("oPPTIframe.style.left = oPPTIMG.style.left;");
            sbHtml.Append("oPPTIframe.style.zIndex = oPPTIMG.style.zIndex;");
            sbHtml.Append("oPPTIframe.style.position = \"absolute\";");
            // The exported folder suffix depends on the current thread culture: "_files" for en-US
            // and ".files" for every other culture. So "Report" resolves to
            // Report_files/fullscreen.html or Report.files/fullscreen.html.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "en-US")
            {
                sbHtml.Append("oPPTIframe.src = pptShowPath + \"" + sFileName + "_files/fullscreen.html\";");
            }
            else
                sbHtml.Append("oPPTIframe.src = pptShowPath + \"" + sFileName + ".files/fullscreen.html\";");
            sbHtml.Append("document.getElementById(\"" + id + "Container\").appendChild(oPPTIframe);}");
            sbHtml.Append("})();");
            sbHtml.Append("</script>");

            bool bOK = false;
            try
            {
                // Before inserting, every concourse item matching this controller's IDTag is
                // unregistered and its HTML removed, so a new insert replaces this controller's
                // earlier blocks.
                if (this.ControllerBuilder != null && this.ControllerBuilder.Concourse() != null)
                {
                    IControllerConcourseItem[] items = this.ControllerBuilder.Concourse().GetItems(this.ControllerBuilder.SameControllerPredicate(this.IDTag));
                    if (items != null)
                    {
                        for (int f = 0; f < items.Length; f++)
                        {
                            // A failure on one old item is swallowed so the remaining items and
                            // the insert still proceed.
                            try
                            {
                                IControllerConcourseItem item = items[f];
                                if (item != null)
                                {
                                    this.ControllerBuilder.Concourse().RemoveItem(item);
                                    this.RemoveContent(this.Document, item.ID());
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Only an exception here or in the concourse lookup above can leave bOK false.
                DocUtil.InsertHtmlTxt(this.Document, this.DomDocument, sbHtml.ToString());
                bOK = true;
            }
            catch
            {
                bOK = false;
            }
            // On success the initial item stores the full HTML as its content and a bare image
            // with the plain id as its preview, the same shape GetViewContent builds.
            if (bOK)
            {
                if (initialItem != null)
                {
                    initialItem.SetContent(sbHtml.ToString());
                    string strHtml = "<img src=\"" + Application.StartupPath + "\\images\\ppt.jpg\" id=\"" + id + "\" />";
                    initialItem.SetViewContent(strHtml);
                }
                if (this.ControllerBuilder != null)
                {
                    // The new item joins the concourse only if the builder accepts it; on failure
                    // the builder is told to discard it instead.
                    if (this.ControllerBuilder.EffectiveNewControllerItem(controllerItem))
                    {
                        this.ControllerBuilder.Concourse().AddItem(controllerItem);
                    }
                }
            }
            else
            {
                if (this.ControllerBuilder != null)
                {
                    this.ControllerBuilder.IneffectiveNewControllerItem(controllerItem);
                }
            }
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        protected override void ClickUpdate()
        {
            // Update edits the selected block in place rather than inserting a new one.
            this.ReplacePPTMethod();
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void ReplacePPTMethod()
        {
            mshtml.IHTMLControlRange img = null;
            try
            {
                // createRange yields a control range only when an element such as an image is
                // selected; for a text selection the cast gives null and the method returns. An
                // exception from the selection is swallowed with the same result.
                img = this.DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
            }
            catch
            {
            }
            if (img == null) return;
            // Only the first selected control is used, and only if it is an image.
            mshtml.HTMLImgClass imgClass = img.item(0) as mshtml.HTMLImgClass;
            if (imgClass != null)
            {
                string host_id = imgClass.id;
                // The selected image may be the placeholder ("xImg") or a preview with the plain
                // id; GetID reduces either to the controller id so the placeholder can be looked
                // up.
                string id = this.GetID(host_id);
                HtmlElement element = this.Document.GetElementById(id + "Img");
                if (element != null)
                {
                    string oldStyle = element.Style;
                    string Width, Height;
                    string obj = element.OuterHtml;
                    // Recovers the file name between the markers InsertPPT wrote, e.g.
                    // value="PPTBEGIN-Report-PPTEND" gives "Report". If either marker is missing,
                    // the method returns without opening the dialog.
                    string begin = "value=\"PPTBEGIN-";
                    int start = obj.IndexOf(begin);
                    if (start == -1) return;
                    string newObj = obj.Substring(start + begin.Length);
                    int end = newObj.IndexOf("-PPTEND");
                    if (end == -1) return;
                    newObj = newObj.Substring(0, end);

                    OfficeComponent component = new OfficeComponent();
                    component.DocumentType = Elderel.Controller.OfficeDocumentType.PPT;
                    // The dialog starts with the bare stored name, without folder or extension, as
                    // its file path.
                    component.FilePath = newObj;
                    officeDialog = new OfficeDialog(component);
                    if (officeDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Same sizing rule as InsertOfficePPT: the full editor area in insert
                        // mode, otherwise the zoomed size.
                        if (component.DisplayMode == Elderel.Controller.DisplayMode.InsertMode)//源文件均按大窗口打开
                        {
                            Width = Elderel.Controller.EditorUtil.Instance.EditorWidth.ToString();
                            Height = Elderel.Controller.EditorUtil.Instance.EditorHeight.ToString();
                        }
                        else//按Zoom缩放文档
                        {
                            Size finalySize = Elderel.Controller.EditorUtil.Instance.GetFinalySize(component.DisplayZoom);
                            Width = finalySize.Width.ToString();
                            Height = finalySize.Height.ToString();
                        }
                        // The new size is merged into the placeholder's existing style by
                        // ProcessStyle; the container and any iframe the old script already
                        // created are not touched here.
                        element.Style = Elderel.Controller.DocUtil.ProcessStyle(oldStyle, Width, Height);
                        // element now refers to the script block; its text is replaced below with
                        // a script built like the one in InsertPPT, but for the newly chosen file
                        // name.
                        element = this.Document.GetElementById(id + "Script");
                        string sFileName = System.IO.Path.GetFileNameWithoutExtension(component.FilePath);
                        StringBuilder sbScript = new StringBuilder("");
                        sbScript.Append("(function(){");
                        sbScript.Append("if(document.getElementById(\"" + id + "Img\")){");
                        sbScript.Append("var isClient = false;var pptShowPath = \"../../OfficeHtml/PPT/\"; if(isClient)pptShowPath=\"\";");
                        sbScript.Append("var oPPTIMG = document.getElementById(\"" + id + "Img\");");
                        sbScript.Append("oPPTIMG.style.display = \"none\";");
                        sbScript.Append("var oPPTIframe = document.createElement(\"iframe\");");
                        sbScript.Append("oPPTIframe.style.width = oPPTIMG.style.width;");
                        sbScript.Append("oPPTIframe.style.height = oPPTIMG.style.height;");
                        sbScript.Append("oPPTIframe.style.top = oPPTIMG.style.top;");
                        sbScript.Append("oPPTIframe.style.left = oPPTIMG.style.left;");
                        sbScript.Append("oPPTIframe.style.position = \"absolute\";");
                        if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "en-US")
                        {
                            sbScript.Append("oPPTIframe.src = pptShowPath + \"" + sFileName + "_files/fullscreen.html\";");
                        }
                        else
                            sbScript.Append("oPPTIframe.src = pptShowPath + \"" + sFileName + ".files/fullscreen.html\";");
                        sbScript.Append("document.getElementById(\"" + id + "Container\").appendChild(oPPTIframe);}"); ;
                        sbScript.Append("})();");
                        element.SetAttribute("text", sbScript.ToString());
                    }
                    // Reached only when the placeholder was found, whether or not the dialog was
                    // confirmed.
                    officeDialog = null;
                }
            }
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        protected override void Clear()
        {
            // Drops stale registrations: an item of this controller whose preview image (id plus
            // "Img") is no longer in the document is unregistered, and its leftover container and
            // script are removed.
            if (this.ControllerBuilder != null && this.ControllerBuilder.Concourse() != null)
            {
                IControllerConcourseItem[] items = this.ControllerBuilder.Concourse().GetItems(this.ControllerBuilder.SameControllerPredicate(this.IDTag));
                if (items != null)
                {
                    for (int f = 0; f < items.Length; f++)
                    {
                        // An error on one item is swallowed so the remaining items are still
                        // checked.
                        try
                        {
                            IControllerConcourseItem item = items[f];
                            if (item != null)
                            {
                                string viewID = this.GetViewID(this.Document, item.ID());
                                HtmlElement viewElement = this.Document.GetElementById(viewID);
                                if (viewElement == null)
                                {
                                    this.ControllerBuilder.Concourse().RemoveItem(item);
                                    this.RemoveContent(this.Document, item.ID());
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

        #endregion

        #region 自定义ID与内容操作系统
        /// <summary>
        /// 根据节点ID判断节点是否属于模块的组成部分
        /// </summary>
        /// <param name="host_id">获取的节点ID</param>
        /// <returns>返回值:True 属于 ,False 不属于 </returns>
        public override bool AccordIDRule(string host_id)
        {
            // The base rule is tried first; the three ids below are the ones InsertPPT produces
            // when it falls back to the default id "ppt".
            bool bOK = base.AccordIDRule(host_id);
            if (!bOK)
            {
                if ("pptImg".Equals(host_id) ||
                    "pptContainer".Equals(host_id) ||
                    "pptScript".Equals(host_id))
                {
                    return true;
                }
            }
            return bOK;
        }

        /// <summary>
        /// 根据链接获取控制器协议ID
        /// </summary>
        /// <param name="host_id">链接</param>
        /// <returns>控制器协议ID</returns>
        public override string GetID(string host_id)
        {
            // Suffixes are stripped only from ids that AccordIDRule accepts, e.g. "pptContainer"
            // gives "ppt" and "pptScript" gives "ppt". Null, empty and unaccepted ids are returned
            // unchanged.
            if (!string.IsNullOrEmpty(host_id))
            {
                if (AccordIDRule(host_id))
                {
                    if (host_id.EndsWith("Img"))
                    {

                        // "Img" is checked first; the counts 3, 9 and 6 are the lengths of "Img",
                        // "Container" and "Script".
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
            // Also reached for an accepted id that has none of the three suffixes, such as a
            // preview image's plain id.
            return host_id;
        }

        /// <summary>
        /// 从HTML文档中获取嵌入控件的预览对象ID
        /// </summary>
        /// <param name="host">嵌入控件的HTML文档</param>
        /// <param name="controller_id">控制器协议ID</param>
        /// <returns>预览对象ID</returns>
        public override string GetViewID(object host, string controller_id)
        {
            // The preview object is the placeholder image itself, which is why Clear treats a
            // missing image as a deleted block.
            return controller_id + "Img";
        }

        /// <summary>
        /// 从HTML文档中获取嵌入控件的内容
        /// </summary>
        /// <param name="host">嵌入控件的HTML文档</param>
        /// <param name="host_id">嵌入控件节点ID</param>
        /// <returns>嵌入控件的内容</returns>
        public override string GetContent(object host, string host_id)
        {
            // A host that is not an HtmlDocument, or any exception while reading, yields null.
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // Rebuilds the block as the image, container and script outer HTML in that
                        // order, skipping parts not found; a document holding none of them gives
                        // an empty string, not null.
                        string id = this.GetID(host_id);
                        string idImg = id + "Img";
                        string idContainer = id + "Container";
                        string idScript = id + "Script";
                        //获取内容
                        string content = string.Empty;
                        HtmlElement eleImg = doc.GetElementById(idImg);
                        HtmlElement eleContainer = doc.GetElementById(idContainer);
                        HtmlElement eleScript = doc.GetElementById(idScript);
                        if (eleImg != null)
                        {
                            content = content + eleImg.OuterHtml;
                        }
                        if (eleContainer != null)
                        {
                            content = content + eleContainer.OuterHtml;
                        }
                        if (eleScript != null)
                        {
                            content = content + eleScript.OuterHtml;
                        }
                        return content;
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// 从HTML文档中删除嵌入控件的内容
        /// </summary>
        /// <param name="host">嵌入控件的HTML文档</param>
        /// <param name="host_id">嵌入控件节点ID</param>
        /// <returns>返回值:True 删除成功, False 删除失败</returns>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // Each of the three parts is removed through the base class; true is
                        // returned whenever no exception occurs, even if none of the parts
                        // existed.
                        string id = this.GetID(host_id);
                        string idImg = id + "Img";
                        string idContainer = id + "Container";
                        string idScript = id + "Script";
                        base.RemoveContent(host, idImg);
                        base.RemoveContent(host, idContainer);
                        base.RemoveContent(host, idScript);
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
        /// 从HTML文档中获取预览内容
        /// </summary>
        /// <param name="host">嵌入控件的HTML文档</param>
        /// <param name="host_id">预览控件节点ID</param>
        /// <returns>预览控件的内容</returns>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // Builds the preview as an image with the plain controller id and the
                        // placeholder's src; returns null when the placeholder is missing.
                        string id = this.GetID(host_id);
                        string idImg = id + "Img";
                        HtmlElement eleImg = doc.GetElementById(idImg);

                        if (eleImg != null)
                        {
                            return "<img id=\"" + id + "\" src=\"" + eleImg.GetAttribute("src") + "\" alt=\"\" />";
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
