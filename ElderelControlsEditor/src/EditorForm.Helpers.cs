/*
 * Helpers of the editor form for working on its hosted HTML document, plus a few supporting types.
 * zIndex moves the selected control element up or down one layer. delInFont and setInFont walk an
 * element tree depth-first, either clearing styles or stamping a font size on each element.
 * SuperFocus puts focus on the document body, and createNewImg draws text onto a weather
 * background picture and saves it as a new file. A fixed table maps the Windows and Android
 * targets to display names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Elderel.Controls.Editor.Hook;
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.ResourceLib;
using Microsoft.Win32;

namespace Elderel.Controls.Editor
{
    public partial class EditorForm : Form
    {
        #region Field Declare

        /// <summary>
        /// The list keeps the entries in the order Windows, then Android.
        /// </summary>
        private static readonly List<KeyValuePair<CirculatesTarget.ETarget, string>> DIC_TARGETS = new List<KeyValuePair<CirculatesTarget.ETarget, string>>()
                             {
                                 new KeyValuePair<CirculatesTarget.ETarget,string>(CirculatesTarget.ETarget.Windows,"Windows"),
                                 new KeyValuePair<CirculatesTarget.ETarget,string>(CirculatesTarget.ETarget.Android,"Android")
                             };

        #endregion

        #region System Event

        public class EnterKeyEventArgs : EventArgs
        {
            private bool _cancel = false;

            /// <summary>
            /// Starts false; a handler sets it to true to signal cancellation to the code that
            /// raised the event.
            /// </summary>
            public bool Cancel
            {
                get
                {
                    return _cancel;
                }
                set
                {
                    _cancel = value;
                }
            }
        }



        #endregion

        #region Other Definition

        public delegate void ChangedContentHandler(string projectID, bool isChanged, bool isDefaultUP);

        private delegate HtmlDocument DRHtmlDocument();

        private delegate string DSFunction();

        private delegate void DVoid();


        #endregion

        #region Method
        /// <summary>
        /// 调整选中元素的层叠顺序
        /// </summary>
        /// <param name="action"></param>
        /// <param name="Dom"></param>
        public void zIndex(string action, HtmlDocument Dom)
        {
            mshtml.IHTMLDocument2 docment = Dom.DomDocument as mshtml.IHTMLDocument2;
            // The as-cast yields null unless the selection is a control range, as for a selected
            // element, so a text selection changes nothing. Only the first selected item is moved.
            mshtml.IHTMLControlRange ts = docment.selection.createRange() as mshtml.IHTMLControlRange;
            if (ts != null)
            {
                mshtml.IHTMLElement e = ts.item(0);
                if (e != null)
                {
                    int current = 0;

                    // An unset zIndex counts as 0. "forward" adds one and any other action
                    // subtracts one: 3 becomes 4 or 2, and unset becomes 1 or -1.
                    if (e.style.zIndex != null)
                        current = int.Parse(e.style.zIndex.ToString());
                    if (action == "forward")
                        current = current + 1;
                    else
                        current = current - 1;

                    e.style.zIndex = current;
                }
            }
        }
        /// <summary>
        /// Clears the element's style, then recurses into each child before testing it, so inner
        /// wrappers are cleared first. A FONT or SPAN child left with no style or no content is
        /// replaced by its own inner HTML, which unwraps it.
        /// </summary>
        private void delInFont(object font, string type)
        {
            ((HtmlElement)font).Style = "";

            HtmlElement font1 = font as HtmlElement;
            var children = font1.Children;
            for (int i = 0; i < children.Count; i++)
            {
                delInFont(children[i], type);

                if (children[i].TagName == "FONT" || children[i].TagName == "SPAN")
                {
                    if (children[i].Style == "" || children[i].InnerHtml == "")
                    {
                        children[i].OuterHtml = children[i].InnerHtml;
                    }
                }
            }
        }

        private void setInFont(object font, string type, string value)
        {
            setStyleValue(font, type, value);

            HtmlElement font1 = font as HtmlElement;
            var children = font1.Children;
            for (int i = 0; i < children.Count; i++)
            {
                // Children with empty inner HTML are neither styled nor descended into.
                if (children[i].InnerHtml != "")
                {
                    setInFont(children[i], type, value);
                }
            }

        }
        /// <summary>
        /// 设置制定对象的字体
        /// </summary>
        /// <param name="font"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        private void setStyleValue(object font, string type, string value)
        {
            try
            {
                HtmlElement font1 = font as HtmlElement;
                //存在的话才设置  不存在也就不设置
                if (!string.IsNullOrEmpty(value))
                {
                    // The whole Style string is replaced, so other properties are lost: value 16
                    // gives font-size:16px;. A null or empty value leaves the style alone, and any
                    // exception, such as font not being an HtmlElement, is swallowed.
                    font1.Style = string.Format("font-size:{0}px;", value);//上下版课面主要就是为了修改字体的大小，所以就只设置字体大小
                }
            }
            catch
            {
            }
        }

        private void SuperFocus()
        {
            if (Document != null && Document.Body != null)
                Document.Body.Focus();
        }

        /// <summary>
        /// Makes sure the output folder exists, draws on the template picture and saves under a
        /// fresh GUID name, so every call creates a new file and returns its full path.
        /// </summary>
        private string createNewImg(Font font, Color color)
        {

            if (!Directory.Exists(Application.StartupPath + "\\WeathImage"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\WeathImage");
            }

            string id = Guid.NewGuid().ToString();
            using (Image ig = Image.FromFile(Application.StartupPath + "\\images\\WeatherImg\\new28.png"))
            using (Graphics g = Graphics.FromImage(ig))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // Fonts larger than 24 start 20 pixels higher (y 25 instead of 45); x is 125
                // either way.
                if (font.Size <= 24)
                {
                    g.DrawString(" \r\n", font, brush, 125, 45);
                }
                else
                {
                    g.DrawString(" \r\n", font, brush, 125, 25);
                }

                // Saving happens inside the using block; disposing the image afterwards releases
                // the lock Image.FromFile keeps on the template file.
                ig.Save(Application.StartupPath + "\\WeathImage\\" + id + ".png");
            }
            return Application.StartupPath + "\\WeathImage\\" + id + ".png";
        }
        #endregion

    }


}
