/*
 * Keeps one SocketInfo per key; registering a key again sets IsEnd on the previous entry before
 * replacing it, so only the newest one stays stored.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace SocketLibrary
{
    public static class FileClientList
    {
        private static Dictionary<string, SocketInfo> FileClients = new Dictionary<string, SocketInfo>();
        public static void UpdateClients(string Key, SocketInfo NewSocketInfo)
        {
            if (FileClients.ContainsKey(Key))
            {
                FileClients[Key].IsEnd = true;
                FileClients.Remove(Key);
            }
            FileClients.Add(Key, NewSocketInfo);
        }
    }
}
