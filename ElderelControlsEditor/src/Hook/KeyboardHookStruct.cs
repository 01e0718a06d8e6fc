using System;

namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// No StructLayout attribute is needed for field order, since C# structs default to sequential
    /// layout.
    /// </summary>
    public struct KeyboardHookStruct
    {
        /// <summary>
        /// 虚拟键值
        /// </summary>
        public uint VKCode;

        /// <summary>
        /// 硬件扫描码
        /// </summary>
        public uint ScanCode;

        /// <summary>
        /// 第一个标志
        /// </summary>
        public uint Flags;

        /// <summary>
        /// 时间戳
        /// </summary>
        public uint Time;

        /// <summary>
        /// 与键盘消息相关的信息
        /// </summary>
        public uint ExtraInfo;

    }
}
