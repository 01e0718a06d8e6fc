using System.Collections.Generic;
using System.Net.Sockets;

namespace SocketLibrary
{
    public static class ClientList
    {
        private static List<SocketInfo> fRemoteClients = new List<SocketInfo>();
        public static void AddClient(SocketInfo NewSocketInfo)
        {
            if (ClearOneClient(NewSocketInfo))
                fRemoteClients.Add(NewSocketInfo);
        }
        public static bool ClearOneClient(SocketInfo NewSocketInfo)
        {
            string ClientIP = "";
            if (NewSocketInfo.client != null)
                ClientIP = NewSocketInfo.client.Client.RemoteEndPoint.ToString();
            else
                return false;
            for (int i = fRemoteClients.Count - 1; i >= 0; i--)
            {
                if (fRemoteClients[i].client.Client.RemoteEndPoint.ToString() == ClientIP)
                {
                    if (fRemoteClients[i].client != null)
                    {
                        if (fRemoteClients[i].client.Client != null)
                            fRemoteClients[i].client.Client.Close();
                        fRemoteClients[i].client.Close();
                    }
                    fRemoteClients.RemoveAt(i);
                }
            }
            return true;
        }

        public static List<SocketInfo> RemoteClients
        {
            get { return fRemoteClients; }
            set { fRemoteClients = value; }
        }
    }
}
