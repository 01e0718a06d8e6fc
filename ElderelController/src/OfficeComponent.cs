/*
 * Holds the settings the editor needs for one Office document: its file path, display mode,
 * display size and document type. The properties are plain get/set pairs with no checks, so null
 * or empty values are stored exactly as given.
 */
using System.Drawing;
namespace Elderel.Controller
{
    /// <summary>
    /// Office文档对象，包括文档路径，显示模式，显示大小等属性
    /// </summary>
    public class OfficeComponent : IEditorComponent
    {
        string _FilePath;
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        DisplayMode _DisplayMode;
        /// <summary>
        /// 显示模式
        /// </summary>
        public DisplayMode DisplayMode
        {
            get { return _DisplayMode; }
            set { _DisplayMode = value; }
        }
        /// <summary>
        /// Stored as a width-and-height pair rather than a single scale factor.
        /// </summary>
        Size _DisplayZoom;
        /// <summary>
        /// 显示大小
        /// </summary>
        public Size DisplayZoom
        {
            get { return _DisplayZoom; }
            set { _DisplayZoom = value; }
        }
        OfficeDocumentType _DocumentType;
        /// <summary>
        /// Office文档类型
        /// </summary>
        public OfficeDocumentType DocumentType
        {
            get { return _DocumentType; }
            set { _DocumentType = value; }
        }
    }
}
