/*
 * Declares the handler signatures that hand a client's SocketInfo to subscribers, and the numbered
 * kinds of transmitted content.
 */
namespace SocketLibrary
{
    public delegate void AcceptEventHandler(SocketInfo Client);

    public delegate void ConnectServerEventHandler(SocketInfo Client);

    /// <summary>
    /// 传输内容类型
    /// </summary>
    public enum MessageType
    {
        Message = 0,
        Order = 1,
        Reply = 2,
        SendList = 3,
        SingleOrder = 4,
    }
}
