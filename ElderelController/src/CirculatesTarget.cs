/*
 * Defines the bit flags that BaseController compares against its current target. Bits 0 to 3 are
 * the editor targets; every other named value sets its own bit, from 4 to 22, together with all
 * four editor bits.
 */
using System;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器的响应目标。编辑器只在 (GetAegisTargets() &amp; 目标) == 目标 时启用控制器
    /// </summary>
    public static class CirculatesTarget
    {
        /// <summary>
        /// 编辑器的目标 MaterialProject、ProgrammeItems、Windows、Android 的位。每种控制器目标都含这些位，
        /// 所以在编辑器的任一目标下都被响应
        /// </summary>
        private const int EditorTargets = 1 << 0 | 1 << 1 | 1 << 2 | 1 << 3;

        /// <summary>
        /// 目标：编辑器的目标各占一位；控制器目标各占一位并含编辑器目标的位，可以组合
        /// </summary>
        [Flags]
        public enum ETarget
        {
            Unknow = 0,
            MaterialProject = 1 << 0,
            ProgrammeItems = 1 << 1,
            Windows = 1 << 2,
            Android = 1 << 3,
            /// <summary>
            /// Document is 16 + 15 = 31. Combining Document with Text gives bits 0-4 and 12; a
            /// controller that returns that set is enabled for either of the two and for any single
            /// editor target, since each of those bit sets lies inside it.
            /// </summary>
            Document = 1 << 4 | EditorTargets,
            Show = 1 << 5 | EditorTargets,
            View = 1 << 6 | EditorTargets,
            EditorView = 1 << 7 | EditorTargets,
            PlatformEdit = 1 << 8 | EditorTargets,
            ICONTimerDisplay = 1 << 9 | EditorTargets,
            PhotoShop = 1 << 10 | EditorTargets,
            Style = 1 << 11 | EditorTargets,
            Text = 1 << 12 | EditorTargets,
            FIELD_SINGLE = 1 << 13 | EditorTargets,
            FIELD_MULTIPLE = 1 << 14 | EditorTargets,
            无样式 = 1 << 15 | EditorTargets,
            图片 = 1 << 16 | EditorTargets,
            模版 = 1 << 17 | EditorTargets,
            操作_组件 = 1 << 18 | EditorTargets,
            操作_非文本 = 1 << 19 | EditorTargets,
            文字操作 = 1 << 20 | EditorTargets,
            表格样式 = 1 << 21 | EditorTargets,
            建筑块 = 1 << 22 | EditorTargets
        }
    }
}
