/*
 * Holds an image component's settings as plain read/write properties that a dialog and a
 * controller pass through IEditorComponent, with no validation.
 */
using System.Drawing;

namespace Elderel.Controller
{
    /// <summary>
    /// 图片组件对象，包括文件路径，显示模式，显示大小，切换间隔等属性
    /// </summary>
    public class ImageComponent : IEditorComponent
    {
        /// <summary>
        /// Stored whole: a value such as "a.jpg*b.jpg" is not split here.
        /// </summary>
        private string _FilePath;
        /// <summary>
        /// 文件路径，多张图片以 * 分隔
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        /// <summary>
        /// Defaults to 0, which is FullScreen and its aliases.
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
        private Size _DisplayZoom;
        /// <summary>
        /// 显示大小
        /// </summary>
        public Size DisplayZoom
        {
            get { return _DisplayZoom; }
            set { _DisplayZoom = value; }
        }
        /// <summary>
        /// Defaults to 0 until set; no range is enforced.
        /// </summary>
        private int _Interval;
        /// <summary>
        /// 切换间隔（秒）
        /// </summary>
        public int Interval
        {
            get { return _Interval; }
            set { _Interval = value; }
        }
    }
}
