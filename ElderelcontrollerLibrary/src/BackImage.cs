/*
 * A toolbar controller that sets a background image for the edited page. A click runs ClickInsert,
 * which opens a BGImageDialog. When the user confirms with OK, the chosen file path goes to
 * DocUtil.SetBackgroundImage for the current Document.
 */
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;
using System.Windows.Forms;

namespace Elderel.controllerLibrary
{
    [Controller("e07backImage", Description = "", Author = "", CreateDate = "")]
    public class backimage : BaseController
    {
        private BGImageDialog bgImageDialog = null;

        public backimage()
        {
            Description = Resource.wdBackImg;
            BgImg = Resource.tb_backcolor;
        }

        protected override void ClickInsert()
        {
            SetBackImage();
        }

        /// <summary>
        /// 设置背景图片
        /// </summary>
        private void SetBackImage()
        {
            // A dialog is built only when none is held or the held one was disposed. The field is
            // cleared after every showing, so each click in practice gets a fresh dialog.
            if (bgImageDialog == null || bgImageDialog.IsDisposed)
            {
                bgImageDialog = new BGImageDialog();
            }

            if (bgImageDialog.ShowDialog() == DialogResult.OK)
            {
                string path = bgImageDialog.Component.FilePath;
                DocUtil.SetBackgroundImage(Document, path);
            }
            bgImageDialog = null;
        }

        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.PlatformEdit;
        }
    }
}
