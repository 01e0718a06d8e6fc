/*
 * Adds one static flag to BaseController. The flag is shared across the whole application rather
 * than held per controller instance, so setting NTextControllerSelected changes what every reader
 * sees.
 */
namespace Elderel.Controller
{
    /// <summary>
    /// 文本控制器基类
    /// </summary>
    public class BaseTextController : BaseController
    {
        private static bool _NTextControllerSelected = false;

        /// <summary>
        /// 新富文本控件是否被选中；选中时字号、软键盘等命令交给它处理
        /// </summary>
        public static bool NTextControllerSelected
        {
            get { return _NTextControllerSelected; }
            set { _NTextControllerSelected = value; }
        }
    }
}
