/*
 * Lets a user insert and edit an embedded online TV player in an HTML editor document. ClickInsert
 * takes a media URL and display settings from OnlineTVDialog and builds three sibling elements,
 * all sharing one controller ID: a placeholder image "<id>Img", an ActiveX object "<id>Container"
 * and an inline script "<id>Script". The script hides the image, configures the object and copies
 * the image's geometry onto it. The same ID is registered with the ControllerBuilder concourse,
 * which stores the markup and a view snippet. The override methods recover that ID from any of the
 * three element IDs, so update, removal, content export and Clear all work on the three elements
 * together.
 */
using System;
using System.Text;
using System.Windows.Forms;

using mshtml;

using Elderel.Controller;
using Elderel.ResourceLib;
using System.Drawing;
using Elderel.OnlineTV.Dialog;

namespace Elderel.OnlineTV
{
    /// <summary>
    /// Controller registered under the key "f04onlinetv". Each instance is tracked in the concourse
    /// through IDTag, which is also the fallback element ID prefix when no ControllerBuilder item
    /// can be created.
    /// </summary>
    [Controller("f04onlinetv", Description = "", Author = "", CreateDate = "")]
    public class OnlineTv : BaseController
    {
        public OnlineTv()
        {
            // IDTag serves two purposes: it is the SameControllerPredicate key used to find this
            // controller's concourse items, and it is the default ID prefix for the generated
            // elements.
            IDTag = "OnlineTv";
            IsModify = true;
            Description =  "网络电视  "+ Resource.wdForWindows;
            BgImg = Resource.onlineTV;

        }

        /// <summary>
        /// Inserts a new player after the dialog returns OK with a non-empty URL. The markup is
        /// built first. Existing concourse items for this controller and their markup are removed,
        /// then the new HTML is inserted. The concourse item is committed only if the insert did
        /// not throw; otherwise it is handed back through IneffectiveNewControllerItem.
        /// </summary>
        protected override void ClickInsert()
        {
            OnlineTVDialog dig = new OnlineTVDialog();
            // The component is taken before ShowDialog, so DisplayMode and DisplayZoom read after
            // the dialog closes reflect whatever the user chose in it.
            OnlineTVComponent component = dig.Component;
            if (dig.ShowDialog() == DialogResult.OK)
            {
                string mediaFile = dig.Url;
                if (!string.IsNullOrEmpty(mediaFile))
                {
                    StringBuilder buf = new StringBuilder();
                    Random rd = new Random();
                    int i = rd.Next(100 * 1000);
                    string width;
                    string heigth;
                    string fullscreen;
                    // For NomalDisplay the player is sized to the whole editor area (EditorUtil
                    // width and height) and tagged fullscreen="yes". Any other mode uses the
                    // DisplayZoom size the user picked and is tagged "no". OnlinetvUpdateMethod
                    // reads this tag back to restore the dialog state.
                    if (component.DisplayMode == DisplayMode.NomalDisplay)
                    {
                        fullscreen = "yes";
                        width = EditorUtil.Instance.EditorWidth.ToString();
                        heigth = EditorUtil.Instance.EditorHeight.ToString();
                    }
                    else
                    {
                        fullscreen = "no";
                        width = component.DisplayZoom.Width.ToString();
                        heigth = component.DisplayZoom.Height.ToString();
                    }
                    // These defaults apply when there is no ControllerBuilder or it returns no
                    // item. In that case the elements are named "OnlineTvImg", "OnlineTvContainer"
                    // and "OnlineTvScript", z-index stays 0, and no concourse registration happens
                    // later.
                    string cID = IDTag;
                    int cZIndex = 0;
                    IInitialControllerConcourseItem initConItem = null;
                    IControllerConcourseItem conItem = null;

                    if (ControllerBuilder != null)
                    {
                        conItem = ControllerBuilder.NewControllerItem(this);
                        if (conItem != null)
                        {
                            cID = conItem.ID();
                            cZIndex = conItem.ZIndex();
                            // The initial item receives the stored content and view content, but
                            // only after the HTML insert succeeds.
                            initConItem = ControllerBuilder.GetInitialItem(conItem);
                        }
                    }



                    // The placeholder image holds the position, size and z-index at left 0, top 0.
                    // Its fullscreen attribute and inline width/height are what the update path
                    // parses. For example, with a 640x480 zoom the style reads
                    // "width:640px;height:480px".
                    buf.Append("<img src=\"" + Application.StartupPath + "\\images\\video.jpg\" fullscreen=\"" + fullscreen + "\" id=\"" + cID + "Img\" style=\"z-index: " + cZIndex + ";width:" + width + "px;height:" + heigth + "px;position:absolute; left:0px; top:0px;\">");
                    // The object is created with zero width and height. It only gets a visible
                    // size when the script copies the image's style values onto it.
                    buf.Append("<object  id=\"" + cID + "Container\" type=\"application/x-oleobject\" ");
                    buf.Append("name='Player' classid='CLSID:22d6f312-b0f6-11d0-94ab-0080c74c7e95'");
                    buf.Append("border='0' width='0' height='0' ");
                    buf.Append("fullscreen=" + fullscreen + " style='POSITION: absolute;'");
                    buf.Append(" type='application/x-oleobject' standby='Loading Windows Media Player components...'>");
                    buf.Append("</object>");
                    // The script's id is "<id>Script". OnlinetvUpdateMethod finds it by that id
                    // and replaces its text, so the id format must stay in step with GetID,
                    // GetContent and RemoveContent.
                    buf.Append("<script type=\"text/javascript\" id=\"" + cID + "Script" + "\">");
                    buf.Append("(function(){");
                    // The body runs only if the placeholder image exists. Every statement is
                    // wrapped in its own try/catch, so one property the object rejects does not
                    // stop the remaining settings.
                    buf.Append("if (document.getElementById(\"" + cID + "Img" + "\") != null) {");
                    buf.Append("var oIMGONLINETV = document.getElementById(\"" + cID + "Img" + "\");");
                    buf.Append("try{oIMGONLINETV.style.display = \"none\";}catch(e){}");
                    buf.Append("var oONLINETV = document.getElementById(\"" + cID + "Container" + "\");");
                    // The media URL is written into the script as a single-quoted literal. This is
                    // the only per-insert value besides the element IDs.
                    buf.Append("try{oONLINETV.FileName ='" + mediaFile + "';}catch(e){}");
                    buf.Append("try{oONLINETV.AudioStream = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.AutoSize = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.AutoStart = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.AnimationAtStart = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.AllowScan = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.AllowChangeDisplaySize = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.AutoRewind = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.Balance = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.BufferingTime = 1;}catch(e){}");
                    buf.Append("try{oONLINETV.ClickToPlay = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.CursorType = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.CurrentPosition = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.CurrentMarker = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.DisplayBackColor = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.DisplayForeColor = 16777215;}catch(e){}");
                    buf.Append("try{oONLINETV.DisplayMode = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.DisplaySize = 4;}catch(e){}");
                    buf.Append("try{oONLINETV.Enabled = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.EnablePositionControls= 0;}catch(e){}");
                    buf.Append("try{oONLINETV.EnableFullScreenControls = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.EnableTracker = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.InvokeURLs = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.Language = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.Mute = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.PlayCount = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.PreviewMode= 0;}catch(e){}");
                    buf.Append("try{oONLINETV.Rate = 1;}catch(e){}");
                    buf.Append("try{oONLINETV.SAMIStyle ;}catch(e){}");
                    buf.Append("try{oONLINETV.SAMIFileName;}catch(e){}");
                    buf.Append("try{oONLINETV.SelectionStart = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.SelectionEnd = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.SendOpenStateChangeEvents = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.SendWarningEvents = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.SendErrorEvents = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.SendKeyboardEvents = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.SendMouseClickEvents = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.SendMouseMoveEvents = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.SendPlayStateChangeEvents = -1;}catch(e){}");
                    buf.Append("try{oONLINETV.ShowCaptioning = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.ShowControls = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.ShowAudioControls = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.ShowDisplay = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.ShowGotoBar = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.TransparentAtStart = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.VideoBorderWidth = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.VideoBorderColor = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.VideoBorder3D = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.Volume = 0;}catch(e){}");
                    buf.Append("try{oONLINETV.WindowlessVideo= 0;}catch(e){}");
                    // These lines move the object into the image's place: top, left, width, height
                    // and z-index. The image has already been hidden, so the object takes over
                    // exactly where the image was.
                    buf.Append("try{oONLINETV.style.top = oIMGONLINETV.style.top;}catch(e){}");
                    buf.Append("try{oONLINETV.style.left = oIMGONLINETV.style.left;}catch(e){}");
                    buf.Append("try{oONLINETV.style.width = oIMGONLINETV.style.width;}catch(e){}");
                    buf.Append("try{oONLINETV.style.height = oIMGONLINETV.style.height;}catch(e){}");
                    buf.Append("try{oONLINETV.style.zIndex = oIMGONLINETV.style.zIndex;}catch(e){}");
                    buf.Append("try{oONLINETV.style.position = 'absolute';}catch(e){}");
                    buf.Append("}");
                    buf.Append("})();");
                    buf.Append("</script>");

                    // Stays false unless both the removal of old items and the HTML insert
                    // complete without an exception. It decides below whether the new concourse
                    // item is committed or discarded.
                    bool isconplete = false;
                    try
                    {
                        if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
                        {
                            // Every concourse item matching this controller's IDTag is removed
                            // from the concourse, and its Img/Container/Script markup is removed
                            // from the document, before the new markup goes in.
                            IControllerConcourseItem[] concourse_items = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                            if (concourse_items != null)
                            {
                                for (int ind = 0; ind < concourse_items.Length; ind++)
                                {
                                    // Each item is removed in its own try/catch, so one failure
                                    // does not stop the other items from being cleared.
                                    try
                                    {
                                        IControllerConcourseItem temp_con_item = concourse_items[ind];
                                        if (temp_con_item != null)
                                        {
                                            ControllerBuilder.Concourse().RemoveItem(temp_con_item);
                                            RemoveContent(this.Document, temp_con_item.ID());
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }

                        //写网页的html
                        DocUtil.InsertHtmlTxt(this.Document, this.DomDocument, buf.ToString());
                        isconplete = true;
                    }
                    catch { isconplete = false; }

                    // Registration happens only after a successful insert, so the concourse never
                    // holds an item whose markup was not written to the document.
                    if (isconplete)
                    {
                        //写视图的html     
                        if (initConItem != null)
                        {
                            // The stored content is the same string that was inserted into the
                            // document. The view content is a bare image whose id is the
                            // controller ID itself, without the "Img" suffix.
                            initConItem.SetContent(buf.ToString());
                            string viewcontent = "<img src=\"" + Application.StartupPath + "\\images\\video.jpg\" id=\"" + cID + "\" />";
                            initConItem.SetViewContent(viewcontent);
                        }
                        //向构件中注册当前控制器对象
                        if (ControllerBuilder != null)
                        {
                            // AddItem is called only when EffectiveNewControllerItem accepts the
                            // item built by NewControllerItem.
                            if (ControllerBuilder.EffectiveNewControllerItem(conItem))
                            {
                                //更新构件项
                                ControllerBuilder.Concourse().AddItem(conItem);
                            }
                        }
                    }
                    else
                    {
                        if (ControllerBuilder != null)
                        {
                            // On failure the pending item from NewControllerItem is passed back.
                            // conItem may be null here if NewControllerItem returned null.
                            ControllerBuilder.IneffectiveNewControllerItem(conItem);
                        }
                    }

                }
            }
            dig = null;
        }

        /// <summary>
        /// Update is driven by the current editor selection; see OnlinetvUpdateMethod.
        /// </summary>
        protected override void ClickUpdate()
        {
            OnlinetvUpdateMethod();
        }
        /// <summary>
        /// Edits an existing player. The selected element must be a control selection whose first
        /// item maps, via GetID, to an ID with an existing "&lt;id&gt;Container" element. The
        /// dialog is pre-filled from the selected element's fullscreen attribute and size. On OK
        /// the element's size, position and attribute are updated, and the text of
        /// "&lt;id&gt;Script" is rebuilt with the new URL. The object element itself is not
        /// recreated.
        /// </summary>
        public void OnlinetvUpdateMethod()
        {
            IHTMLControlRange range = null;
            try
            {
                // createRange yields an IHTMLControlRange only for a control (element) selection.
                // For a text selection the "as" cast gives null and nothing happens. Exceptions
                // are swallowed, with the same result.
                range = this.DomDocument.selection.createRange() as IHTMLControlRange;
            }
            catch { }

            if (range != null)
            {
                IHTMLElement ele = range.item(0) as IHTMLElement;
                if (ele != null)
                {
                    string pID = ele.id;
                    // The selected element is normally the "<id>Img" placeholder. GetID strips the
                    // suffix, so for example "OnlineTvImg" becomes "OnlineTv", and the container
                    // is then looked up as "OnlineTvContainer".
                    string comID = GetID(pID);
                    HtmlElement toElement = this.Document.GetElementById(comID + "Container");
                    if (toElement != null)
                    {
                        OnlineTVDialog upDig = new OnlineTVDialog();
                        OnlineTVComponent component = upDig.Component;
                        string fullscreen = (ele.getAttribute("fullscreen", 0)).ToString();//yes no
                        // Only "yes" switches the dialog to NomalDisplay. Any other value leaves
                        // the component's own default mode untouched.
                        if (fullscreen == "yes")
                        {
                            component.DisplayMode = DisplayMode.NomalDisplay;
                        }
                        object obj_width = ele.style.width;
                        object obj_heigth = ele.style.height;
                        // The 200x200 defaults are used when a style value is null or does not
                        // parse as an integer.
                        string str_width = "200";
                        string str_heigth = "200";
                        int width = 200;
                        int heigth = 200;
                        if (obj_width != null)
                        {
                            str_width = obj_width.ToString();
                            try
                            {
                                // Strips the unit so the value can be parsed. For example, " 640PX
                                // " becomes "640px", then "640", which parses to 640. A value such
                                // as "50%" still fails TryParse and falls back to 200.
                                str_width = ((string)str_width).ToLower().Trim().Replace("px", "").Trim();
                            }
                            catch { }
                        }
                        if (obj_heigth != null)
                        {
                            str_heigth = obj_heigth.ToString();
                            try
                            {
                                str_heigth = ((string)str_heigth).ToLower().Trim().Replace("px", "").Trim();
                            }
                            catch { }
                        }
                        if (!int.TryParse(str_width, out width))
                        {
                            width = 200;
                        }
                        if (!int.TryParse(str_heigth, out heigth))
                        {
                            heigth = 200;
                        }
                        component.DisplayZoom = new Size(width, heigth);
                        if (upDig.ShowDialog() == DialogResult.OK)
                        {
                            string mediaFile = upDig.Url;
                            if (!string.IsNullOrEmpty(mediaFile))
                            {
                                // The element's current left and top offsets are captured so
                                // non-fullscreen updates keep the player where it is.
                                string top = ele.style.left.ToString();
                                string left = ele.style.top.ToString();
                                Random rd = new Random();
                                int i = rd.Next(100 * 1000);

                                string width_new;
                                string heigth_new;
                                // Fullscreen mode re-sizes the player to the editor and pins it to
                                // 0px,0px. Otherwise the new DisplayZoom size is applied and the
                                // captured position is written back unchanged.
                                if (component.DisplayMode == DisplayMode.NomalDisplay)
                                {
                                    fullscreen = "yes";
                                    width_new = EditorUtil.Instance.EditorWidth.ToString();
                                    heigth_new = EditorUtil.Instance.EditorHeight.ToString();
                                    left = "0px";
                                    top = "0px";
                                }
                                else
                                {
                                    fullscreen = "no";
                                    width_new = component.DisplayZoom.Width.ToString();
                                    heigth_new = component.DisplayZoom.Height.ToString();
                                }
                                // Only the placeholder image is resized here. The object picks up
                                // the new size and position when the rebuilt script copies the
                                // image's style onto it.
                                ele.style.width = width_new + "px";
                                ele.style.height = heigth_new + "px";
                                ele.style.top = left;
                                ele.style.left = top;
                                // The fullscreen flag is rewritten so a later update reads the new
                                // mode back correctly.
                                ele.setAttribute("fullscreen", fullscreen, 1);

                                //更改播放器
                                HtmlElement toScript = this.Document.GetElementById(comID + "Script");
                                if (toScript != null)
                                {
                                    StringBuilder buf = new StringBuilder();
                                    // This is the same configuration body as the insert script,
                                    // with the new URL. It does not copy zIndex, so the object
                                    // keeps the z-index it already has.
                                    buf.Append("(function(){");
                                    buf.Append("if (document.getElementById(\"" + comID + "Img" + "\") != null) {");
                                    buf.Append("var oIMGONLINETV = document.getElementById(\"" + comID + "Img" + "\");");
                                    buf.Append("try{oIMGONLINETV.style.display = \"none\";}catch(e){}");
                                    buf.Append("var oONLINETV = document.getElementById(\"" + comID + "Container" + "\");");
                                    buf.Append("try{oONLINETV.FileName ='" + mediaFile + "';}catch(e){}");
                                    buf.Append("try{oONLINETV.AudioStream = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.AutoSize = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.AutoStart = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.AnimationAtStart = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.AllowScan = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.AllowChangeDisplaySize = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.AutoRewind = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.Balance = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.BufferingTime = 1;}catch(e){}");
                                    buf.Append("try{oONLINETV.ClickToPlay = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.CursorType = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.CurrentPosition = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.CurrentMarker = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.DisplayBackColor = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.DisplayForeColor = 16777215;}catch(e){}");
                                    buf.Append("try{oONLINETV.DisplayMode = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.DisplaySize = 4;}catch(e){}");
                                    buf.Append("try{oONLINETV.Enabled = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.EnablePositionControls= 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.EnableFullScreenControls = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.EnableTracker = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.InvokeURLs = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.Language = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.Mute = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.PlayCount = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.PreviewMode= 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.Rate = 1;}catch(e){}");
                                    buf.Append("try{oONLINETV.SAMIStyle ;}catch(e){}");
                                    buf.Append("try{oONLINETV.SAMIFileName;}catch(e){}");
                                    buf.Append("try{oONLINETV.SelectionStart = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.SelectionEnd = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendOpenStateChangeEvents = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendWarningEvents = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendErrorEvents = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendKeyboardEvents = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendMouseClickEvents = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendMouseMoveEvents = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.SendPlayStateChangeEvents = -1;}catch(e){}");
                                    buf.Append("try{oONLINETV.ShowCaptioning = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.ShowControls = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.ShowAudioControls = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.ShowDisplay = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.ShowGotoBar = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.TransparentAtStart = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.VideoBorderWidth = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.VideoBorderColor = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.VideoBorder3D = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.Volume = 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.WindowlessVideo= 0;}catch(e){}");
                                    buf.Append("try{oONLINETV.style.top = oIMGONLINETV.style.top;}catch(e){}");
                                    buf.Append("try{oONLINETV.style.left = oIMGONLINETV.style.left;}catch(e){}");
                                    buf.Append("try{oONLINETV.style.width = oIMGONLINETV.style.width;}catch(e){}");
                                    buf.Append("try{oONLINETV.style.height = oIMGONLINETV.style.height;}catch(e){}");
                                    buf.Append("try{oONLINETV.style.position = 'absolute';}catch(e){}");
                                    buf.Append("}");
                                    buf.Append("})();");
                                    // Replacing the script element's text keeps its id, so later
                                    // lookups by "<id>Script" still find it.
                                    toScript.SetAttribute("text", buf.ToString());
                                }
                            }
                        }
                        upDig = null;
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up concourse items whose placeholder image is no longer in the document, for
        /// example after the user deletes it in the editor. Items whose "&lt;id&gt;Img" element
        /// still exists are left alone.
        /// </summary>
        protected override void Clear()
        {
            IControllerConcourseItem[] controllerBuilder = null;

            if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
            {
                controllerBuilder = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                if (controllerBuilder != null)
                {
                    for (int ind = 0; ind < controllerBuilder.Length; ind++)
                    {
                        try
                        {
                            IControllerConcourseItem temp_con_item = controllerBuilder[ind];
                            if (temp_con_item != null)
                            {
                                // GetViewID always appends "Img". For an item with ID "OnlineTv7"
                                // the check is for an element with id "OnlineTv7Img".
                                string view_id = GetViewID(this.Document, temp_con_item.ID());
                                HtmlElement viewEle = this.Document.GetElementById(view_id);
                                if (viewEle == null)
                                {
                                    // Both the concourse entry and any leftover Container/Script
                                    // markup for that ID are removed. A failure on one item is
                                    // swallowed and the loop continues.
                                    ControllerBuilder.Concourse().RemoveItem(temp_con_item);
                                    RemoveContent(this.Document, temp_con_item.ID());
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Accepts whatever the base rule accepts. It also accepts three fixed IDs exactly as
        /// written, which are compared case-sensitively.
        /// </summary>
        public override bool AccordIDRule(string host_id)
        {
            bool isAccord = base.AccordIDRule(host_id);
            if (!isAccord)
            {
                if ("OnlineTvImg".Equals(host_id) || "onlinetvContainer".Equals(host_id) || "onlineTVScript".Equals(host_id))
                {
                    return true;
                }
            }
            return isAccord;
        }

        /// <summary>
        /// Maps an element ID back to its controller ID by removing the first matching suffix,
        /// checked in the order Img, Container, Script. Examples: "onlinetvContainer" (17 chars)
        /// becomes "onlinetv", and "onlineTVScript" (14 chars) becomes "onlineTV". IDs that are
        /// null, empty, rejected by AccordIDRule, or without one of these exact-case suffixes are
        /// returned unchanged.
        /// </summary>
        public override string GetID(string host_id)
        {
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

        /// <summary>
        /// The view element is the placeholder image. host is not used.
        /// </summary>
        public override string GetViewID(object host, string controller_id)
        {
            return controller_id + "Img";
        }


        /// <summary>
        /// Rebuilds a player's markup from the live document as the concatenated outer HTML of Img,
        /// Container and Script, in that order. Missing elements are skipped, so the result is an
        /// empty string if none exist. The result is null when host is not an HtmlDocument or a
        /// lookup throws.
        /// </summary>
        public override string GetContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // host_id may be any of the three element IDs or the bare controller ID;
                        // GetID normalises it to the bare ID first.
                        string proId = GetID(host_id);
                        string imgID = proId + "Img";
                        string comID = proId + "Container";
                        string scrID = proId + "Script";
                        string content = string.Empty;
                        HtmlElement proEle = doc.GetElementById(imgID);
                        HtmlElement comEle = doc.GetElementById(comID);
                        HtmlElement scrEle = doc.GetElementById(scrID);
                        if (proEle != null)
                        {
                            content += proEle.OuterHtml;
                        }
                        if (comEle != null)
                        {
                            content += comEle.OuterHtml;
                        }
                        if (scrEle != null)
                        {
                            content += scrEle.OuterHtml;
                        }
                        return content;
                    }
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Removes all three elements of a player through the base implementation. It returns true
        /// whenever host is an HtmlDocument and no exception occurs, whether or not the elements
        /// were present. It returns false otherwise.
        /// </summary>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        string proID = GetID(host_id);
                        string imgID = proID + "Img";
                        string comID = proID + "Container";
                        string scrID = proID + "Script";

                        base.RemoveContent(host, imgID);
                        base.RemoveContent(host, comID);
                        base.RemoveContent(host, scrID);

                        return true;
                    }
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Builds the view snippet: an image whose id is the bare controller ID and whose src is
        /// copied from the live placeholder. It returns null if the placeholder is absent, host is
        /// not an HtmlDocument, or an exception occurs.
        /// </summary>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        string proID = GetID(host_id);
                        string imgID = proID + "Img";
                        HtmlElement imgEle = doc.GetElementById(imgID);
                        if (imgEle != null)
                        {
                            // The id has no "Img" suffix, matching the view content that
                            // ClickInsert stores through SetViewContent.
                            return "<img id=\"" + proID + "\" src=\"" + imgEle.GetAttribute("src") + "\" alt=\"\" />";
                        }
                    }
                }
                catch { }
            }
            return null;
        }
    }
}
