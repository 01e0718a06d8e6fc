/*
 * Base class for editing-command plugins. The editor hands an HtmlDocument to Insert, Update,
 * InsertDom or ClearSuperfluous; each stores it for the Document and DomDocument properties before
 * calling the matching virtual hook. Derived classes override ClickInsert, ClickUpdate, Clear and
 * CreateForm to act, and override the ID-rule methods to name the elements they create; by default
 * an ID is IDTag followed by a serial number. Whether the command is enabled depends on the target
 * set by SetCurrentTarget, GetAegisTargets and GetObjectEnabled. Dispose releases the color picker
 * and the settings panel if they were created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using mshtml;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器基类。每个编辑命令插件从此类派生，编辑器把按钮的点击交给 Insert / Update，
    /// 派生类在 ClickInsert / ClickUpdate 中操作文档，并通过 ControllerBuilder 登记它创建的对象
    /// </summary>
    public class BaseController : ICheck, IMenuShowing, IControllerIDRule, IDisposable
    {
        #region c#code
        /// <summary>
        /// Empty by default, which makes AccordIDRule reject every ID until a tag is set.
        /// </summary>
        private string _IDTag = string.Empty;
        private Image _BgImg = null;
        private string _Description = string.Empty;
        private bool _IsModify = false;
        private bool _IsOpenDesign = false;
        private IControllerConcourseBuilder _ControllerBuilder = null;
        private HtmlDocument _Document = null;
        /// <summary>
        /// Starts as Unknow (0). Since x &amp; 0 == 0 always holds, the target test in
        /// OjbectEnabled passes until SetCurrentTarget is called.
        /// </summary>
        private CirculatesTarget.ETarget _CurrentTarget = CirculatesTarget.ETarget.Unknow;
        private Panel _TabInfo = null;
        /// <summary>
        /// Set by the first Insert, so CreateForm builds the settings panel only once per
        /// controller.
        /// </summary>
        private bool _FormCreated = false;
        #endregion

        /// <summary>
        /// 颜色选择器，由需要的派生类创建
        /// </summary>
        protected ColorPicker colorPicker = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseController()
        {
        }

        #region 属性
        /// <summary>
        /// 标识前缀：此控制器创建的对象的ID以它开头
        /// </summary>
        public string IDTag
        {
            get { return _IDTag; }
            set { _IDTag = value; }
        }

        /// <summary>
        /// 按钮图片
        /// </summary>
        public Image BgImg
        {
            get { return _BgImg; }
            set { _BgImg = value; }
        }

        /// <summary>
        /// 描述，用作按钮提示
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// 是否提供修改菜单
        /// </summary>
        public bool IsModify
        {
            get { return _IsModify; }
            set { _IsModify = value; }
        }

        /// <summary>
        /// 是否处于设计状态
        /// </summary>
        public bool IsOpenDesign
        {
            get { return _IsOpenDesign; }
            set { _IsOpenDesign = value; }
        }

        /// <summary>
        /// 控件集合构建器，编辑器加载控制器时设置
        /// </summary>
        public IControllerConcourseBuilder ControllerBuilder
        {
            get { return _ControllerBuilder; }
            set { _ControllerBuilder = value; }
        }

        /// <summary>
        /// 最近一次交给控制器的文档
        /// </summary>
        protected HtmlDocument Document
        {
            get { return _Document; }
        }

        /// <summary>
        /// 文档的 MSHTML 对象
        /// </summary>
        protected IHTMLDocument2 DomDocument
        {
            // Returns null both when no document has been handed over yet and when its DomDocument
            // is not an IHTMLDocument2.
            get { return _Document != null ? _Document.DomDocument as IHTMLDocument2 : null; }
        }

        /// <summary>
        /// 应用程序窗体，即编辑器窗体
        /// </summary>
        protected Control AppControll
        {
            get { return EditorUtil.Instance.EditorForm; }
        }

        /// <summary>
        /// 编辑区的顶层容器，即编辑器窗体
        /// </summary>
        protected Control BaseTopEditContainer
        {
            get { return EditorUtil.Instance.EditorForm; }
        }

        /// <summary>
        /// 当前窗口
        /// </summary>
        protected TopForm CurrentWindow
        {
            get { return myBase.GetTopForm(AppControll); }
        }

        /// <summary>
        /// 控制器的设置面板，CreateForm 在其中放置控件
        /// </summary>
        protected Control TabInfo
        {
            get
            {
                // Created on first access, so CreateForm can fill it, and Dispose frees it only if
                // it exists.
                if (_TabInfo == null)
                {
                    _TabInfo = new Panel();
                }
                return _TabInfo;
            }
        }
        #endregion

        #region 编辑器调用
        /// <summary>
        /// 设置当前目标
        /// </summary>
        public void SetCurrentTarget(CirculatesTarget.ETarget target)
        {
            _CurrentTarget = target;
        }

        /// <summary>
        /// 插入：第一次时先创建设置面板；新文本控制器已处理时不再执行 ClickInsert
        /// </summary>
        public void Insert(HtmlDocument document)
        {
            // The document is stored before CreateForm runs, so the panel setup can already read
            // Document.
            _Document = document;
            if (!_FormCreated)
            {
                // The flag is set before CreateForm is called, so if CreateForm throws, the next
                // Insert does not try to build the panel again.
                _FormCreated = true;
                CreateForm();
            }
            // A derived class that returns true here takes over the insert and ClickInsert is
            // skipped for this click; CreateForm has still run on the first call.
            if (ExecNewTextController()) return;
            ClickInsert();
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Update(HtmlDocument document)
        {
            _Document = document;
            ClickUpdate();
        }

        /// <summary>
        /// 交给控制器文档，供状态检查使用
        /// </summary>
        public void InsertDom(HtmlDocument document)
        {
            _Document = document;
        }

        /// <summary>
        /// 清除文档中多余的内容
        /// </summary>
        public void ClearSuperfluous(HtmlDocument document)
        {
            _Document = document;
            Clear();
        }
        #endregion

        #region 派生类重写
        /// <summary>
        /// 获取此控制命令的响应目标，基类响应所有目标
        /// </summary>
        public virtual CirculatesTarget.ETarget GetAegisTargets()
        {
            // ~0 sets every bit, so ANDing it with any target gives that target back, and the base
            // controller is enabled for all targets.
            return (CirculatesTarget.ETarget)~0;
        }

        /// <summary>
        /// 测试一个ID是否符合本类的标识规则：以 IDTag 开头
        /// </summary>
        public virtual bool AccordIDRule(string host_id)
        {
            // The ordinal prefix test compares exact characters, regardless of culture: with IDTag
            // "txt", "txt12" matches and "Txt12" does not.
            return !string.IsNullOrEmpty(_IDTag) && !string.IsNullOrEmpty(host_id) && host_id.StartsWith(_IDTag, StringComparison.Ordinal);
        }

        /// <summary>
        /// 获得需要向外暴露的标识，基类原样返回
        /// </summary>
        public virtual string GetID(string host_id)
        {
            return host_id;
        }

        /// <summary>
        /// 返回提交Web浏览器的ID，基类原样返回
        /// </summary>
        public virtual string GetViewID(object host, string controller_id)
        {
            return controller_id;
        }

        /// <summary>
        /// 获取内容：该ID元素的HTML
        /// </summary>
        public virtual string GetContent(object host, string host_id)
        {
            // Only an HtmlDocument host is handled; any other host, an empty ID or a missing
            // element yields null.
            HtmlDocument doc = host as HtmlDocument;
            if (doc != null && !string.IsNullOrEmpty(host_id))
            {
                HtmlElement element = doc.GetElementById(host_id);
                if (element != null)
                {
                    return element.OuterHtml;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取浏览内容：该ID元素的HTML
        /// </summary>
        public virtual string GetViewContent(object host, string host_id)
        {
            return GetContent(host, host_id);
        }

        /// <summary>
        /// 移除内容：删除该ID的元素
        /// </summary>
        /// <returns>是否删除了元素</returns>
        public virtual bool RemoveContent(object host, string host_id)
        {
            HtmlDocument doc = host as HtmlDocument;
            // Checking for the element first lets the method return false rather than call
            // DocUtil.ClearElement for an ID that is not there.
            if (doc != null && !string.IsNullOrEmpty(host_id) && doc.GetElementById(host_id) != null)
            {
                DocUtil.ClearElement(doc, host_id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建控制器的标识符：IDTag 加序号
        /// </summary>
        public virtual string CreateID(long serial)
        {
            // For example, IDTag "img" and serial 5 give "img5"; with an empty IDTag the ID is
            // just the number.
            return _IDTag + serial.ToString();
        }

        /// <summary>
        /// 编号已被占用时继续检索
        /// </summary>
        public virtual bool AlongExplore()
        {
            return true;
        }

        /// <summary>
        /// 点击插入
        /// </summary>
        protected virtual void ClickInsert()
        {
        }

        /// <summary>
        /// 点击修改
        /// </summary>
        protected virtual void ClickUpdate()
        {
        }

        /// <summary>
        /// 清除
        /// </summary>
        protected virtual void Clear()
        {
        }

        /// <summary>
        /// 在 TabInfo 中创建设置控件
        /// </summary>
        protected virtual void CreateForm()
        {
        }

        /// <summary>
        /// 由新文本控制器处理时返回true，插入不再执行
        /// </summary>
        protected virtual bool ExecNewTextController()
        {
            return false;
        }

        /// <summary>
        /// 按选择状态是否可用
        /// </summary>
        protected virtual bool GetObjectEnabled()
        {
            return true;
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        protected virtual bool GetObjectChecked()
        {
            return false;
        }
        #endregion

        #region ICheck
        /// <summary>
        /// 当前目标被响应且按选择状态可用时可用
        /// </summary>
        public bool OjbectEnabled()
        {
            // The current target must be wholly contained in the response targets. For example,
            // with Text current (bit 12 plus bits 0-3) and GetAegisTargets returning only
            // Document, the AND keeps bits 0-3, which is not equal to Text, so the command is
            // disabled.
            return ((GetAegisTargets() & _CurrentTarget) == _CurrentTarget) && GetObjectEnabled();
        }

        public bool ObjectChecked()
        {
            return GetObjectChecked();
        }
        #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Each resource is set to null after disposal, so a second Dispose call finds nothing
            // left to release.
            if (colorPicker != null)
            {
                colorPicker.Dispose();
                colorPicker = null;
            }
            if (_TabInfo != null)
            {
                _TabInfo.Dispose();
                _TabInfo = null;
            }
        }
    }
}
