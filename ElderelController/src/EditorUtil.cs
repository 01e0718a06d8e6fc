/*
 * Holds editor-wide settings on one shared instance, created by the static constructor and reached
 * through Instance: the project ID, the editor width and height, and the editor form.
 * GetFinalySize compares a requested size against the stored editor dimensions and returns either
 * that size or a fixed 800 by 600 fallback. The width and height must therefore be set before it
 * gives useful results.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Elderel.Controller
{
    /// <summary>
    /// 编辑器静态帮助类。全局单利模式。保存一些静态参数
    /// </summary>
    public class EditorUtil
    {
        private static EditorUtil _instance = null; //单利引用

        /// <summary>
        /// 全局唯一引用对象
        /// </summary>
        public static EditorUtil Instance
        {
            get
            {
                return _instance;
            }
        }


        /// <summary>
        /// 静态构造函数。负责实现全局的单利
        /// </summary>
        static EditorUtil()
        {
            _instance = null;
            // The static constructor runs before Instance is first read, so Instance always
            // returns this object.
            _instance = new EditorUtil();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public EditorUtil() { }

        #region c#code   存储全局变量
        /// <summary>
        /// 工程路径
        /// </summary>
        private string _projectId = "";
        /// <summary>
        /// 编辑器宽度
        /// </summary>
        private int _editorWidth = 0;
        /// <summary>
        /// 编辑器高度
        /// </summary>
        private int _editorHeight = 0;

        /// <summary>
        /// 窗体
        /// </summary>
        private Form _editorForm = null;
        #endregion

        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        /// <summary>
        /// 编辑器宽度
        /// </summary>
        public int EditorWidth
        {
            get { return _editorWidth; }
            set { _editorWidth = value; }
        }

        /// <summary>
        /// 编辑器高度
        /// </summary>
        public int EditorHeight
        {
            get { return _editorHeight; }
            set { _editorHeight = value; }
        }

        /// <summary>
        /// 窗体句柄
        /// </summary>
        public Form EditorForm
        {
            get { return _editorForm; }
            set { _editorForm = value; }
        }

        /// <summary>
        /// 获得在当前分辨率下，窗口可以承受的大小。
        /// </summary>
        /// <param name="setZoom">当前窗口设置的比例</param>
        /// <returns></returns>
        public Size GetFinalySize(Size setZoom)
        {
            // The fallback used when the request does not fit is fixed at 800 by 600.
            return GetFinalySize(setZoom, new Size(800, 600));
        }

        private Size GetFinalySize(Size setZoom, Size displayZoom)
        {
            // Both dimensions must fit. With the editor at 1024 by 768, a request for 900 by 700
            // is returned as is, while 1100 by 700 yields the fallback. Because width and height
            // start at 0, any positive request returns the fallback until they are set.
            if (setZoom.Width <= _editorWidth && setZoom.Height <= _editorHeight)
            {
                return setZoom;
            }
            return displayZoom;
        }
    }
}
