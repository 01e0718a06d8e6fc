namespace Elderel.Controller
{
    /// <summary>
    /// 组件显示模式。对话框和控制器对同一模式用了不同的名称，同一模式的名称取同一个值
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// 全屏：按编辑器大小显示
        /// </summary>
        FullScreen = 0,
        Full = FullScreen,
        FullPage = FullScreen,
        ActualPage = FullScreen,
        AutoFit = FullScreen,
        ORIGINAL = FullScreen,
        InsertMode = FullScreen,
        NomalDisplay = FullScreen,

        /// <summary>
        /// 自定义大小：按 DisplayZoom 显示
        /// </summary>
        Customize = 1,
        CustomSize = Customize,
        Custom = Customize,
        Zoom = Customize,
        Stretching = Customize,
        DisplayActualSize = Customize,

        /// <summary>
        /// 原始大小：按图片本身的大小显示
        /// </summary>
        OriginalSize = 2,
        ActualImage = OriginalSize,

        /// <summary>
        /// 自定义比例：按图片大小的百分比换算出的 DisplayZoom 显示
        /// </summary>
        Customscale = 3,
        Proportion = Customscale
    }
}
