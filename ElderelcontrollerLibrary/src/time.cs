/*
 * Inserts a live date/time widget into an HTML document that is edited in a hosted browser, and
 * later finds, previews and removes that widget again. A click opens a cached TimeDialog and reads
 * its font, colour, size and style choices. InsertTime then builds two HTML strings. The first is
 * the live markup, with an inline script that keeps redrawing the date, and DocUtil.InsertHtmlTxt
 * puts it into the document. The second is a static preview, which is stored on the
 * ControllerBuilder's item only if the insert succeeds. Image styles 3–5 get their CSS from
 * reStyle as three '$'-separated segments. The remaining overrides turn any element ID back into
 * the widget's base ID through GetID, then use that ID to collect, preview or delete the base
 * element and its companion elements.
 */
using System;
using System.Text;
using Elderel.Controller;
using Elderel.ResourceLib;
using System.Windows.Forms;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// Registers this controller under the key "e13time"; the description, author and date metadata
    /// are left empty.
    /// </summary>
    [ControllerAttribute("e13time", Description = "", Author = "", CreateDate = "")]
    public class time : BaseController
    {
        /// <summary>
        /// Kept between clicks so the dialog's last settings are reused, and rebuilt only when it
        /// is null or has been disposed; reStyle reads it too, so reStyle may run only after
        /// InsertTime has assigned it.
        /// </summary>
        TimeDialog timeDialog = null;

        public time()
        {
            Description = Resource.wdInsertTime;
            BgImg = Resource.tb_time;
            // IDTag is the prefix for generated widget IDs such as "T4821", and AccordIDRule and
            // GetID use it to recognise those IDs.
            IDTag = "T";
        }

        /// <summary>
        /// 鼠标单击时调用
        /// </summary>
        protected override void ClickInsert()
        {
            // All the work happens in InsertTime; the click handler only forwards to it.
            InsertTime();
        }

        /// <summary>
        /// 在页面插入日期时间控件
        /// </summary>
        private void InsertTime()
        {
            // Turns a System.Drawing.Color into the colour string written into the CSS below; the
            // same converter type is created again in reStyle.
            System.Drawing.ColorConverter converter = new System.Web.UI.WebControls.WebColorConverter();

            if (timeDialog == null || timeDialog.IsDisposed)
            {
                timeDialog = new TimeDialog();
            } 

            // Nothing is built or inserted unless the user confirms, so cancelling leaves the
            // document and the ControllerBuilder untouched.
            if (timeDialog.ShowDialog() == DialogResult.OK)
            {
                StringBuilder viewContent = new StringBuilder();
                string s = timeDialog.styleLabel1.Font.Size.ToString();
                s = String.Format("{0}", timeDialog.styleLabel1.Font.Size * 1.5 + 30);
                // Inline CSS for the text of styles 1 and 2. For example, Arial at 12pt, red and
                // bold gives "font-family:Arial;font-size:12pt;color:Red;font-weight:bold;" (the
                // colour text is whatever the converter returns). Styles 3–5 overwrite this with
                // reStyle output.
                string content = "font-family:" + timeDialog.styleLabel1.Font.FontFamily.Name + ";";
                content += "font-size:" + timeDialog.styleLabel1.Font.Size.ToString() + "pt;";
                content += "color:" + converter.ConvertToString(timeDialog.styleLabel1.ForeColor) + ";";

                if (timeDialog.styleLabel1.Font.Bold)
                {
                    content += "font-weight:bold;";
                }

                // Maps the radio buttons to the size key reStyle expects: Small, Medium, or Large
                // when neither of the first two is checked. Any exception falls back to Small.
                string sz = "Small";
                try
                {
                    if (timeDialog.rbSmall.Checked)
                    {
                        sz = "Small";
                    }
                    else if (timeDialog.rbMedium.Checked)
                    {
                        sz = "Medium";
                    }
                    else
                    {
                        sz = "Large";
                    }
                }
                catch
                {
                    sz = "Small";
                }

                // num lies in 0–99999. It suffixes the element IDs "T"+num and "D"+num and the
                // script function names, and it forms the default uid, for example "T" + 4821 =
                // "T4821".
                Random rd = new Random();
                int num = rd.Next(100000);
                //图片路径
                string path = Application.StartupPath.Replace(" ", "%20") + "\\images\\";
                //div id
                string uid = IDTag + num;
                // The default z-index is 0 when no builder item supplies one.
                int index = 0;

                IInitialControllerConcourseItem iinit = null;
                IControllerConcourseItem item = null;
                // When a builder exists, its new item replaces the random uid and the z-index. The
                // label and span IDs still use num, so in that case the outer div ID and the inner
                // element IDs differ.
                if (ControllerBuilder != null)
                {
                    item = ControllerBuilder.NewControllerItem(this);
                    if (item != null)
                    {
                        uid = item.ID();
                        index = item.ZIndex();
                        // iinit receives the live and preview HTML, but only after the insert
                        // succeeds.
                        iinit = ControllerBuilder.GetInitialItem(item);
                    }
                }

                // content_viewcontent collects the static preview snapshot; viewContent collects
                // the live markup that is inserted into the document.
                StringBuilder content_viewcontent = new StringBuilder();
                // The flag starts false, and only a DocUtil.InsertHtmlTxt call that returns
                // without an exception sets it to true.
                bool insert_result = false;

                #region 拼接HTML代码,插入文档
                // The trimmed combo box text selects one of five layouts. Any other text leaves
                // both builders empty, and the empty live string is still passed to the insert.
                switch (timeDialog.styleComboBox.Text.Trim())
                {
                    case "1":

                        // The preview shows the current date as yyyy.MM.dd and the time as HH:mm,
                        // with the Sunday resource string as the weekday text.
                        content_viewcontent.Append("<div component='time' id=\"" + uid + "\" style=\"text-align:center;\"><label >" + System.DateTime.Now.ToString("yyyy.MM.dd") + "<br/>" + Resource.wdSunday + " " + System.DateTime.Now.ToString("HH:mm") + "</label>");
                        // The live block is an absolutely positioned div, 100px wide, with the
                        // chosen z-index. Its label "T"+num carries the user CSS, and its
                        // placeholder text is replaced as soon as the script first runs.
                        viewContent.Append("<div id=\"" + uid + "\" style=\"POSITION: absolute;text-align:center; width:100px;z-index:" + index + "; \"><label id=\"T" + num + "\"  style=\"" + content + "\">2008.06.01<br/>" + Resource.wdSunday + " 12:00</label>");
                        // The script's ID is uid+"Script", so GetID can strip "Script" and get
                        // back to the widget's base ID.
                        viewContent.Append("<script type=\"text/javascript\"  id=\"" + uid + "Script\">");
                        // The immediately invoked function keeps d, day and x scoped to this
                        // script block.
                        viewContent.Append("(function(){");
                        // x is indexed by Date.getDay(), which returns 0 for Sunday through 6 for
                        // Saturday, so the array must stay in Sunday-first order.
                        viewContent.Append("var d, day, x;" +
                                            "var x = new Array(\"" + Resource.wdSunday + "\", \"" + Resource.wdMonday + "\", \"" + Resource.wdTuesday + "\"," +
                                            "\"" + Resource.wdWednesday + "\",\"" + Resource.wdThursday + "\", \"" + Resource.wdFriDay + "\",\"" + Resource.wdSaturday + "\");");
                        viewContent.Append("function changTime(){obj=document.getElementById(\"T" + num + "\");d=new Date();day=d.getDay();");
                        // Zero-padding trick: "0"+value, then keep the last two characters. Month
                        // index 2 gives "03" and keeps "03"; month index 10 gives "011" and keeps
                        // "11". The separator here is ". " with a space.
                        viewContent.Append("obj.innerHTML=d.getFullYear()+\". \"+(\"0\" + (d.getMonth() + 1)).substring((\"0\" + (d.getMonth() + 1)).length - 2)+\". \"+");
                        viewContent.Append("(\"0\" + d.getDate()).substring((\"0\" + d.getDate()).length - 2)+\"<br/>\"+x[day]+\" \"+");
                        // The function reschedules itself every 1000 ms after its first, immediate
                        // call, so the minutes stay current.
                        viewContent.Append("(\"0\" + d.getHours()).substring((\"0\" + d.getHours()).length  - 2)+\":\"+(\"0\" + d.getMinutes()).substring((\"0\" + d.getMinutes()).length - 2);"+
                                        "setTimeout(changTime,1000);}changTime();");
                        viewContent.Append("})();");
                        viewContent.Append("</script></div>");
                        
                        break;

                    case "2":

                        // Style 2 preview: the time sits on top, and the weekday text (the Sunday
                        // resource) plus the yyyy.MM.dd date sit below it.
                        content_viewcontent.Append("<div component='time' id=\"" + uid + "\" style=\"text-align:center;\"><span>" + System.DateTime.Now.ToString("HH:mm") + "</span><br/><span>" + Resource.wdSunday + " " + System.DateTime.Now.ToString("yyyy.MM.dd") + "</span>");
                        // Two spans are used. "T"+num shows the time with the user CSS; "D"+num
                        // shows the date in the same colour at a fixed 11px.
                        viewContent.Append("<div id=\"" + uid + "\" style=\"position:absolute;text-align:center; width:100px;z-index:" + index + "; \"><span id=\"T" + num + "\" style=\"" + content + " \">12:00</span><br/><span id=\"D" + num + "\" style=\"color:" + converter.ConvertToString(timeDialog.styleLabel1.ForeColor) + ";font-size:11px;\">2008.06.01 " + Resource.wdSunday + "</span>");
                        viewContent.Append("<script type=\"text/javascript\"  id=\"" + uid + "Script\">");
                        viewContent.Append("(function(){");
                        viewContent.Append("var d, day, x;" +
                                            "var x = new Array(\"" + Resource.wdSunday + "\", \"" + Resource.wdMonday + "\", \"" + Resource.wdTuesday + "\"," +
                                            "\"" + Resource.wdWednesday + "\",\"" + Resource.wdThursday + "\", \"" + Resource.wdFriDay + "\",\"" + Resource.wdSaturday + "\");");
                        // Both spans are looked up again on every tick, then filled with padded
                        // HH:mm and yyyy.MM.dd plus the weekday.
                        viewContent.Append("function changTime(){objT=document.getElementById(\"T" + num + "\");objD=document.getElementById(\"D" + num + "\");d=new Date();day=d.getDay();");
                        viewContent.Append("objT.innerHTML=(\"0\" + d.getHours()).substring((\"0\" + d.getHours()).length  - 2)+\":\"+(\"0\" + d.getMinutes()).substring((\"0\" + d.getMinutes()).length - 2);");
                        viewContent.Append("objD.innerHTML=d.getFullYear()+\".\"+(\"0\" + (d.getMonth() + 1)).substring((\"0\" + (d.getMonth() + 1)).length - 2)+\".\"+(\"0\" + d.getDate()).substring((\"0\" + d.getDate()).length - 2)+\" \"+x[day];" +
                                        "setTimeout(changTime,1000);}changTime();");
                        viewContent.Append("})();");
                        viewContent.Append("</script></div>");
                        
                        break;

                    case "3":

                        // From here on, content holds three '$'-separated CSS segments: [0] the
                        // box width and height, [1] the text font, colour and weight, and [2] the
                        // font size of the large day number.
                        content = reStyle(timeDialog.styleComboBox.Text.Trim(), sz);

                        // The en-US UI culture picks the image whose file name ends in "EN"; every
                        // other culture gets the default image.
                        if (System.Globalization.CultureInfo.CurrentUICulture.Name == "en-US")
                        {
                            // The preview is only the static image, with no script.
                            content_viewcontent.Append("<img id=\"" + uid + "Datepic\" src=\"file:///" + path + "blueDateEN.png\"  />");
                            // The live image gets ID uid+"Datepic" and is sized by segment [0]. In
                            // its file URL, spaces become %20 but backslashes are left as they
                            // are.
                            viewContent.Append("<img component='time' id=\"" + uid + "Datepic\" src=\"file:///" + path + "blueDateEN.png\"  style=\"position: absolute;z-index:" + index + ";" + content.Split('$')[0] + "\"/>");
                        }
                        else
                        {
                            content_viewcontent.Append("<img id=\"" + uid + "Datepic\" src=\"file:///" + path + "blueDate.png\"  />");
                            viewContent.Append("<img component='time' id=\"" + uid + "Datepic\" src=\"file:///" + path + "blueDate.png\"  style=\"position: absolute;z-index:" + index + ";" + content.Split('$')[0] + "\"/>");
                        }


                        // The companion div uid+"DatepicDiv" starts at -1,-1 with zero size. The
                        // script moves it over the image and draws the date inside it.
                        viewContent.Append("<div id=\"" + uid + "DatepicDiv\" style=\"position: absolute;top:-1px; left:-1px;width:0px;height:0px; \">");
                        viewContent.Append("<script type=\"text/javascript\"  id=\"" + uid + "Script\">");
                        viewContent.Append("(function(){");
                        viewContent.Append("var d, day, x;" +
                                            "var x = new Array(\"" + Resource.wdSunday + "\", \"" + Resource.wdMonday + "\", \"" + Resource.wdTuesday + "\"," +
                                            "\"" + Resource.wdWednesday + "\",\"" + Resource.wdThursday + "\", \"" + Resource.wdFriDay + "\",\"" + Resource.wdSaturday + "\");");
                        // On each run the script finds both elements, hides the image, reads the
                        // current date, and then copies the image's position, size and z-index
                        // onto the div.
                        viewContent.Append("function changTime" + num + "(){ try { var datepicdiv" + num + "=document.getElementById(\"" + uid + "DatepicDiv\"); obj" + num + "=document.getElementById(\"" + uid + "Datepic\"); obj" + num + ".style.visibility = \"hidden\"; d=new Date();dayS=d.getDay();");
                        viewContent.Append("var widthN" + num + " = obj" + num + ".style.width;var heightN" + num + "=obj" + num + ".style.height;datepicdiv" + num + ".style.top = obj" + num + ".style.top;datepicdiv" + num + ".style.left = obj" + num + ".style.left;datepicdiv" + num + ".style.width = obj" + num + ".style.width;datepicdiv" + num + ".style.height = obj" + num + ".style.height;datepicdiv" + num + ".style.zIndex = obj" + num + ".style.zIndex;");
                        // Each run replaces the div's content. This background image path uses
                        // forward slashes, unlike the image above.
                        viewContent.Append("datepicdiv" + num + ".innerHTML=\"<img src=file:///" + Application.StartupPath.Replace(" ", "%20").Replace("\\", "/") + "/images/blueBG.png  style=\\\" position: absolute;" + content.Split('$')[0] + " \\\" />");
                        viewContent.Append("<div  style=\\\"position: absolute;  list-style-type:none; " + content.Split('$')[0] + content.Split('$')[1] + " \\\">");
                        // The three list lines are the weekday name, the two-digit day in Arial
                        // Black at segment [2]'s size, and then the year followed by the two-digit
                        // month.
                        viewContent.Append("<li style=\\\"margin:25,0,0,-10;width:95%;text-align:center; \\\">\"+ x[dayS] +\"</li><li style=\\\"font-family:Arial Black;  margin:-20,0,0,0;text-align:left; " + content.Split('$')[2] + "\\\">\" +(\"0\" + d.getDate()).substring((\"0\" + d.getDate()).length - 2) + \"</li><li style=\\\"text-align:center;margin:-15,0,0,0; \\\">\"+d.getFullYear() +\"  &nbsp;\"+(\"0\" + (d.getMonth() + 1)).substring((\"0\" + (d.getMonth() + 1)).length - 2) +\"</li></div>\";");
                        // The redraw interval is 10,000,000 ms, about 2.8 hours. Any script error
                        // is swallowed, so missing elements stop the redraw without any message.
                        viewContent.Append("setTimeout(changTime" + num + ",10000000);}catch(e){}}changTime" + num + "();");
                        viewContent.Append("})();");
                        viewContent.Append("</script></div>");

                        break;

                    case "4":

                        // Style 4 matches style 3 but uses the gray images. It also applies text
                        // segment [1] to the weekday and year lines.
                        content = reStyle(timeDialog.styleComboBox.Text.Trim(), sz);
                        if (System.Globalization.CultureInfo.CurrentUICulture.Name == "en-US")
                        {
                            content_viewcontent.Append("<img id=\"" + uid + "Datepic\" src=\"file:///" + path + "grayDateEN.png\"  />");
                            viewContent.Append("<img component='time' id=\"" + uid + "Datepic\" src=\"file:///" + path + "grayDateEN.png\"  style=\"position: absolute;z-index:" + index + ";" + content.Split('$')[0] + "\"/>");
                        }
                        else
                        {
                            content_viewcontent.Append("<img id=\"" + uid + "Datepic\" src=\"file:///" + path + "grayDate.png\"  />");
                            viewContent.Append("<img component='time' id=\"" + uid + "Datepic\" src=\"file:///" + path + "grayDate.png\"  style=\"position: absolute;z-index:" + index + ";" + content.Split('$')[0] + "\"/>");
                        }

                        viewContent.Append("<div id=\"" + uid + "DatepicDiv\" style=\"position: absolute;top:-1px; left:-1px;width:0px;height:0px; \">");
                        viewContent.Append("<script type=\"text/javascript\"  id=\"" + uid + "Script\">");
                        viewContent.Append("(function(){");
                        viewContent.Append("var d, day, x;" +
                                            "var x = new Array(\"" + Resource.wdSunday + "\", \"" + Resource.wdMonday + "\", \"" + Resource.wdTuesday + "\"," +
                                            "\"" + Resource.wdWednesday + "\",\"" + Resource.wdThursday + "\", \"" + Resource.wdFriDay + "\",\"" + Resource.wdSaturday + "\");");
                        viewContent.Append("function changTime" + num + "(){ try { var datepicdiv" + num + "=document.getElementById(\"" + uid + "DatepicDiv\"); obj" + num + "=document.getElementById(\"" + uid + "Datepic\"); obj" + num + ".style.visibility = \"hidden\"; d=new Date();dayS=d.getDay();");
                        viewContent.Append("var widthN" + num + " = obj" + num + ".style.width;var heightN" + num + "=obj" + num + ".style.height;datepicdiv" + num + ".style.top = obj" + num + ".style.top;datepicdiv" + num + ".style.left = obj" + num + ".style.left;datepicdiv" + num + ".style.width = obj" + num + ".style.width;datepicdiv" + num + ".style.height = obj" + num + ".style.height;datepicdiv" + num + ".style.zIndex = obj" + num + ".style.zIndex;");
                        viewContent.Append("datepicdiv" + num + ".innerHTML=\"<img src=file:///" + Application.StartupPath.Replace(" ", "%20").Replace("\\", "/") + "/images/grayBG.png  style=\\\" position: absolute;" + content.Split('$')[0] + " \\\" />");
                        viewContent.Append("<div  style=\\\"position: absolute;  list-style-type:none; " + content.Split('$')[0] + content.Split('$')[1] + " \\\">");
                        // Segment [1] is repeated on the first and third lines here, while styles
                        // 3 and 5 leave those lines unstyled.
                        viewContent.Append("<li style=\\\"margin:25,0,0,-10;width:95%;text-align:center; " + content.Split('$')[1] + "\\\">\"+ x[dayS] +\"</li><li style=\\\"font-family:Arial Black;  margin:-20,0,0,0;text-align:left; " + content.Split('$')[2] + "\\\">\" +(\"0\" + d.getDate()).substring((\"0\" + d.getDate()).length - 2) + \"</li><li style=\\\"text-align:center;margin:-15,0,0,0;" + content.Split('$')[1] + " \\\">\"+d.getFullYear() +\"  &nbsp;\"+(\"0\" + (d.getMonth() + 1)).substring((\"0\" + (d.getMonth() + 1)).length - 2) +\"</li></div>\";");
                        viewContent.Append("setTimeout(changTime" + num + ",10000000);}catch(e){}}changTime" + num + "();");
                        viewContent.Append("})();");
                        viewContent.Append("</script></div>");

                        break;

                    case "5":

                        // Style 5 matches style 3 but uses the orange images.
                        content = reStyle(timeDialog.styleComboBox.Text.Trim(), sz);
                        if (System.Globalization.CultureInfo.CurrentUICulture.Name == "en-US")
                        {
                            content_viewcontent.Append("<img id=\"" + uid + "Datepic\" src=\"file:///" + path + "orangeDateEN.png\"  />");
                            viewContent.Append("<img component='time' id=\"" + uid + "Datepic\" src=\"file:///" + path + "orangeDateEN.png\"  style=\"position: absolute;z-index:" + index + ";" + content.Split('$')[0] + "\"/>");

                        }
                        else
                        {
                            content_viewcontent.Append("<img id=\"" + uid + "Datepic\" src=\"file:///" + path + "orangeDate.png\"  />");
                            viewContent.Append("<img component='time' id=\"" + uid + "Datepic\" src=\"file:///" + path + "orangeDate.png\"  style=\"position: absolute;z-index:" + index + ";" + content.Split('$')[0] + "\"/>");
                        }
                        viewContent.Append("<div id=\"" + uid + "DatepicDiv\" style=\"position: absolute;top:-1px; left:-1px;width:0px;height:0px; \">");
                        viewContent.Append("<script type=\"text/javascript\"  id=\"" + uid + "Script\">");
                        viewContent.Append("(function(){");
                        viewContent.Append("var d, day, x;" +
                                            "var x = new Array(\"" + Resource.wdSunday + "\", \"" + Resource.wdMonday + "\", \"" + Resource.wdTuesday + "\"," +
                                            "\"" + Resource.wdWednesday + "\",\"" + Resource.wdThursday + "\", \"" + Resource.wdFriDay + "\",\"" + Resource.wdSaturday + "\");");
                        viewContent.Append("function changTime" + num + "(){ try { var datepicdiv" + num + "=document.getElementById(\"" + uid + "DatepicDiv\"); obj" + num + "=document.getElementById(\"" + uid + "Datepic\"); obj" + num + ".style.visibility = \"hidden\"; d=new Date();dayS=d.getDay();");
                        viewContent.Append("var widthN" + num + " = obj" + num + ".style.width;var heightN" + num + "=obj" + num + ".style.height;datepicdiv" + num + ".style.top = obj" + num + ".style.top;datepicdiv" + num + ".style.left = obj" + num + ".style.left;datepicdiv" + num + ".style.width = obj" + num + ".style.width;datepicdiv" + num + ".style.height = obj" + num + ".style.height;datepicdiv" + num + ".style.zIndex = obj" + num + ".style.zIndex;");
                        viewContent.Append("datepicdiv" + num + ".innerHTML=\"<img src=file:///" + Application.StartupPath.Replace(" ", "%20").Replace("\\", "/") + "/images/orangeBG.png  style=\\\" position: absolute;" + content.Split('$')[0] + " \\\" />");
                        viewContent.Append("<div  style=\\\"position: absolute;  list-style-type:none;" + content.Split('$')[0] + content.Split('$')[1] + " \\\">");
                        viewContent.Append("<li style=\\\"margin:25,0,0,-10;width:95%;text-align:center; \\\">\"+ x[dayS] +\"</li><li style=\\\"font-family:Arial Black;  margin:-20,0,0,0;text-align:left; " + content.Split('$')[2] + "\\\">\" +(\"0\" + d.getDate()).substring((\"0\" + d.getDate()).length - 2) + \"</li><li style=\\\"text-align:center;margin:-15,0,0,0; \\\">\"+d.getFullYear() +\"  &nbsp;\"+(\"0\" + (d.getMonth() + 1)).substring((\"0\" + (d.getMonth() + 1)).length - 2) +\"</li></div>\";");
                        viewContent.Append("setTimeout(changTime" + num + ",10000000);}catch(e){}}changTime" + num + "();");
                        viewContent.Append("})();");
                        viewContent.Append("</script></div>");

                        break;
                    default:
                        break;

                }
                #endregion

                // Only the live markup goes into the document; any exception from the insert is
                // recorded as a failure.
                try
                {
                    DocUtil.InsertHtmlTxt(Document, DomDocument, viewContent.ToString());
                    insert_result = true;
                }
                catch
                {
                    insert_result = false;
                }

                // After a successful insert, both HTML strings are stored on the initial item, and
                // the item joins the concourse only if the builder confirms it is effective.
                if (insert_result)
                {
                    if (iinit != null)
                    {
                        iinit.SetContent(viewContent.ToString());
                        iinit.SetViewContent(content_viewcontent.ToString());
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
                    // After a failed insert the builder is told the item is ineffective; item can
                    // be null here if the builder returned none.
                    if (ControllerBuilder != null)
                    {
                        ControllerBuilder.IneffectiveNewControllerItem(item);
                    }
                }
            }

        }
        
        /// <summary>
        /// 根据时间控件的大小样式设置文件进行时间控件新样式的排版
        /// </summary>
        /// <param name="type">时间控件样式</param>
        /// <param name="size">时间控件大小</param>
        /// <returns>新排版的样式类</returns>
        private string reStyle(string type, string size) 
        {
            // reStyle returns three CSS segments joined by '$', which the callers split by index.
            // For Small, red Arial and not bold, the result is "width:125px;
            // height:140px;$font-size:18px; color:Red; font-family:Arial;$font-size:70px;".
            System.Drawing.ColorConverter converter = new System.Web.UI.WebControls.WebColorConverter();
            string cssStyle = "";
            string bold = "";
            if (timeDialog.styleLabel1.Font.Bold)
            {
                bold = "font-weight:bold;";
            }
            // The size table: Small is 125x140 with 18px text and a 70px day number; Medium is
            // 180x200 with 22px and 110px; Large is 230x280 with 36px and 140px. Any other key
            // returns "", which has no '$' segments.
            switch (size)
            {
                case "Small":
                    cssStyle = String.Format("width:125px; height:140px;$font-size:18px; color:{0}; font-family:{1};{2}$font-size:70px;", converter.ConvertToString(timeDialog.styleLabel1.ForeColor), timeDialog.styleLabel1.Font.FontFamily.Name,bold);
                    break;
                case "Medium":
                    cssStyle = String.Format("width:180px; height:200px;$font-size:22px; color:{0}; font-family:{1};{2}$font-size:110px;", converter.ConvertToString(timeDialog.styleLabel1.ForeColor), timeDialog.styleLabel1.Font.FontFamily.Name,bold);
                    break;
                case "Large":
                    cssStyle = String.Format("width:230px; height:280px;$font-size:36px; color:{0}; font-family:{1};{2}$font-size:140px;", converter.ConvertToString(timeDialog.styleLabel1.ForeColor), timeDialog.styleLabel1.Font.FontFamily.Name,bold);
                    break;
                default:
                    break;
            }

            return cssStyle;
        }

        /// <summary>
        /// 获取可用的编辑范围
        /// </summary>
        /// <returns></returns>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            // Declares that only the Text and Style targets apply to this controller.
            return CirculatesTarget.ETarget.Text | CirculatesTarget.ETarget.Style;
        }

        /// <summary>
        /// 时间控件编号的范围匹配
        /// </summary>
        /// <param name="host_id"></param>
        /// <returns></returns>
        public override bool AccordIDRule(string host_id)
        {
            // The base rule is tried first. Failing that, an ID is accepted when the text after
            // "datepic" or after IDTag parses as an int: "datepic12" gives "12" and is accepted,
            // "T4821" gives "4821" and is accepted, and "Tabc" is rejected.
            bool b = base.AccordIDRule(host_id);
            if (!b)
            {
                if (host_id.StartsWith("datepic"))
                {
                    string s = host_id.Substring("datepic".Length);
                    int n;
                    return int.TryParse(s, out n);
                }
                else if (host_id.StartsWith("datepic_div"))
                {
                    string s = host_id.Substring("datepic_div".Length);
                    int n;
                    return int.TryParse(s, out n);
                }
                else if (host_id.StartsWith(IDTag))
                {
                    string s = host_id.Substring(IDTag.Length);
                    int n;
                    return int.TryParse(s, out n);
                }
            }
            return b;
        }

        /// <summary>
        /// 是一个时间控件ID获取HTML引擎中的编号
        /// </summary>
        /// <param name="host_id">目前被选取调整的对象ID</param>
        /// <returns>返回原ID或是非活动ID</returns>
        public override string GetID(string host_id)
        {
            // A null or empty ID comes back unchanged.
            if (!String.IsNullOrEmpty(host_id))
            {
                if (base.AccordIDRule(host_id))
                {
                    // For IDs the base rule accepts, the companion suffix is stripped, so
                    // "T4821Datepic", "T4821DatepicDiv" and "T4821Script" all become "T4821". An
                    // ID with none of these suffixes falls through unchanged.
                    if (host_id.EndsWith("Datepic"))
                    {
                        return host_id.Substring(0, host_id.Length - "Datepic".Length);
                    }
                    else if (host_id.EndsWith("DatepicDiv"))
                    {
                        return host_id.Substring(0, host_id.Length - "DatepicDiv".Length);
                    }
                    else if (host_id.EndsWith("Script"))
                    {
                        return host_id.Substring(0, host_id.Length - "Script".Length);
                    }
                }
                else
                {
                    // For IDs the base rule rejects, the ID is normalised to its canonical form:
                    // "datepic_div7" becomes "datepic7", and "T007" becomes "T7" because int
                    // parsing drops leading zeros.
                    int num = 0;
                    bool isNum = false;
                    string s;
                    if (host_id.StartsWith("datepic"))
                    {
                        // "datepic_div" is tested first because every such ID also starts with
                        // "datepic".
                        if (host_id.StartsWith("datepic_div"))
                        {
                            s = host_id.Substring("datepic_div".Length);
                            isNum = int.TryParse(s, out num);
                        }
                        else if (host_id.StartsWith("datepic"))
                        {
                            s = host_id.Substring("datepic".Length);
                            isNum = int.TryParse(s, out num);
                        }
                        if (isNum)
                        {
                            return "datepic" + num;
                        }

                    }
                    else if (host_id.StartsWith(IDTag))
                    {
                        s = host_id.Substring(IDTag.Length);
                        if (int.TryParse(s, out num))
                        {
                            return IDTag + num;
                        }
                    }
                }
            }

            // An ID that matches no scheme, or whose number does not parse, is returned as given.
            return host_id;
        }

        /// <summary>
        /// 根据HTML引擎中的编号返回时间控件供预览显示
        /// </summary>
        /// <param name="host">HTML引擎文档对象指针</param>
        /// <param name="controller_id">原时间控件的ID</param>
        /// <returns>预览显示的时间控件ID</returns>
        public override string GetViewID(object host, string controller_id)
        {
            // If an element with the exact ID exists, as the div of styles 1 and 2 does, that ID
            // is used. Otherwise the widget is treated as image-based and the ID of its "Datepic"
            // image is returned.
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        HtmlElement he = doc.GetElementById(controller_id);
                        if (he != null)
                        {
                            return controller_id;
                        }
                        else
                        {
                            return controller_id + "Datepic";
                        }
                    }
                }
                catch
                { }
            }
            // The ID is also returned unchanged when the host is not an HtmlDocument or when a
            // lookup throws.
            return controller_id;
        }

        /// <summary>
        /// 在HTML引擎文档对象中获取指定时间控件的HTML表达式
        /// </summary>
        /// <param name="host">HTML引擎文档对象指针</param>
        /// <param name="host_id">HTML引擎中的时间控件ID</param>
        /// <returns>时间控件的HTML表达式,返回空时表示未找到时间控件</returns>
        public override string GetContent(object host, string host_id)
        {
            // Returns the concatenated OuterHtml of every element that belongs to the widget. An
            // empty string means the ID was recognised but nothing was found; null means the host
            // is not an HtmlDocument, the ID matched no branch, or an exception occurred.
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // GetID reduces a companion ID to its base ID, so the lookups below work
                        // whichever element was selected.
                        string id = GetID(host_id);
                        // Under the base rule, the base element, the "Datepic" image and the
                        // "DatepicDiv" are appended in that order, and missing ones are skipped.
                        if (base.AccordIDRule(host_id))
                        {
                            string id_datepic = id + "Datepic";
                            string id_datepicdiv = id + "DatepicDiv";
                            string s = string.Empty;

                            HtmlElement he = doc.GetElementById(id);
                            HtmlElement heId_datepic = doc.GetElementById(id_datepic);
                            HtmlElement heId_datepicDiv = doc.GetElementById(id_datepicdiv);

                            if (he != null)
                            {
                                s += he.OuterHtml;
                            }

                            if (heId_datepic != null)
                            {
                                s += heId_datepic.OuterHtml;
                            }

                            if (heId_datepicDiv != null)
                            {
                                s += heId_datepicDiv.OuterHtml;
                            }

                            return s;
                        }
                        else
                        {
                            // For an ID that starts with IDTag, the element is paired with an
                            // element named "timeScript" that is shared by every widget of this
                            // kind.
                            if (id.StartsWith(IDTag))
                            {
                                string script = "timeScript";
                                string s = string.Empty;

                                HtmlElement he = doc.GetElementById(id);
                                HtmlElement heScript = doc.GetElementById(script);

                                if (he != null)
                                {
                                    s += he.OuterHtml;
                                }

                                if (heScript != null)
                                {
                                    s += heScript.OuterHtml;
                                }

                                return s;
                            }
                            else if (id.StartsWith("datepic"))
                            {
                                int num;
                                string s2 = host_id.Substring("datepic".Length);

                                if (int.TryParse(s2, out num))
                                {
                                    string id_datepicdiv = "datepic_div" + num;
                                    string s = string.Empty;

                                    HtmlElement heDatepic = doc.GetElementById(id);
                                    HtmlElement heDatepicDiv = doc.GetElementById(id_datepicdiv);

                                    if (heDatepic != null)
                                    {
                                        s += heDatepic.OuterHtml;
                                    }

                                    if (heDatepicDiv != null)
                                    {
                                        s += heDatepicDiv.OuterHtml;
                                    }

                                    return s;
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>
        /// 在HTML引擎文档对象中获取指定时间控件的HTML预览表达式
        /// </summary>
        /// <param name="host">HTML引擎文档对象指针</param>
        /// <param name="host_id">HTML引擎中的时间控件ID</param>
        /// <returns>时间控件的HTML预览表达式,返回空时表示未找到时间控件</returns>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // Under the base rule the image lookup adds "Datepic"; otherwise it looks
                        // up the same ID as the base element.
                        string id = GetID(host_id);
                        string id_datepic = base.AccordIDRule(host_id) ? id + "Datepic" : id;

                        HtmlElement he = doc.GetElementById(id);
                        HtmlElement heDatepic = doc.GetElementById(id_datepic);

                        if (he != null)
                        {
                            // When the base element exists, its OuterHtml is returned with its
                            // Style text removed, leaving an unstyled preview.
                            return he.OuterHtml.Replace(he.Style, "");
                        }
                        else if (heDatepic != null)
                        {
                            // Otherwise a minimal img tag is built from the Datepic image's src
                            // and given the base ID. When neither element exists the method
                            // returns null.
                            return "<img id=\"" + id + "\" src=\"" + heDatepic.GetAttribute("src") + "\" alt=\"\" />";
                        }
                    }
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>
        /// 在HTML引擎文档对象中移除指定时间控件
        /// </summary>
        /// <param name="host">HTML引擎文档对象指针</param>
        /// <param name="host_id">HTML引擎中的时间控件ID</param>
        /// <returns></returns>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        // The base element is removed first, and then its companions are removed
                        // according to the ID scheme.
                        string id = GetID(host_id);
                        base.RemoveContent(host, id);
                        // Under the base rule, the Datepic image and the DatepicDiv are removed.
                        // Under the IDTag scheme, the shared "timeScript" element is removed.
                        // Under the "datepic" scheme, the matching "datepic_div" element is
                        // removed.
                        if (base.AccordIDRule(host_id))
                        {
                            string id_datepic = id + "Datepic";
                            string id_datepicdiv = id + "DatepicDiv";
                            base.RemoveContent(host, id_datepic);
                            base.RemoveContent(host, id_datepicdiv);

                        }
                        else
                        {
                            if (id.StartsWith(IDTag))
                            {
                                string script = "timeScript";
                                base.RemoveContent(host, script);
                            }
                            else if (id.StartsWith("datepic"))
                            {
                                int num;
                                string s2 = host_id.Substring("datepic".Length);

                                if (int.TryParse(s2, out num))
                                {
                                    string id_datepicdiv = "datepic_div" + num;
                                    base.RemoveContent(host, id_datepicdiv);
                                }
                            }
                        }
                        // The method returns true once the document has been processed, whether or
                        // not any element existed. It returns false only for a host that is not an
                        // HtmlDocument or when an exception is thrown.
                        return true;
                    }
                }
                catch
                { }
            }
            return false;
        }
    }
}
