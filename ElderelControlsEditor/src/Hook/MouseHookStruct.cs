using System;

namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// Point must stay first: ActivateMouseHookProcess reads only this field, from the start of the
    /// hook's lParam.
    /// </summary>
    public struct MouseHookStruct
    {
        /// <summary>
        /// 鼠标指针的位置
        /// </summary>
        public POINT Point;

        /// <summary>
        /// 附加信息
        /// </summary>
        public uint MouseData;

        /// <summary>
        /// 是用来指定事件是否来自被注入的，并且是否用来提供东镇被改变的状态，如果此参数为非零则是来自与本身的进程，否则是来自外部进程注入的
        /// </summary>
        public uint Flags;

        /// <summary>
        /// 时间戳
        /// </summary>
        public uint Time;

        /// <summary>
        /// 该消息的其他信息
        /// </summary>
        public uint ExtraInfo;
    }
}
