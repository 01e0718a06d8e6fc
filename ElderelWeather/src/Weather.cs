/*
 * Adds a weather widget to the editor document. Clicking insert opens a dialog, builds an
 * absolutely positioned iframe pointing at the chosen weather URL, and inserts it into the
 * editor's HTML. When a ControllerBuilder is present, it supplies the element id and z-index,
 * receives the inserted and placeholder HTML, and either commits or releases its new item
 * depending on whether insertion succeeded. Ids are accepted if the base rule passes or the id is
 * IDTag followed by integer text. GetViewContent returns the same image placeholder that insertion
 * records.
 */
using System;
using System.Windows.Forms;

using Elderel.ResourceLib;
using Elderel.Controller;
using Elderel.Core.Command;

namespace Elderel.Weather
{
    [ControllerAttribute("e24weather", Description = "", Author = "", CreateDate = "")]
    public class Weather : BaseController
    {
        public Weather()
        {
            this.BgImg = Resource.weather;
            this.IDTag = "weatherid";
            this.IsModify = false;
            this.Description = Resource.wdWeather;
        }

        protected override void ClickInsert()
        {
            // insert Weather
            InsertHtml();
        }

        /// <summary>
        /// 插入天气
        /// </summary>
        private void InsertHtml()
        {
            // The dialog is sized to the editor and disposed in the finally block, including on
            // the early return when it is not accepted.
            WeatherDialog dlg = new WeatherDialog(EditorUtil.Instance.EditorWidth, EditorUtil.Instance.EditorHeight);

            try
            {
                dlg.ShowDialog(EditorUtil.Instance.EditorForm);

                if (!dlg.Accepted)
                    return;

                int locLeft = 0, locTop = 0;
                // Each existing frame shifts the new iframe 15px down and right, so two frames
                // give top and left of 30; if the frame count cannot be read, the offset is 15.
                try
                {
                    int frameCount = DomDocument.frames.length;
                    if (frameCount > 0)
                    {
                        locLeft = 15 * frameCount;
                        locTop = 15 * frameCount;
                    }
                }
                catch (Exception)
                {
                    locLeft = 15;
                    locTop = 15;
                }
                // An empty width or height falls back to 1024 by 768.
                string width = dlg.Width == string.Empty ? "1024" : dlg.Width;
                string height = dlg.Height == string.Empty ? "768" : dlg.Height;

                Random rnd = new Random();
                // Gives a fallback id such as "weatherid4821", with a suffix from 0 to 99999;
                // AccordIDRule accepts this form.
                int rndID = rnd.Next(100000);

                string hostId = IDTag + rndID;
                int zIndex = 0;
                IInitialControllerConcourseItem initialItem = null;
                IControllerConcourseItem newConcourseIteme = null;
                // A builder item replaces the random id and the zero z-index with its own values.
                if (ControllerBuilder != null)
                {
                    newConcourseIteme = ControllerBuilder.NewControllerItem(this);
                    if (newConcourseIteme != null)
                    {
                        hostId = newConcourseIteme.ID();
                        zIndex = newConcourseIteme.ZIndex();
                        initialItem = ControllerBuilder.GetInitialItem(newConcourseIteme);
                    }
                }

                // The position is concatenated, not formatted; any literal brace added to this
                // template would have to be doubled for string.Format.
                string weatherFrame = "<iframe component='weather' id=\"{3}\" class='weather_cls' allowtransparency=true NotPackCopyBegin src='{0}' NotPackCopyEnd style='z-index:{4};width:{1}px;height:{2}px;position:absolute; border:none; top:" + locTop + "px; left:" + locLeft + "px;' frameborder='0' scrolling='no'></iframe>";
                string insertHtml = string.Format(weatherFrame, dlg.WeatherUrl, width, height, hostId, zIndex);
                string insertHtml_ViewContent = "<div id=\"" + hostId + "\" ><img src=\"" + Application.StartupPath + "\\images\\Weather.png\" style=\"width:80px;height:45px;margin-top:10px;\" /></div>";

                bool effectiveInsert = false;
                try
                {
                    // Any exception from insertion is swallowed; the flag alone decides whether
                    // the builder item is committed or released.
                    DocUtil.InsertHtmlTxt(Document, DomDocument, insertHtml);
                    effectiveInsert = true;
                }
                catch
                {
                    effectiveInsert = false;
                }

                if (effectiveInsert)
                {
                    if (initialItem != null)
                    {
                        initialItem.SetContent(insertHtml);
                        initialItem.SetViewContent(insertHtml_ViewContent);
                    }
                    if (ControllerBuilder != null)
                    {
                        // The item joins the concourse only if the builder confirms it.
                        if (ControllerBuilder.EffectiveNewControllerItem(newConcourseIteme))
                        {
                            ControllerBuilder.Concourse().AddItem(newConcourseIteme);
                        }
                    }
                }
                else
                {
                    if (ControllerBuilder != null)
                    {
                        // If NewControllerItem returned null, null is passed here.
                        ControllerBuilder.IneffectiveNewControllerItem(newConcourseIteme);
                    }
                }
            }
            finally
            {
                if (dlg != null)
                    dlg.Dispose();
            }
        }

        public override bool AccordIDRule(string host_id)
        {
            bool ret = base.AccordIDRule(host_id);
            // The fallback takes the text after IDTag and requires Int32.TryParse to succeed:
            // "weatherid42" passes, while a bare "weatherid" leaves an empty suffix and fails.
            if (!ret && host_id.StartsWith(this.IDTag))
            {
                string postfix = host_id.Substring(IDTag.Length);
                int num;
                return Int32.TryParse(postfix, out num);
            }
            return ret;
        }

        public override string GetViewContent(object host, string host_id)
        {
            // Only an HtmlDocument host gets a placeholder; any other host, or an exception from
            // GetID, yields null.
            HtmlDocument dom = host as HtmlDocument;

            try
            {
                if (dom != null)
                {
                    string id = GetID(host_id);
                    string con = "<div id=\"" + id + "\" ><img src=\"" + Application.StartupPath + "\\images\\Weather.png\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                    return con;
                }
            }
            catch
            { }
            return null;
        }
    }
}
