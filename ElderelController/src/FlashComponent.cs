/*
 * Holds a Flash component's settings as plain read/write properties that a dialog and a controller
 * pass through IEditorComponent, with no validation or cross-checks between them.
 */
using System.Drawing;

namespace Elderel.Controller
{
    /// <summary>
    /// Flash组件对象，包括文件路径，显示模式，显示大小，是否透明等属性
    /// </summary>
    public class FlashComponent : IEditorComponent
    {
        private string _FilePath;
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        /// <summary>
        /// Defaults to 0, which is FullScreen and all of its alias names.
        /// </summary>
        private DisplayMode _DisplayMode;
        /// <summary>
        /// 显示模式
        /// </summary>
        public DisplayMode DisplayMode
        {
            get { return _DisplayMode; }
            set { _DisplayMode = value; }
        }
        /// <summary>
        /// Size is a struct, so it is 0×0 until set, and it only matters for modes that display by
        /// DisplayZoom.
        /// </summary>
        private Size _DisplayZoom;
        /// <summary>
        /// 显示大小
        /// </summary>
        public Size DisplayZoom
        {
            get { return _DisplayZoom; }
            set { _DisplayZoom = value; }
        }
        private bool _IsTransparent;
        /// <summary>
        /// 是否透明
        /// </summary>
        public bool IsTransparent
        {
            get { return _IsTransparent; }
            set { _IsTransparent = value; }
        }
    }
}
