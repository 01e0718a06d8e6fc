/*
 * Holds the file path, display mode and display size for one video item behind IEditorComponent.
 * It has the same fields as the Office counterpart minus the document type, and its properties
 * store whatever is assigned without validation.
 */
using System.Drawing;

namespace Elderel.Controller
{
    /// <summary>
    /// 定义一个Video文档对象，包括文档路径，显示模式，显示大小等属性
    /// </summary>
    public class VideoComponent : IEditorComponent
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
        /// A width-and-height pair, not a single scale factor.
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
    }
}
