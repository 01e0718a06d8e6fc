/*
 * Keeps one process-wide list of connected clients with at most one entry per remote endpoint
 * string. AddClient first runs ClearOneClient, which closes and drops any stored entry with the
 * same endpoint text as the newcomer, and then appends the newcomer.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace SocketLibrary
{
    public static class ClientList
    {
        private static List<SocketInfo> fRemoteClients = new List<SocketInfo>();
        public static void AddClient(SocketInfo NewSocketInfo)
        {
            // A false result means the new entry has no TcpClient, so it is not stored.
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
                if (EndPointOf(fRemoteClients[i]) == ClientIP)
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

        /// <summary>
        /// Returns null rather than throwing when the client, its socket or its endpoint is missing
        /// or disposed, so closed entries never match a live endpoint.
        /// </summary>
        internal static string EndPointOf(SocketInfo Info)
        {
            try
            {
                if (Info.client == null || Info.client.Client == null || Info.client.Client.RemoteEndPoint == null)
                    return null;
                return Info.client.Client.RemoteEndPoint.ToString();
            }
            catch (ObjectDisposedException) { return null; }
            catch (SocketException) { return null; }
        }

        public static List<SocketInfo> RemoteClients
        {
            get { return fRemoteClients; }
            set { fRemoteClients = value; }
        }
    }
}
