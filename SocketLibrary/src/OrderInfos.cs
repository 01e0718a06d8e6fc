/*
 * Immutable order message holding the message, type, mark ID and remark; the three-argument
 * constructor uses an empty remark. ToString renders the values as one XML element for sending.
 */
using System;
using System.Security;

namespace SocketLibrary
{
    /// <summary>
    /// 指令信息：指令内容、指令类型、标识号(任务ID)、附加信息
    /// 文本格式 "&lt;protocol&gt;&lt;Data OrderType= Message= MarkID= Remark= /&gt;&lt;/protocol&gt;"，由 ProtocolHelper.GetOrderProtocol 解析
    /// </summary>
    public class OrderInfos
    {
        private readonly string fMessage;
        private readonly OrderType fOrderType;
        private readonly string fMarkID;
        private readonly string fRemark;

        public OrderInfos(string Message, OrderType OrderType, string MarkID)
            : this(Message, OrderType, MarkID, "")
        {
        }

        public OrderInfos(string Message, OrderType OrderType, string MarkID, string Remark)
        {
            fMessage = Message;
            fOrderType = OrderType;
            fMarkID = MarkID;
            fRemark = Remark;
        }

        public OrderType OrderType
        {
            get { return fOrderType; }
        }

        public string MarkID
        {
            get { return fMarkID; }
        }

        /// <summary>
        /// 指令类型以数值传送，两端按 OrderType 的固定数值对应
        /// </summary>
        public override string ToString()
        {
            // SecurityElement.Escape turns ampersands, angle brackets, quotes and apostrophes into
            // entities, so a message containing them still yields well-formed attributes.
            return String.Format("<protocol><Data OrderType=\"{0}\" Message=\"{1}\" MarkID=\"{2}\" Remark=\"{3}\" /></protocol>",
                (int)fOrderType, SecurityElement.Escape(fMessage), SecurityElement.Escape(fMarkID), SecurityElement.Escape(fRemark));
        }
    }
}
