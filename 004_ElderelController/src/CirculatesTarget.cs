using System;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器的响应目标。编辑器只在 (GetAegisTargets() &amp; 目标) == 目标 时启用控制器
    /// </summary>
    public static class CirculatesTarget
    {
        /// <summary>
        /// 目标，每个值占一位，可以组合
        /// </summary>
        [Flags]
        public enum ETarget
        {
            Unknow = 0,
            MaterialProject = 1 << 0,
            ProgrammeItems = 1 << 1,
            Windows = 1 << 2,
            Android = 1 << 3,
            Document = 1 << 4,
            Show = 1 << 5,
            View = 1 << 6,
            EditorView = 1 << 7,
            PlatformEdit = 1 << 8,
            ICONTimerDisplay = 1 << 9,
            PhotoShop = 1 << 10,
            Style = 1 << 11,
            Text = 1 << 12,
            FIELD_SINGLE = 1 << 13,
            FIELD_MULTIPLE = 1 << 14,
            无样式 = 1 << 15,
            图片 = 1 << 16,
            模版 = 1 << 17,
            操作_组件 = 1 << 18,
            操作_非文本 = 1 << 19,
            文字操作 = 1 << 20,
            表格样式 = 1 << 21,
            建筑块 = 1 << 22
        }
    }
}
