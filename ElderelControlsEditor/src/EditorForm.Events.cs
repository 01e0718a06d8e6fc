/*
 * Handles the save, publish and preview commands and caption changes of the editor. Saving tries
 * Carrier first and ToolStrip second; on success it disables the save, publish and preview menu
 * items and publishes. The preview handler renders a thumbnail of the editor and lays it over the
 * document as an embedded image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controls.Editor.Libs;
using CNN.SwfToImg;

namespace Elderel.Controls.Editor
{ 
    /// <summary>
    /// 场景编辑器
    /// </summary>
    public partial class EditorForm : Form
    {
        #region events

        /// <summary>
        /// 保存按钮click
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void btn_save_Click(object sender, EventArgs e)
        {
            // Saving needs a loaded document and the save command to be shown. _MustPublish is set
            // before the attempt, whether or not the save succeeds.
            if (webBrowser.Document == null) return;
            if (!_ShowSave) return;

            _MustPublish = true;
            
            bool flag;

            try
            {
                // ToolStrip.Save is tried only when Carrier.Save returns false; an exception in
                // either counts as a failed save.
                flag = Carrier.Save();
                if (!flag)
                    flag = this.ToolStrip.Save();
            }
            catch
            { flag = false; }
            
            if (flag)
            {
                btn_save.Enabled = false;
                SetProjectTitle();

                tsmiSave.Enabled = false;
                tsmi70Item.Enabled = false;
                tsmiMenuBtnPublish.Enabled = false;
                tsmi90Preview.Enabled = false;
                tsmi95Emcompass.Enabled = false;
                this.Publish();
            }
            else
            {
                _OptionTip = Elderel.ResourceLib.Resource.controllerEditorFormSaveError;
                MessageBox.Show(_OptionTip, Program.SystemName);
            }

        }

        /// <summary>
        /// 发布菜单事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void btn_publish_Click(object sender, EventArgs e)
        {
            // The published flag is set before delegating to PublishClick with no sender or
            // arguments.
            _Published = true;
            
            this.PublishClick(null, null);
        }

        /// <summary>
        /// 预览菜单事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void btn_preview_Click(object sender, EventArgs e)
        {
            Console.WriteLine("IN1");

            WebBrowse.Load();
        }

        private void tsmiPreview_Click(object sender, EventArgs e)
        {
            Console.WriteLine("B");
            // The thumbnail is drawn for a box 207 pixels narrower than the browser's right edge
            // and 20 pixels shorter than the browser, then embedded as a Base64 PNG data URI.
            Point p = FormApi.GetPicturePosition(Resolution.Width, Resolution.Height, webBrowser.Width, webBrowser.Height);
            System.Drawing.Image image = FormApi.GetThumbnail(Resolution.Width, Resolution.Height, webBrowser.Right - 10 - 197, webBrowser.Height - 20);
            HtmlElement imgElment = webBrowser.Document.CreateElement("Img");
            imgElment.SetAttribute("src", "data:image/png;base64," + Xceed.Compression.ConversionX.ToBase64(FormApi.ImageToStream(image)));

            p = FormApi.GetPicturePosition(Resolution.Width, Resolution.Height, webBrowser.Width, webBrowser.Height);

            // Styles are appended to the element's inline style. With a fitted size p of (800,
            // 450), the image gets top -470px, width 720px, height 420px and z-index 1024, which
            // pulls it up over the existing content.
            imgElment.Style += "margin: auto;";
            imgElment.Style += "position: relative;";
            imgElment.Style += "top: -" + (p.Y + 20) + "px;";
            imgElment.Style += "z-index: 1024;";
            imgElment.Style += "width:" + (p.X - 80) + "px;";
            imgElment.Style += "height:" + (p.Y - 30) + "px;";

            webBrowser.Document.Body.AppendChild(imgElment);
        }

        /// <summary>
        /// 标题改变
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void panelCaption_TextChanged(object sender, EventArgs e)
        {
            // Refreshes both the window title and the project title from the new caption.
            SetWindowsTitle();
            SetProjectTitle();
        }

        #endregion
    }
}
