/*
 * Highlight command that applies a background color to the selection through a color picker. The
 * first click creates the picker, and each later click shows it at the mouse position or hides it
 * if it is already visible. When a color is picked, the handler applies it with BackColor and then
 * calls PrintPreview with EditCommand.BgRemColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Helper;
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// am210 背景，则应用背景
    /// </summary>
    [ControllerAttribute("e01paintBucket", Description = "", Author = "", CreateDate = "")]
    public class paintBucket : BaseController
    {
        public paintBucket()
        {
            this.Description = Resource.wdTextHighlighting;
            this.BgImg = Resource.paintBucket;
        }

        protected override void ClickInsert()
        {
            // The picker is created once and reused; it is bound to CurrentWindow at that moment.
            if (colorPicker == null)
                colorPicker = new Elderel.Controller.ColorPicker(CurrentWindow);
            if (!colorPicker.Visible)
            {
                colorPicker.Text = "";
                // The screen mouse position is converted to coordinates inside
                // BaseTopEditContainer, so the picker opens under the cursor.
                Point pint = BaseTopEditContainer.PointToClient(Control.MousePosition);
                colorPicker.Location = new Point(pint.X, pint.Y);
                colorPicker.Parent = BaseTopEditContainer;
                colorPicker.BringToFront();
                colorPicker.Visible = true;
                // Removing the handler before adding it keeps a single subscription, however many
                // times the picker is opened.
                colorPicker.ColorFilled -= new EventHandler<Controller.ColorFilledEvent>(colorPicker_ColorFilled);
                colorPicker.ColorFilled += new EventHandler<Controller.ColorFilledEvent>(colorPicker_ColorFilled);
            }
            else
            {
                colorPicker.Visible = false;
            }
        }

       
        /// <summary>
        /// ColorTranslator.ToHtml turns the chosen Color into an HTML color string for the
        /// BackColor command.
        /// </summary>
        void colorPicker_ColorFilled(object sender, Controller.ColorFilledEvent e)
        {
            //第二个参数，是否颜色标志。false 分前景和背景色
            Document.ExecCommand("BackColor", false, ColorTranslator.ToHtml(e.Color));
            CurrentWindow.PrintPreview(null, EditCommand.BgRemColor);
        }
        public override Elderel.Controller.CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.无样式 | CirculatesTarget.ETarget.图片 | CirculatesTarget.ETarget.模版 | CirculatesTarget.ETarget.操作_组件;
        }

    }
}
