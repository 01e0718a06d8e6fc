/*
 * Stores one collection entry: its ID, which also serves as its Key, a layer index, stored and
 * view content, and the controller that owns it. Layer moves go through the owning collection.
 * Upper, Lower and Bottom change the index and then report the item to ZIndexSynchronizer, while
 * Top takes a fresh index from the collection and confirms it. Without a collection, Upper and
 * Lower still change the index, but Top and Bottom leave it as it is.
 */
namespace Elderel.Controller.Concourse.Editor
{
    /// <summary>
    /// 编辑时集合项
    /// </summary>
    public class EditorControllerConcourseItem : IControllerConcourseItem, IInitialControllerConcourseItem
    {
        private IControllerConcourse _Context = null;
        private string _ID = null;
        private int _ZIndex = 0;
        private string _Content = null;
        private string _ViewContent = null;
        private BaseController _Controller = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="context">所属集合</param>
        /// <param name="id">编号，也是集合的Key</param>
        public EditorControllerConcourseItem(IControllerConcourse context, string id)
        {
            _Context = context;
            _ID = id;
        }

        public string ID()
        {
            return _ID;
        }

        public object Key()
        {
            return _ID;
        }

        public int ZIndex()
        {
            return _ZIndex;
        }

        public string Content()
        {
            return _Content;
        }

        public string ViewContent()
        {
            return _ViewContent;
        }

        public BaseController Controller()
        {
            return _Controller;
        }

        public void SetZIndex(int zIndex)
        {
            _ZIndex = zIndex;
        }

        public void SetContent(string content)
        {
            _Content = content;
        }

        public void SetViewContent(string viewContent)
        {
            _ViewContent = viewContent;
        }

        public void SetController(BaseController controller)
        {
            _Controller = controller;
        }

        /// <summary>
        /// 上移一层，集合的层次范围随之扩大
        /// </summary>
        public bool Upper()
        {
            _ZIndex++;
            ZIndexSynchronizer();
            return true;
        }

        /// <summary>
        /// 下移一层，集合的层次范围随之扩大
        /// </summary>
        public bool Lower()
        {
            _ZIndex--;
            ZIndexSynchronizer();
            return true;
        }

        /// <summary>
        /// 置顶：不在最上层时取集合分配的下一个层次索引
        /// </summary>
        public int Top()
        {
            // An item whose index already equals or exceeds the upper marker is left where it is.
            if (_Context != null && _ZIndex < _Context.ZIndexUpperLimitMarker())
            {
                // The fresh index is reserved and confirmed in one step here, whereas for a new
                // item the builder leaves confirmation to a separate call.
                _ZIndex = _Context.AvailabilityZIndex();
                _Context.EffectiveZIndex();
            }
            return _ZIndex;
        }

        /// <summary>
        /// 置底：不在最下层时放到当前最小层次索引之下
        /// </summary>
        public int Bottom()
        {
            if (_Context != null && _ZIndex > _Context.ZIndexLowerLimitMarker())
            {
                // An item at index 3 when the lowest index is -2 moves to -3. An item already at
                // the lowest index stays put, because the test is strictly greater than.
                _ZIndex = _Context.ZIndexLowerLimitMarker() - 1;
                ZIndexSynchronizer();
            }
            return _ZIndex;
        }

        private void ZIndexSynchronizer()
        {
            if (_Context != null)
            {
                _Context.ZIndexSynchronizer(this);
            }
        }
    }
}
