/*
 * Sends work to clients held in ClientList; SendOrder finds its target by remote IP address.
 */
using System;
using System.IO;
using SocketLibrary;

namespace SocketLibrary
{
    public static class SocketSend
    {
        public static void SendFile(string IP, string SourceFilePath,string MarkID, string AsName,string StartIndex,bool SortCon)
        {
            // A missing source file is logged, and the call returns.
            if (!File.Exists(SourceFilePath))
            {

                Log log = new Log();
                log.WriteLog("文件不存在：" + SourceFilePath + "发送失败！");
                return;
            }
        }

        public static void SendOrder( string IP, string Order, string TaskId)
        { 
            foreach (SocketInfo s in ClientList.RemoteClients)
            {

                string endPoint = ClientList.EndPointOf(s);
                if (endPoint != null && (endPoint == IP || endPoint.StartsWith(IP + ":", StringComparison.Ordinal) || endPoint.StartsWith("[" + IP + "]", StringComparison.Ordinal)))
                {
                    s.SendMessage(Order, MessageType.Order, TaskId);
                    // Only the first matching client receives the order.
                    break;
                }
            }
        }
    }
}
