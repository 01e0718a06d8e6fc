/*
 * A plain settings holder for an online TV item, which OnlineTVDialog reads and writes. It
 * defaults to Customize at 400×300, and the dialog leaves DisplayZoom unchanged when it switches
 * the mode to NomalDisplay.
 */
using System.Drawing;
using Elderel.Controller;

namespace Elderel.OnlineTV.Dialog
{
    /// <summary>
    /// 网络电视组件对象，包括显示模式，显示大小等属性
    /// </summary>
    public class OnlineTVComponent : IEditorComponent
    {
        private DisplayMode _DisplayMode = DisplayMode.Customize;
        /// <summary>
        /// 显示模式：NomalDisplay 按编辑器大小，Customize 按 DisplayZoom
        /// </summary>
        public DisplayMode DisplayMode
        {
            get { return _DisplayMode; }
            set { _DisplayMode = value; }
        }
        private Size _DisplayZoom = new Size(400, 300);
        /// <summary>
        /// 显示大小
        /// </summary>
        public Size DisplayZoom
        {
            get { return _DisplayZoom; }
            set { _DisplayZoom = value; }
        }
    }
}
