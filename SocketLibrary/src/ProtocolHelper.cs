/*
 * Parses the XML text written by Protocol.ToString, or order text with Message, OrderType, MarkID
 * and Remark attributes, back into objects; each getter loads the document anew.
 */
using System.Xml;

namespace SocketLibrary
{
    /// <summary>
    /// 解析 "&lt;protocol&gt;&lt;Data ... /&gt;&lt;/protocol&gt;" 格式的协议文本
    /// </summary>
    public class ProtocolHelper
    {
        private readonly string fProtocol;

        public ProtocolHelper(string Protocol)
        {
            fProtocol = Protocol;
        }

        private XmlElement GetData()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(fProtocol);
            // Yields null when there is no protocol/Data element, and the getters then throw
            // NullReferenceException. Malformed text makes LoadXml throw XmlException.
            return (XmlElement)doc.SelectSingleNode("protocol/Data");
        }

        /// <summary>
        /// 传输头(Protocol.ToString 的文本)
        /// </summary>
        public Protocol GetProtocol()
        {
            XmlElement data = GetData();
            // An absent attribute reads as an empty string, not null.
            return new Protocol(data.GetAttribute("SendType"), data.GetAttribute("SendLength"), data.GetAttribute("FileName"), data.GetAttribute("FileStartIndex"),
                data.GetAttribute("MarkID"), data.GetAttribute("AsName"), data.GetAttribute("FileCount"), data.GetAttribute("CurrentNum"));
        }

        /// <summary>
        /// 指令(OrderInfos.ToString 的文本)
        /// </summary>
        public OrderInfos GetOrderProtocol()
        {
            XmlElement data = GetData();
            // OrderType must be a decimal integer; int.Parse throws on empty text, and the cast
            // accepts numbers outside the enum.
            return new OrderInfos(data.GetAttribute("Message"), (OrderType)int.Parse(data.GetAttribute("OrderType")), data.GetAttribute("MarkID"), data.GetAttribute("Remark"));
        }
    }
}
