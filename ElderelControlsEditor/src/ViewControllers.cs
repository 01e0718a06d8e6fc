/*
 * Shows a list of controller items as clickable tiles inside a WebBrowser and keeps that view in
 * step with a controller concourse. The class receives add, remove, whole-set and item-change
 * notifications and records the items in a list guarded by a lock. It mirrors each change into the
 * browser's DOM, and every DOM edit is marshalled onto the browser's UI thread through Invoke.
 * Each item becomes an li in one root ul, holding the item's rendered view content under a faint,
 * absolutely positioned mask div that catches mouse events. Hovering over or clicking a tile gives
 * it a border, and a click also selects the matching element in the concourse's host browser. The
 * whole document is rebuilt on each DocumentCompleted, on a whole-set change and on Clear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mshtml;
using System.Diagnostics;

namespace Elderel.Controls.Editor
{
    /// <summary>
    /// 可视化控制器
    /// </summary>
    public class ViewControllers : Controller.IAddConcourse, Controller.IRemoveConcourse, Controller.IConcourseChanged, Controller.IConcourseItemChanged, IDisposable
    {
        #region 常量

        /// <summary>
        /// div元素名
        /// </summary>
        private const string STR_DIV = "div";

        /// <summary>
        /// 列表元素名
        /// </summary>
        private const string ELEMENT_UL = "ul";

        /// <summary>
        /// 列表项元素名
        /// </summary>
        private const string ELEMENT_LI = "li";

        /// <summary>
        /// 控制器层ID
        /// </summary>
        private const string ID_CONTROLLERSLAYER = "ControllersLayer";

        /// <summary>
        /// 控制器ID属性名
        /// </summary>
        private const string ATTR_CONTROLLERID = "ControllerID";

        /// <summary>
        /// 列表项ID前缀
        /// </summary>
        private const string STR_ITEM = "item_li_";

        /// <summary>
        /// 遮罩层ID前缀
        /// </summary>
        private const string STR_MASK = "mask_div_";

        /// <summary>
        /// 禁止拖动与选择的脚本
        /// </summary>
        private const string STR_ONDRAGEMPTY = "try{ document.body.ondragstart = function(){  return false; } } catch(e){  } try{ document.body.onselectstart = function(){  return false; } } catch(e){  } try{ document.body.onbeforecopy = function(){  return false; } } catch(e){  } try{ document.body.onselect = function(){  document.selection.empty(); } } catch(e){  } try{ document.body.onmouseup = function(){  document.selection.empty(); } } catch(e){  } ";

        /// <summary>
        /// 根列表样式
        /// </summary>
        private const string STR_PARAM = "list-style: none;display: inline;margin: 0px;padding 1px;width:100%;font-size: 0px;line-height: 0px;overflow-y: auto; overflow-x:hidden;text-decoration:none; ";

        /// <summary>
        /// 列表项样式
        /// </summary>
        private const string STR_LITEM = "width:100%;height:80px;margin: 2px 0px;padding:0px;font-size: 16px;line-height: 0px;vertical-align:middle; overflow:hidden; text-decoration:none;float: left; display: black;z-index:1;cursor: hand;";

        /// <summary>
        /// 列表项居中样式
        /// </summary>
        private const string STR_CENTER = "overflow: hidden;text-align:center;";

        /// <summary>
        /// 重绘时遮罩层大小样式
        /// </summary>
        private const string STR_MASK_DIV1_L = "width:100%;height:100px;margin: 2px 0px;display: black;z-index:1;cursor: hand;";

        /// <summary>
        /// 遮罩层样式
        /// </summary>
        private const string STR_MASK_DIV2 = "opacity: 0.05;filter: alpha(opacity = 5); background-color: #F0F0F0;position: absolute;top:0px;left:0px;";

        /// <summary>
        /// 鼠标进入事件名
        /// </summary>
        private const string STR_EVENTENTER = "MouseEnter";

        /// <summary>
        /// 单击事件名
        /// </summary>
        private const string STR_EVENTONCLICK = "Click";

        /// <summary>
        /// 调试输出：添加
        /// </summary>
        private const string STR_ADD = "Add ";

        /// <summary>
        /// 调试输出：移除
        /// </summary>
        private const string STR_DEL = "Remove ";

        /// <summary>
        /// 调试输出：改变
        /// </summary>
        private const string STR_CHANGED = "Changed ";

        /// <summary>
        /// 调试输出：集合改变
        /// </summary>
        private const string STR_CCLDEBUGJ = "ConcourseChanged :";

        /// <summary>
        /// 调试输出：无数据
        /// </summary>
        private const string STR_NULLSJ = "无数据";

        #endregion

        #region 浏览器操作

        /// <summary>
        /// 委托定义：操作浏览器。
        /// </summary>
        private delegate void DBrowserOperate();

        /// <summary>
        /// 委托定义：操作元素。
        /// </summary>
        private delegate void DBrowserItemOperate(Controller.IControllerConcourseItem item);

        #endregion

        #region 属性

        /// <summary>
        /// 指定层架的显示位置于浏览器中。
        /// </summary>
        private WebBrowser _Browser = null;

        /// <summary>
        /// 根级别。
        /// </summary>
        private HtmlElement Root = null;

        /// <summary>
        /// 控制器管理者
        /// </summary>
        private Controller.IControllerConcourseBuilder _Builder = null;

        /// <summary>
        /// 控制器锁定对象。
        /// </summary>
        private object _LockControllers = new object();

        /// <summary>
        /// 控制器集合。
        /// </summary>
        private List<Controller.IControllerConcourseItem> _Controllers = null;

        #endregion

        #region 所选元素

        /// <summary>
        /// 当前选择的元素。
        /// </summary>
        private Controller.IControllerConcourseItem _SelectItem = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 使用呈现浏览器初始构造函数。
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="builder"></param>
        public ViewControllers(WebBrowser browser, Controller.IControllerConcourseBuilder builder)
        {
            // The list exists before the browser is hooked up, so the DocumentCompleted rebuild
            // always has a list to walk.
            _Controllers = new List<Controller.IControllerConcourseItem>();
            _Browser = browser;
            _Builder = builder;
            if (_Browser != null)
            {
                // The handler is subscribed before Navigate, so loading the blank page triggers
                // InitialBrowserDocument and creates the root list that all tiles go into.
                _Browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(Browser_DocumentCompleted);
                try
                {
                    // If navigation throws, the exception is swallowed and no root exists until a
                    // later DocumentCompleted. Until then AddLayerItem adds nothing, because both
                    // Root and the id lookup are null.
                    _Browser.Navigate("about:blank"); //导航空白页
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 文档加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Each completed load, including about:blank, wipes the body and rebuilds every tile
            // from the list.
            InitialBrowserDocument();
        }

        #endregion

        #region 层控制

        /// <summary>
        /// 初始浏览器文档对象。
        /// </summary>
        public void InitialBrowserDocument()
        {
            // Returns quietly once Dispose has nulled the browser or the control itself is
            // disposed.
            if (_Browser != null && !_Browser.IsDisposed)
            {
                if (_Browser.InvokeRequired)
                {
                    // Re-enters this same method on the UI thread. Invoke blocks the caller until
                    // the rebuild finishes.
                    _Browser.Invoke(new DBrowserOperate(InitialBrowserDocument));
                }
                else
                {
                    // Any DOM failure abandons the rest of the rebuild silently, leaving whatever
                    // was already built.
                    try
                    {
                        _Browser.Document.Body.Style = "overflow: scroll;";
                        // Clearing the body discards the old root and every tile, so the rebuild
                        // below always starts from an empty page. Root is replaced further down.
                        _Browser.Document.Body.InnerHtml = string.Empty;
                        IHTMLWindow2 param = null;
                        try
                        {
                            // DomWindow may throw or may not be an IHTMLWindow2. In either case
                            // the script step is skipped and the rest of the rebuild still runs.
                            param = _Browser.Document.Window.DomWindow as IHTMLWindow2;
                        }
                        catch
                        {
                            param = null;
                        }
                        if (param != null)
                        {
                            // Runs script that cancels dragging, text selection and copying on the
                            // body and empties any selection on select and mouse-up, so clicking
                            // tiles never highlights text. Each handler is set inside its own try.
                            try
                            {
                                //输出javascript代码
                                param.execScript(STR_ONDRAGEMPTY, "javascript");
                            }
                            catch
                            {
                            }
                        }
                        // The fixed id lets AddLayerItem find this list again with GetElementById.
                        Root = _Browser.Document.CreateElement(ELEMENT_UL);
                        Root.Id = ID_CONTROLLERSLAYER;
                        Root.Style = STR_PARAM;
                        _Browser.Document.Body.AppendChild(Root);
                        // Holding the lock while re-adding is harmless here: this code already
                        // runs on the UI thread, so AddLayerItem works directly without calling
                        // Invoke.
                        lock (_LockControllers)
                        {
                            if (_Controllers != null)
                            {
                                for (int i = 0; i < _Controllers.Count; i++)
                                {
                                    Controller.IControllerConcourseItem item = _Controllers[i];
                                    AddLayerItem(item);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 添加层项目。
        /// </summary>
        /// <param name="item"></param>
        public void AddConcourseItem(Controller.IControllerConcourseItem item)
        {
            // A null item is ignored. After Dispose the list is null, so every add is ignored.
            if (item != null && _Controllers != null)
            {
                bool added = false;
                lock (_LockControllers)
                {
                    // Duplicates are ignored: an item already in the list is neither added again
                    // nor rendered a second time. Contains compares using the item's Equals.
                    if (!_Controllers.Contains(item))
                    {
                        _Controllers.Add(item);
                        Debug.WriteLine(STR_ADD + item.ID() + ":" + item.ViewContent());
                        added = true;
                    }
                }
                // The DOM work happens after the lock is released. Invoke waits for the UI thread,
                // and the UI thread takes this same lock in InitialBrowserDocument, so keeping the
                // lock here could leave both threads waiting on each other.
                if (added)
                {
                    AddLayerItem(item);
                }
            }
        }

        /// <summary>
        /// 添加层项目。
        /// </summary>
        /// <param name="item"></param>
        private void AddLayerItem(Controller.IControllerConcourseItem item)
        {
            if (item != null && _Browser != null && !_Browser.IsDisposed)
            {
                if (_Browser.InvokeRequired)
                {
                    // Re-enters on the UI thread, passing the item in the argument array.
                    _Browser.Invoke(new DBrowserItemOperate(AddLayerItem), new object[] { item });
                }
                else
                {
                    try
                    {
                        // Reconciles the cached Root with the document. If the page no longer
                        // contains the list but Root is still held, Root is appended again. If
                        // Root is null but the page has the list, Root adopts it.
                        HtmlElement LyrRoot = _Browser.Document.GetElementById(ID_CONTROLLERSLAYER);
                        if (LyrRoot == null && Root != null)
                        {
                            _Browser.Document.Body.AppendChild(Root); //向文档BODY添加层元素
                        }
                        if (Root == null && LyrRoot != null)
                        {
                            Root = LyrRoot;
                        }
                        // When neither exists, the item stays only in the list and appears at the
                        // next rebuild.
                        if (Root != null)
                        {
                            //整体大小与相对位置，所属层次。
                            string tmpStyle = STR_LITEM;
                            HtmlElement li = _Browser.Document.CreateElement(ELEMENT_LI); //创建元素并保存引用句柄
                            // Element ids are built from the item ID. For example, ID "7" gives li
                            // "item_li_7" and mask "mask_div_7". RemoveLayerItem, ItemSelected and
                            // LayerItemViewChanged find tiles through the same prefixes, and
                            // GetElementById returns only one element per id.
                            li.Id = STR_ITEM + item.ID();
                            // Relative positioning makes the li the containing block, so the
                            // absolutely positioned mask at top 0 and left 0 lands exactly over
                            // this tile.
                            li.Style = tmpStyle + STR_CENTER + "position: relative;";
                            // The ControllerID attribute is how ItemSelected maps an element that
                            // raised an event back to its item.
                            li.SetAttribute(ATTR_CONTROLLERID, item.ID()); //设置标记
                            li.InnerHtml = item.ViewContent();
                            // One handler serves entering, leaving and clicking. ItemSelected
                            // tells these apart by EventType.
                            li.MouseEnter += new HtmlElementEventHandler(ItemSelected);
                            li.MouseLeave += new HtmlElementEventHandler(ItemSelected);
                            li.Click += new HtmlElementEventHandler(ItemSelected);
                            Root.AppendChild(li); //向根列表添加项元素
                            //处理所有子级元素
                            HtmlElementCollection elements = li.Children;
                            // Only direct children of the view content are handled. Deeper
                            // descendants keep their own size and get neither the attribute nor a
                            // handler.
                            if (elements != null)
                            {
                                for (int i = 0; i < elements.Count; i++)
                                {
                                    try
                                    {
                                        HtmlElement element = elements[i];
                                        if (element != null)
                                        {
                                            // Tagging each child and giving it a Click handler
                                            // lets a click that lands on the content still resolve
                                            // to this item.
                                            element.SetAttribute(ATTR_CONTROLLERID, item.ID()); //设置标记
                                            element.Click += new HtmlElementEventHandler(ItemSelected);
                                            IHTMLElement param = element.DomElement as IHTMLElement; //控制布局
                                            if (param != null)
                                            {
                                                // The width and height attributes are removed first,
                                                // so the style values below decide the size: every
                                                // child is stretched to the tile's full width and
                                                // 80px height.
                                                param.removeAttribute("width", 1);

                                                param.removeAttribute("height", 1);

                                                if (param.style != null)
                                                {

                                                    //百分比
                                                    param.style.width = "100%";
                                                    param.style.height = "80px";

                                                    //背景色并置后
                                                    param.style.backgroundColor = "#F0F0F0"; //灰色背景
                                                    // A z-index of -1 puts the content beneath the mask,
                                                    // which gets z-index 1 from the tile style, so
                                                    // pointer events reach the mask rather than the
                                                    // content.
                                                    param.style.zIndex = -1; //设置层次
                                                }

                                                // Only object elements, matched on tag name without
                                                // regard to case, also have the Play attribute set.
                                                if (string.Equals("object", param.tagName, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    param.setAttribute("Play", "-1", 1);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            //添加遮罩层
                            HtmlElement div = _Browser.Document.CreateElement(STR_DIV); //创建元素并保存引用句柄
                            // The mask id lets LayerItemViewChanged find this mask again when it
                            // redraws the tile.
                            div.Id = STR_MASK + item.ID();
                            IHTMLElement param2 = div.DomElement as IHTMLElement; //控制布局

                            // The tile style and the overlay style are joined: the mask gets the
                            // tile's 100%-wide, 80px-high box and z-index 1, is placed absolutely
                            // at the tile's top-left corner, and is almost fully transparent
                            // through both opacity and the IE alpha filter.
                            div.Style = tmpStyle + STR_MASK_DIV2;
                            //拦截器
                            div.SetAttribute(ATTR_CONTROLLERID, item.ID()); //设置标记
                            div.MouseEnter += new HtmlElementEventHandler(ItemSelected);
                            div.MouseLeave += new HtmlElementEventHandler(ItemSelected);
                            div.Click += new HtmlElementEventHandler(ItemSelected);
                            // The mask is appended after the child loop, so it is not restyled as
                            // content and it sits on top of everything in the tile.
                            li.AppendChild(div); //向项元素添加遮罩层
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 当元素被选择。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemSelected(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // The sender may be a tile, a mask or a tagged child element. All of them carry
                // the ControllerID attribute.
                HtmlElement div = sender as HtmlElement;
                if (div != null)
                {
                    // Without a builder or a concourse, every event is ignored.
                    if (_Builder != null && _Builder.Concourse() != null)
                    {
                        string controllerid = div.GetAttribute(ATTR_CONTROLLERID);
                        // The ID is looked up in the builder's concourse rather than in the local
                        // list. An element whose item the concourse no longer returns does
                        // nothing.
                        Controller.IControllerConcourseItem item = _Builder.Concourse().GetItem(_Builder.ItemIDPredicate(controllerid));
                        if (item != null)
                        {
                            //取消选取样式
                            if (_SelectItem != null)
                            {
                                // Whatever the event type, the previous selection's border is
                                // cleared first. On MouseLeave this is the only effect, so the
                                // border disappears while _SelectItem still refers to that item.
                                string itemid = _SelectItem.ID();
                                HtmlElement tmp = _Browser.Document.GetElementById(STR_ITEM + itemid);
                                if (tmp != null)
                                {
                                    IHTMLElement obj = tmp.DomElement as IHTMLElement;
                                    if (obj != null)
                                    {
                                        obj.style.border = "";
                                    }
                                }
                            }
                            // The event type is compared to "MouseEnter" and "Click" without
                            // regard to case. Either one makes the item current and gives its tile
                            // a border.
                            if (string.Equals(e.EventType, STR_EVENTENTER, StringComparison.OrdinalIgnoreCase)
                                || string.Equals(e.EventType, STR_EVENTONCLICK, StringComparison.OrdinalIgnoreCase))
                            {
                                _SelectItem = item;
                                // The tile is found with the attribute's ID, which matches the one
                                // used to build the tile because the attribute was set from
                                // item.ID().
                                HtmlElement tmp = _Browser.Document.GetElementById(STR_ITEM + controllerid);
                                if (tmp != null)
                                {
                                    IHTMLElement obj = tmp.DomElement as IHTMLElement;
                                    if (obj != null)
                                    {
                                        obj.style.border = "solid #F0CE87";
                                    }
                                }
                            }
                            // Only a click goes on to select the item's element in the host
                            // browser. Entering a tile just highlights it.
                            if (string.Equals(e.EventType, STR_EVENTONCLICK, StringComparison.OrdinalIgnoreCase))
                            {
                                //选择呈现的元素
                                WebBrowser browser = _Builder.Concourse().Host() as WebBrowser;
                                // The host comes from the concourse's Host(). If it is not a
                                // WebBrowser or has no document, nothing is selected.
                                if (browser != null && browser.Document != null)
                                {
                                    // The item's controller maps the item ID to the id of its
                                    // element in the host document.
                                    string id = item.Controller().GetViewID(browser.Document, item.ID());
                                    HtmlElement elemet = browser.Document.GetElementById(id);
                                    if (elemet != null && browser.Document.Body != null)
                                    {
                                        HTMLBody body = browser.Document.Body.DomElement as HTMLBody;
                                        IHTMLControlElement ctrl = elemet.DomElement as IHTMLControlElement;
                                        if (body != null && ctrl != null)
                                        {
                                            try
                                            {
                                                // A control range on the body selects the element as
                                                // a whole object rather than as text. If building or
                                                // selecting the range throws, the element is only
                                                // focused.
                                                IHTMLControlRange range = ((DispHTMLBody)(body)).createControlRange() as IHTMLControlRange;
                                                range.add(ctrl);
                                                range.select();
                                            }
                                            catch
                                            {
                                                elemet.Focus();
                                            }
                                        }
                                        else
                                        {
                                            // If the body or the element cannot be cast to the
                                            // needed MSHTML interfaces, focus is the only
                                            // selection possible.
                                            elemet.Focus();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 移除层项目。
        /// </summary>
        /// <param name="item"></param>
        public void RemoveConcourseItem(Controller.IControllerConcourseItem item)
        {
            // Null items are ignored, and every removal is ignored after Dispose.
            if (item != null && _Controllers != null)
            {
                bool removed = false;
                lock (_LockControllers)
                {
                    // The list changes under the lock while the DOM change runs after it, split
                    // for the same reason as in AddConcourseItem. Items not in the list are
                    // ignored.
                    if (_Controllers.Contains(item))
                    {
                        _Controllers.Remove(item);
                        Debug.WriteLine(STR_DEL + item.ID() + ":" + item.ViewContent());
                        removed = true;
                    }
                }
                if (removed)
                {
                    RemoveLayerItem(item);
                }
            }
        }

        /// <summary>
        /// 移除层项目。
        /// </summary>
        /// <param name="item"></param>
        private void RemoveLayerItem(Controller.IControllerConcourseItem item)
        {
            if (item != null && _Browser != null && !_Browser.IsDisposed)
            {
                if (_Browser.InvokeRequired)
                {
                    _Browser.Invoke(new DBrowserItemOperate(RemoveLayerItem), new object[] { item });
                }
                else
                {
                    try
                    {
                        // Removing the li also removes its mask and content, because both are its
                        // children.
                        HtmlElement div = _Browser.Document.GetElementById(STR_ITEM + item.ID());
                        if (div != null)
                        {
                            IHTMLDOMNode param = div.DomElement as IHTMLDOMNode;
                            // The node is removed through its parent node in the DOM. Any failure
                            // here is swallowed by the catch below.
                            param.parentNode.removeChild(param); //从文档删除层元素
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region IConcourseChanged

        /// <summary>
        /// 集合改变。
        /// </summary>
        /// <param name="concourse"></param>
        /// <param name="arg"></param>
        public void ConcourseChanged(Controller.IControllerConcourse concourse, object arg)
        {
            // Replaces the whole list with the concourse's current items. A null array leaves the
            // list empty.
            if (concourse != null && _Controllers != null)
            {
                Controller.IControllerConcourseItem[] items;
                lock (_LockControllers)
                {
                    _Controllers.Clear();
                    items = concourse.Concourse();
                    if (items != null)
                    {
                        _Controllers.AddRange(items);
                    }
                    // Logs the new count, or a marker text when the concourse returned null.
                    Debug.WriteLine(STR_CCLDEBUGJ + (items == null ? STR_NULLSJ : items.Length.ToString()));
                }
                // The rebuild runs after the lock is released, since it takes the lock itself on
                // the UI thread.
                InitialBrowserDocument();
            }
        }

        #endregion

        #region IConcourseItemChanged

        /// <summary>
        /// 元素状态被改变
        /// </summary>
        /// <param name="item"></param>
        /// <param name="arg"></param>
        public void ItemChanged(Controller.IControllerConcourseItem item, object arg)
        {
            // The change is dispatched on the type of the argument object.
            if (item != null)
            {
                if (arg is Controller.ControllerItemViewChanged)
                {
                    Debug.WriteLine(STR_CHANGED + item.ID() + ":" + item.ViewContent());
                    // Only a view change redraws the tile.
                    LayerItemViewChanged(item);
                }
                else if (arg is Controller.ControllerItemZIndexChanged)
                {
                    // A z-index change is only logged. The DOM is left unchanged.
                    Debug.WriteLine("Changed Index" + item.ID() + ":" + item.ZIndex());
                }
                else
                {
                    // Any other argument is only logged.
                    Debug.WriteLine(STR_CHANGED + item.ID() + ":" + arg);
                }
            }
        }

        /// <summary>
        /// 重绘内容
        /// </summary>
        /// <param name="item"></param>
        private void LayerItemViewChanged(Controller.IControllerConcourseItem item)
        {
            if (item != null && _Browser != null && !_Browser.IsDisposed)
            {
                if (_Browser.InvokeRequired)
                {
                    _Browser.Invoke(new DBrowserItemOperate(LayerItemViewChanged), new object[] { item });
                }
                else
                {
                    try
                    {
                        // Membership is read under the lock, and the lock is released before the
                        // DOM work and before AddConcourseItem, which takes the same lock.
                        bool contains = false;
                        lock (_LockControllers)
                        {
                            contains = _Controllers.Contains(item);
                        }
                        if (contains)
                        {
                            HtmlElement div = _Browser.Document.GetElementById(STR_ITEM + item.ID());
                            if (div != null)
                            {
                                #region 添加遮罩层
                                // 不存在则创建
                                HtmlElement htmldiv = _Browser.Document.GetElementById(STR_MASK + item.ID());
                                // The mask is looked up before the content is replaced so the
                                // reference survives the replacement. A mask created here has a
                                // 100px height and handles only Click, unlike the one built in
                                // AddLayerItem.
                                if (htmldiv == null)
                                {
                                    htmldiv = _Browser.Document.CreateElement(STR_DIV); //创建元素并保存引用句柄
                                    htmldiv.Id = STR_MASK + item.ID();
                                    IHTMLElement param = htmldiv.DomElement as IHTMLElement;
                                    htmldiv.Style = STR_MASK_DIV1_L + STR_MASK_DIV2;
                                    //拦截器
                                    htmldiv.SetAttribute(ATTR_CONTROLLERID, item.ID()); //设置标记
                                    htmldiv.Click += new HtmlElementEventHandler(ItemSelected);
                                    div.AppendChild(htmldiv); //向项元素添加遮罩层
                                }
                                #endregion

                                #region 获取新的呈现值对象
                                //获取新的呈现值对象
                                div.InnerHtml = item.ViewContent();
                                #endregion

                                #region 处理所有子级元素
                                //处理所有子级元素
                                HtmlElementCollection elements = div.Children;
                                // The new content's direct children are tagged and restyled as in
                                // AddLayerItem, except that the height here is 100px rather than
                                // 80px.
                                if (elements != null)
                                {
                                    for (int i = 0; i < elements.Count; i++)
                                    {
                                        try
                                        {
                                            HtmlElement element = elements[i];
                                            if (element != null)
                                            {
                                                element.SetAttribute(ATTR_CONTROLLERID, item.ID()); //设置标记
                                                element.Click += new HtmlElementEventHandler(ItemSelected);
                                                IHTMLElement param = element.DomElement as IHTMLElement; //控制布局
                                                if (param != null)
                                                {
                                                    param.removeAttribute("width", 1);
                                                    param.removeAttribute("height", 1);
                                                    if (param.style != null)
                                                    {
                                                        param.style.width = "100%";
                                                        param.style.height = "100px";
                                                        param.style.backgroundColor = "#F0F0F0"; //灰色背景
                                                        param.style.zIndex = -1; //设置层次
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                #endregion
                                // Setting InnerHtml removed the mask from the tile, whether it was
                                // found or just created. Appending the held reference again puts
                                // it back on top of the new content.
                                div.AppendChild(htmldiv);
                            }
                            else
                            {
                                // The item is tracked but its tile is missing, so a fresh tile is
                                // built.
                                AddLayerItem(item);
                            }
                        }
                        else
                        {
                            // The item is not tracked, so it is added to the list and rendered.
                            // This already runs on the UI thread, so AddLayerItem works directly.
                            AddConcourseItem(item);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 层次改变
        /// </summary>
        /// <param name="item"></param>
        private void LayerItemZIndexChanged(Controller.IControllerConcourseItem item)
        {
            if (item != null && _Browser != null && !_Browser.IsDisposed)
            {
                if (_Browser.InvokeRequired)
                {
                    _Browser.Invoke(new DBrowserItemOperate(LayerItemZIndexChanged), new object[] { item });
                }
                else
                {
                    try
                    {
                        HtmlElement div = _Browser.Document.GetElementById(STR_ITEM + item.ID());
                        if (div != null)
                        {
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 清空集合.
        /// </summary>
        public void Clear()
        {
            // Empties the list and then rebuilds, which leaves only an empty root list on the
            // page. After Dispose both the list and the browser are null, so nothing happens.
            if (_Controllers != null)
            {
                lock (_LockControllers)
                {
                    _Controllers.Clear();
                }
            }
            InitialBrowserDocument();
        }

        #region IDispose成员

        /// <summary>
        /// 释放呈现等资源。
        /// </summary>
        public void Dispose()
        {
            if (_Browser != null)
            {
                // Removal matches the constructor's handler because delegates are equal when they
                // share a target and a method.
                _Browser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(Browser_DocumentCompleted);
                // With the browser null, every DOM method returns at its null check, and no
                // further rebuild is triggered.
                _Browser = null;
            }
            if (_Controllers != null)
            {
                lock (_LockControllers)
                {
                    _Controllers.Clear();
                    // A null list makes later add, remove and whole-set notifications do nothing.
                    _Controllers = null;
                }
            }
            if (Root != null)
            {
                Root = null;
            }
            // After an explicit Dispose the finalizer is not needed, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 析构函数。
        /// </summary>
        ~ViewControllers()
        {
            // If Dispose was never called, the finalizer runs the same cleanup.
            Dispose();
        }

        #endregion
    }
}
