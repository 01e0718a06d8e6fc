/*
 * Sends messages to a player over short-lived socket connections built with SocketLibrary, through
 * three flows. BeginSendOrder packs an order into an ArrayList and sends it on the caller's thread
 * over a fresh client that is closed afterwards. BeginSendMessage queues a player-version message
 * on the thread pool. BeginShortConSocket queues a file transfer whose replies come back through
 * Wapper events. The last two flows reuse the myClient field, and CloseSocket discards it after an
 * error or a CloseConnect reply. Each send first sets the thread's UI culture from the language
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Threading;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 短链接操作
    /// </summary>
    public class ShortConSocket
    {
        /// <summary>
        /// Connection shared by ShortConMessage, ShortConFile and the reply handler; it is reused
        /// while non-null, and CloseSocket clears it so the next send builds a new one.
        /// </summary>
        SocketLibrary.SocketClient myClient = null;
        private object lockObject = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ShortConSocket()
        {

        }

        /// <summary>
        /// 执行发送指令
        /// </summary>
        /// <param name="playerID">播放器ID</param>
        /// <param name="playerIP">播放器IP</param>
        /// <param name="playerPort">端口</param>
        /// <param name="args">参数列表</param>
        public void BeginSendOrder(string playerID, string playerIP, int playerPort, params object[] args)
        {
            // Layout read by ShortConOrder: [0] IP, [1] port, [2] player ID, then the args from
            // index 3 on.
            ArrayList ArrayListWeb = new ArrayList();
            ArrayListWeb.Add(playerIP);
            ArrayListWeb.Add(playerPort);
            ArrayListWeb.Add(playerID);
            for (int i = 0; i < args.Length; i++)
            {
                ArrayListWeb.Add(args[i]);
            }
            // Runs on the caller's thread; unlike the other Begin methods, nothing is queued to
            // the thread pool.
            ShortConOrder(ArrayListWeb);
        }
        /// <summary>
        /// 发送指令
        /// </summary>
        /// <param name="obj">播放器IP,端口,播放器ID,参数列表</param>
        public void ShortConOrder(object obj)
        {
            ArrayList ArrayListWeb = (ArrayList)obj;
            SocketLibrary.SocketClient myClientWeb = null;
            try
            {
                string playerIp = ArrayListWeb[0].ToString();
                int iPort = Convert.ToInt32(ArrayListWeb[1]);
                string playerID = ArrayListWeb[2].ToString();
                // Sets the UI culture from the "Language" setting on the current thread, which may
                // be a pool thread. A missing or unknown value gives zh-CN, as Global.GetLanguage
                // does.
                System.Threading.Thread.CurrentThread.CurrentUICulture = Global.Instance.GetLanguage();
                if (playerIp == "127.0.0.1")
                    myClientWeb = new SocketLibrary.SocketClient("127.0.0.1", 0, playerIp, iPort);
                else
                {

                    myClientWeb = new SocketLibrary.SocketClient(0, playerIp, iPort);
                }

                // Connects only when the underlying socket exists and isn't already connected.
                if (myClientWeb.Client.Client != null)
                {
                    if (!myClientWeb.Client.Connected)
                    {
                        myClientWeb.SocketConnect();
                    }
                }
                // The throw lands in the catch below, so a client without a Wapper ends with
                // nothing sent and the client closed in finally.
                if (myClientWeb.Wapper == null)
                    throw new Exception("WeiboMyClient.Wapper is null.");
                string message = "";
                // Index 3 is the first entry of BeginSendOrder's args. Only "Weibo" fills the
                // message, content and URL from indexes 4 to 6; any other value sends an empty
                // message.
                string webUserSendMessage = ArrayListWeb[3].ToString();
                string weiboContent = "";
                string weiboUrl = "";
                if (webUserSendMessage == "Weibo")
                {
                    // With "Initiative" the message goes out raw. Otherwise it is HTML-encoded,
                    // and "&nbsp;" is then turned back into a plain space.
                    if (ArrayListWeb.Count >= 8 && ((ArrayListWeb[7].ToString() == "Initiative")))
                    {
                        message = ArrayListWeb[4].ToString();
                    }
                    else
                    {
                        message = ArrayListWeb[4].ToString();
                        message = System.Web.HttpUtility.HtmlEncode(message);
                        message = message.Replace("&nbsp;", " ");
                    }
                    weiboContent = ArrayListWeb[5].ToString();
                    weiboUrl = ArrayListWeb[6].ToString();
                }
                lockObject = new object();
                lock (lockObject)
                {
                    // The order carries the message, the SendReceive type, index 3 and the kind
                    // name joined with the content and URL. It goes out as a SendList message
                    // tagged "Weibo".
                    SocketLibrary.OrderInfos orderinfos = new SocketLibrary.OrderInfos(message,SocketLibrary.OrderType.SendReceive, ArrayListWeb[3].ToString(), webUserSendMessage + weiboContent + weiboUrl);
                    myClientWeb.Wapper.SendMessage(orderinfos.ToString(), SocketLibrary.MessageType.SendList, "Weibo");

                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad argument list, is swallowed and the caller is not
                // told.
            }
            finally
            {
                // The local client is closed whether or not the order went out.
                if (myClientWeb != null)
                {
                    // Same close order as CloseSocket, but on the local client only; myClient is
                    // left untouched.
                    if (myClientWeb.Client != null)
                    {
                        if (myClientWeb.Client.Client != null)
                            myClientWeb.Client.Client.Close();
                        myClientWeb.Client.Close();
                    }
                    myClientWeb = null;
                }
            }
        }

        private void Wapper_OnSendOrderEnd(String order)
        {
        }

        /// <summary>
        /// 开启线程发送系统信息
        /// </summary>
        /// <param name="playerID">播放器ID</param>
        /// <param name="playerIP">播放器IP</param>
        /// <param name="playerPort">端口</param>
        public void BeginSendMessage(string playerID, string playerIP, int playerPort)
        {
            ArrayList ArrayListWeb = new ArrayList();
            ArrayListWeb.Add(playerIP);
            ArrayListWeb.Add(playerPort);
            ArrayListWeb.Add(playerID);
            // Queues the send so the caller doesn't wait; the list holds IP, port and player ID,
            // in the order BeginSendMessage(object) unpacks them.
            ThreadPool.QueueUserWorkItem(new WaitCallback(BeginSendMessage), ArrayListWeb);
        }
        /// <summary>
        /// 开启线程发送系统信息
        /// </summary>
        /// <param name="obj">播放器IP,端口,播放器ID</param>
        public void BeginSendMessage(object obj)
        {
            ArrayList ArrayListWeb = (ArrayList)obj;
            // The port is parsed back from text; this runs outside ShortConMessage's try, so a
            // failure here is not caught there.
            ShortConMessage(ArrayListWeb[0].ToString(), int.Parse(ArrayListWeb[1].ToString()), ArrayListWeb[2].ToString());
        }

        /// <summary>
        /// 发送系统消息
        /// </summary>
        /// <param name="playerIP">播放器IP</param>
        /// <param name="playerPort">端口</param>
        /// <param name="playerID">播放器ID</param>
        public void ShortConMessage(string playerIP, int playerPort, string playerID)
        {
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = Global.Instance.GetLanguage();
                // An existing client is reused as it is, even if it was made for a different IP or
                // port.
                if (myClient == null || myClient.Client == null)
                {
                    if (playerIP == "127.0.0.1")
                        myClient = new SocketLibrary.SocketClient("127.0.0.1", 0, playerIP, playerPort);
                    else
                    {
                        myClient = new SocketLibrary.SocketClient(0, playerIP, playerPort);
                       
                    }
                }
                if (myClient.Client.Client != null)
                    if (!myClient.Client.Connected)
                        myClient.SocketConnect();
                if (myClient.Wapper == null)
                    throw new Exception("");
                // Version report as XML with an empty player name and the fixed version text
                // "Latest Version"; updatetime uses DateChange's format.
                string updateVersion = "<PlayerVersion><Data PlayerID=\"{0}\" PlayerIP=\"{1}\"  PlayerName=\"{2}\"  PlayerPort=\"{3}\" PlayerVersion=\"{4}\" updatetime=\"{5}\"  /></PlayerVersion>";
                string versions = string.Format(updateVersion, playerID, playerIP, "", playerPort.ToString(), "Latest Version", Codes.DateChange.GetDate(System.DateTime.Now));
                // Sent as a SingleOrder with an empty tag; this flow attaches no reply handler.
                myClient.Wapper.SendMessage(versions, SocketLibrary.MessageType.SingleOrder, "");
            }
            catch (Exception ex)
            {
                //短连接发送系统消息异常时应先关闭连接
                CloseSocket();
                return;
            }

        }


        /// <summary>
        ///  开启线程发送文件信息
        /// </summary>
        /// <param name="playerIP">播放器IP</param>
        /// <param name="playerPort">端口</param>
        /// <param name="asName">as名称</param>
        /// <param name="filesInfo">发送文件信息</param>
        public void BeginShortConSocket(string playerIP, int playerPort, Dictionary<string, string> filesInfo, string markID, string asName, string serverIp)
        {
            ArrayList ArrayListWeb = new ArrayList();
            ArrayListWeb.Add(playerIP);
            ArrayListWeb.Add(playerPort);
            ArrayListWeb.Add(filesInfo);
            ArrayListWeb.Add(markID);
            ArrayListWeb.Add(asName);
            ArrayListWeb.Add(serverIp);
            // Queued on the thread pool; the list order must match the indexes BeginCreateProcess
            // reads: IP, port, files, mark ID, name, server IP.
            ThreadPool.QueueUserWorkItem(new WaitCallback(BeginCreateProcess), ArrayListWeb);
        }

        /// <summary>
        /// 开启线程发送文件信息
        /// </summary>
        /// <param name="obj">播放器IP,端口,as名称,发送文件信息</param>
        public void BeginCreateProcess(object obj)
        {
            ArrayList ArrayListWeb = (ArrayList)obj;
            // Item 2 is cast back to Dictionary<string, string> here, outside ShortConFile's try,
            // so a wrong type is not caught there.
            ShortConFile(ArrayListWeb[0].ToString(), int.Parse(ArrayListWeb[1].ToString()), (Dictionary<string, string>)ArrayListWeb[2], ArrayListWeb[3].ToString(), ArrayListWeb[4].ToString(), ArrayListWeb[5].ToString());
        }
        /// <summary>
        /// 发送短连接文件信息
        /// </summary>
        /// <param name="playerIP">播放器IP</param>
        /// <param name="playerPort">端口</param>
        /// <param name="asName">as名称</param>
        /// <param name="filesInfo">发送文件信息</param>
        public void ShortConFile(string playerIP, int playerPort, Dictionary<string, string> filesInfo, string markID, string asName, string serverIp)
        {
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = Global.Instance.GetLanguage();
                if (myClient == null || myClient.Client == null)
                {
                    // Loopback comes first. Otherwise a null or empty serverIp selects the
                    // three-argument constructor, and any other serverIp becomes the first
                    // argument of the four-argument one.
                    if (playerIP == "127.0.0.1")
                        myClient = new SocketLibrary.SocketClient("127.0.0.1", 0, playerIP, playerPort);
                    else if (serverIp == null || serverIp == string.Empty)
                    {
                        myClient = new SocketLibrary.SocketClient(0, playerIP, playerPort);
                    }
                    else
                        myClient = new SocketLibrary.SocketClient(serverIp, 0, playerIP, playerPort);
                }
                if (myClient.Client.Client != null)
                    if (!myClient.Client.Connected)
                        myClient.SocketConnect();
                if (myClient.Wapper == null)
                    throw new Exception("");
                //应用Socket组件中的 发送完成事件接口
                myClient.Wapper.OnSendReplyEnd += new SocketLibrary.SendReplyHandler(Wapper_OnSendReplyEnd);
                // Replies go to Wapper_OnReceiverReplyEnd, which can close the shared client when
                // a CloseConnect arrives.
                myClient.Wapper.OnReceiverReplyEnd += new SocketLibrary.ReceiverReplyHandler(Wapper_OnReceiverReplyEnd);
                //保存Wapper中的参数
                SocketLibrary.FileClientList.UpdateClients(playerIP + playerPort + asName, myClient.Wapper);
                //开始向播放器发送文件信息
                myClient.Wapper.BeginSendFile(filesInfo, markID, asName);
            }
            catch (Exception ex)
            {
                //短连接发送文件信息异常时应先关闭连接，以免出现内存泄露
                CloseSocket();
                return;
            }
        }


        /// <summary>
        /// 接收到回执并解析后触发：（WEB端）
        /// </summary>
        /// <param name="ReceiverReply">返回的回执</param>
        void Wapper_OnReceiverReplyEnd(string ReceiverReply)
        {
            // Parses the reply text into an OrderInfos; this runs outside the try, so a parse
            // error is not logged here.
            SocketLibrary.ProtocolHelper procHelper = new SocketLibrary.ProtocolHelper(ReceiverReply);
            SocketLibrary.OrderInfos orderinfos = procHelper.GetOrderProtocol();
            try
            {
                // Version and Weibo replies are not task updates; the raw text of every other
                // reply goes to TaskProcess.UpdateTaskState.
                if (orderinfos.MarkID != "PlayerVersion" && orderinfos.MarkID != "Weibo")
                {
                    TaskProcess.UpdateTaskState(ReceiverReply);
                }
            }
            catch (Exception ex)
            {
                SocketLibrary.Log log = new SocketLibrary.Log();
                log.WriteLog("ShortConSocket.Wapper_OnReceiverReplyEnd:" + ex.Message);
            }
            finally
            {
                // Runs even when the task update failed, so a CloseConnect reply always releases
                // the shared client.
                if (orderinfos.OrderType.ToString() == SocketLibrary.OrderType.CloseConnect.ToString())
                    CloseSocket();
            }
        }

        /// <summary>
        /// 关闭连接资源
        /// </summary>
        void CloseSocket()
        {

            // Closes the inner socket before the client wrapper, then clears myClient so the next
            // send builds a new client; when myClient is already null, nothing happens.
            if (myClient != null)
            {
                if (myClient.Client != null)
                {
                    if (myClient.Client.Client != null)
                        myClient.Client.Client.Close();
                    myClient.Client.Close();

                }
                myClient = null;
            }
        }

        /// <summary>
        /// 短连接发送文件并进行回执后会调用该方法：（Web端）
        /// </summary>
        /// <param name="Message">发送的消息</param>
        void Wapper_OnSendReplyEnd(string Message)
        {
        }
    }
}
