/*
 * Keeps one TCP connection open and carries text messages, replies, orders and files over it as
 * length-prefixed bags. The constructor starts an asynchronous read loop. ReadComplete collects
 * the bytes, GetData cuts them into whole bags, and ProcessData reads each bag content as either a
 * protocol header or body data, using IsTitle and the header fields as state shared between calls.
 * Sending goes through SendString, or through per-chunk bag writes in SendFile, both guarded by
 * writeLock. Finished items are reported through events raised on the read-callback thread, and
 * errors close the socket and remove the object from ClientList.RemoteClients.
 */
using System;
using System.Net;
using System.IO;
using System.Net.Sockets;
using SocketLibrary;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace SocketLibrary
{
    public class SocketInfo
    {
        //缓冲区长度
        private const int BufferSize = 1024 * 10;
        /// <summary>
        /// Parsed header of the item now being received; it is replaced each time ProcessData reads
        /// a header, and its SendType decides how later body bags are handled.
        /// </summary>
        private ProtocolHelper helper;
        private Protocol protocol;
        private TcpClient fclient;                  // 客户端
        private NetworkStream streamToClient;       // 当前客户端的网络流
        private byte[] buffer;                      // 当前数据块
        /// <summary>
        /// Framing scratch used only by GetData: Len is the length prefix just read, Full holds the
        /// bytes waiting to be framed and All holds one complete bag with its 4-byte prefix.
        /// </summary>
        private int Len;                            //解包后包的真实数据
        private byte[] Full;                        // 全包数据
        private byte[] All;                        // 全包数据
        /// <summary>
        /// SendString holds it across every slice of one bag and SendFile holds it for each chunk
        /// bag, so the bytes of two bags never mix on the stream.
        /// </summary>
        private object writeLock = new object();    // 发送锁：数据包不可交错写入

        /// <summary>
        /// Each event wraps a private delegate field; ProcessData raises the receive events from
        /// the read-callback thread, while SendFile raises OnSendReplyEnd from its sending thread.
        /// </summary>
        public event ReceiverProgressHandler OnProgress                     // 接收进度信息
        {
            add
            {
                fOnProgress += value;
            }
            remove
            {
                fOnProgress -= value;
            }
        }

        public event SendReplyHandler OnSendReplyEnd                     // 完成文件发送时通知主线程
        {
            add
            {
                fOnSendReplyEnd += value;
            }
            remove
            {
                fOnSendReplyEnd -= value;
            }
        }


        public event ReceiverReplyHandler OnReceiverReplyEnd                // 完成回复接收时通知主线程
        {
            add
            {
                fOnReceiverReplyEnd += value;
            }
            remove
            {
                fOnReceiverReplyEnd -= value;
            }
        }

        public event ReceiverMessageHandler OnReceiverMessageEnd                // 完成消息接收时通知主线程
        {
            add
            {
                fOnReceiverMessageEnd += value;
            }
            remove
            {
                fOnReceiverMessageEnd -= value;
            }
        }

        public event ReceiverOrderHandler OnReceiverOrderEnd
        {
            add
            {
                fOnReceiverOrderEnd += value;
            }
            remove
            {
                fOnReceiverOrderEnd -= value;
            }
        }

        public event ReceiverFileHandler OnReceiverFileEnd                // 完成文件接收时通知主线程
        {
            add
            {
                fOnReceiverFileEnd += value;
            }
            remove
            {
                fOnReceiverFileEnd -= value;
            }
        }

        /// <summary>
        /// SendFile checks this before each chunk; setting it stops the current transfer and closes
        /// the socket.
        /// </summary>
        public bool IsEnd = false;

        /// <summary>
        /// Text collected from the body bags of a message, reply or order until its length equals
        /// fFileLength, then emptied.
        /// </summary>
        private string fRecvString = "";//接收数据字符串
        /// <summary>
        /// Bytes left over after the last whole bag, which GetData puts in front of the next read;
        /// null or empty means nothing is pending.
        /// </summary>
        private byte[] Temp = new byte[0];
        /// <summary>
        /// Absolute write offset in the file being received: it starts at the header's start index
        /// and grows with each chunk, so the file is complete once it reaches fFileLength.
        /// </summary>
        private long fStartFileIndex = 0;   // 接收文件起始位置
        private long fFileLength = 0;       // 接收文件的大小
        /// <summary>
        /// True while the next bag is expected to be a header; ProcessData clears it after a header
        /// and sets it again when a body is complete.
        /// </summary>
        private bool IsTitle = true;        // 是否是文件头 
        /// <summary>
        /// Both counts come from the header; the batch ends when fCurrentCount + 1 equals
        /// fFileCount, so the third of three files carries index 2.
        /// </summary>
        private int fFileCount = 0;          //共有文件的个数
        private int fCurrentCount = 0;       //当前第几个

        /// <summary>
        /// Setting this replaces the client only; the stream and the read loop started by the
        /// constructor keep using the original connection.
        /// </summary>
        public System.Net.Sockets.TcpClient client
        {
            get { return fclient; }
            set { fclient = value; }
        }

        string ip;
        /// <summary>
        /// Save paths of received files, each added once and passed as a whole to
        /// OnReceiverFileEnd; the list grows for the lifetime of the connection.
        /// </summary>
        ArrayList fFileNames = new ArrayList();

        private ReceiverProgressHandler fOnProgress = null;
        private SendReplyHandler fOnSendReplyEnd = null;
        private ReceiverReplyHandler fOnReceiverReplyEnd = null;
        private ReceiverMessageHandler fOnReceiverMessageEnd = null;
        private ReceiverOrderHandler fOnReceiverOrderEnd = null;
        private ReceiverFileHandler fOnReceiverFileEnd = null;


        //构造函数  
        public SocketInfo(TcpClient client)
        {
            fclient = client;

            // The remote address text is kept in ip and passed to SendingFileStateCollection while
            // files are being sent.
            IPEndPoint IPEnd = client.Client.RemoteEndPoint as IPEndPoint;

            ip = IPEnd.Address.ToString();

            streamToClient = client.GetStream();
            buffer = new byte[BufferSize];

            if (streamToClient == null)
                throw new Exception("Error001");
            //开始异步读取
            AsyncCallback callback = new AsyncCallback(ReadComplete);
            // Starts the read loop: ReadComplete finishes this read and issues the next one, so at
            // most one read is outstanding.
            streamToClient.BeginRead(buffer, 0, BufferSize, callback, null);
        }

        /// <summary>
        /// Encodes msg with the system default code page, wraps it into one bag and writes it in
        /// slices of at most BufferSize bytes, holding writeLock for the whole bag. Exceptions
        /// reach the caller, and Error001 marks a missing stream.
        /// </summary>
        public void SendString(string msg)
        {
            Bag b = new Bag();
            byte[] sends = System.Text.Encoding.Default.GetBytes(msg);
            sends = b.GetFullBag(sends);

            //根据缓存长度分组发送
            lock (writeLock)
            for (int point = 0; point < sends.Length; point += BufferSize)
            {
                if (streamToClient == null)
                    throw new Exception("Error001");
                //缓存大小: BufferSize
                //如果point处的数据块没到BufferSize,更新缓存大小
                if (sends.Length > BufferSize + point)
                {
                    // Example with a 25000-byte bag: it writes 10240 bytes at 0, another 10240 at
                    // 10240, then the remaining 4520 at 20480.
                    streamToClient.Write(sends, point, BufferSize);
                }
                else
                    streamToClient.Write(sends, point, sends.Length - point);
            }
        }
        /// <summary>
        /// 发送文本消息
        /// </summary>
        /// <param name="msg">消息文本</param>
        public void SendMessage(string msg, MessageType MessageType, string MarkID)
        {


            // Sends a header bag whose length field is msg.Length, a character count that the
            // receiver compares with its decoded string, and then the text bag. Any failure closes
            // the socket.
            try
            {
                #region send Protocol

                // On a disconnected client the call does nothing and returns quietly.
                if (!fclient.Connected || fclient.Client == null)
                    return;
                Protocol protocol = new Protocol(MessageType.ToString(), msg.Length.ToString(), "", "0", MarkID, "", "0", "0");
                SendString(protocol.ToString());

                #endregion

                #region send Message

                SendString(msg);

                // Pauses the calling thread for 100 ms after each message; when called from
                // ProcessData, this also delays the next read.
                System.Threading.Thread.Sleep(100);

                #endregion
            }
            catch (Exception err)
            {
                // Error001 failures come from a missing stream and close without a log entry; all
                // other failures are logged.
                CloseSocket();
                if (err.Message.ToString().IndexOf("Error001") == -1)
                {

                    Log log = new Log();
                    log.WriteLog("Send Messages：" + err.Message);
                }
            }
        }

        #region Send Files
        /// <summary>
        /// Returns at once and runs SendFile on a thread-pool thread through the delegate's
        /// BeginInvoke; completion is reported through OnSendReplyEnd.
        /// </summary>
        public void BeginSendFile(Dictionary<string, string> FilesInfo, string MarkID, string AsName)
        {
            SendPrams Q = new SendPrams(FilesInfo, MarkID, AsName);
            ParameterizedThreadStart a2 = new ParameterizedThreadStart(SendFile);
            a2.BeginInvoke(Q, null, null);
        }

        /// <summary>
        /// Unpacks the SendPrams built by BeginSendFile and calls the public overload.
        /// </summary>
        private void SendFile(object obj)
        {
            Dictionary<string, string> FilesInfo = ((SendPrams)obj).FilesInfo;
            string MarkID = ((SendPrams)obj).MarkID;
            string AsName = ((SendPrams)obj).AsName;
            SendFile(FilesInfo, MarkID, AsName);
        }
        /// <summary>
        /// 发送文件
        /// </summary>
        /// <param name="FilesInfo"></param>
        /// <param name="MarkID"></param>
        /// <param name="AsName"></param>
        public void SendFile(Dictionary<string, string> FilesInfo, string MarkID, string AsName)
        {
            // Sends each file in FilesInfo, whose keys are paths and whose values are starting
            // offsets as text: first one header bag, then the remaining bytes as bags of at most
            // BufferSize. The local buffer and protocol keep sending separate from the receive
            // state. An exception in any file leaves the loop, closes the socket and clears the
            // sending state.
            FileStream fs = null;
            int CurrentNum = 0;
            byte[] buffer;                          // 发送数据块，不可占用接收缓存
            Protocol protocol;                      // 发送协议，不可占用接收协议
            try
            {
                #region 某个文件发送失败不影响其他文件发送
                try
                {
                    if (!fclient.Connected || fclient.Client == null)
                        return;
                    // With no files, a single header with zero length and zero count is sent, and
                    // the receiver reports it at once as a finished batch.
                    if (FilesInfo.Count == 0)
                    {
                        protocol = new Protocol("File", "0", "", "0", MarkID, AsName, FilesInfo.Count.ToString(), CurrentNum.ToString());
                        SendString(protocol.ToString());
                    }
                    else
                    {
                        foreach (string filePath in FilesInfo.Keys)
                        {
                            string FileIndex = FilesInfo[filePath].ToString();
                            // When a key contains the marker at a position above 0, the file is
                            // read from the same directory under the name that starts 49
                            // characters after the marker's position.
                            int indexLength = filePath.IndexOf("_ebs_repeat_");
                            string SendFilePath = "";
                            // The name in the header comes from the original key, so the receiver
                            // saves under that name even when the bytes come from SendFilePath.
                            string fileName = Path.GetFileName(filePath);
                            if (indexLength > 0)
                            {
                                SendFilePath = Path.Combine(Path.GetDirectoryName(filePath), filePath.Substring(indexLength + 49));
                            }
                            else
                                SendFilePath = filePath;
                            #region Send File
                            // A missing file sends nothing but still uses up a CurrentNum value,
                            // so the numbers stay aligned with the key order.
                            if (!File.Exists(SendFilePath))
                            {
                                CurrentNum++;
                                continue;
                            }
                            fs = new FileStream(SendFilePath, FileMode.Open, FileAccess.Read);
                            // The length field is the whole file size and the start field is the
                            // resume offset, so the receiver stops after fs.Length minus that
                            // offset bytes.
                            protocol = new Protocol("File", fs.Length.ToString(), fileName, FileIndex, MarkID, AsName, FilesInfo.Count.ToString(), CurrentNum.ToString());
                            SendString(protocol.ToString());
                            long fSendedSize = 0;
                            Bag b = new Bag();
                            // Example: a 25000-byte file resumed at 10240 leaves 14760 bytes, sent
                            // as one 10240-byte chunk and one 4520-byte chunk.
                            long fileSize = fs.Length - long.Parse(FileIndex.ToString());
                            fs.Seek(long.Parse(FileIndex.ToString()), SeekOrigin.Begin);
                            // IsEnd is checked before each chunk, so a stop takes effect between
                            // chunks.
                            while (fSendedSize < fileSize)
                            {
                                //停止发送
                                if (IsEnd)
                                {
                                    Log log = new Log();
                                    log.WriteLog("Stop Sending");
                                    CloseSocket();
                                    return;
                                }

                                #region 保存发送信息(发送线程\IP\发送数量\)
                                // Before the first chunk the state is registered with zero bytes
                                // and the thread waits 1.5 s; state errors are ignored, so they
                                // never stop the transfer.
                                if (fSendedSize == 0)
                                {
                                    try
                                    {

                                        SendingFileStateCollection.Instance.TickState(fileName, ip, MarkID, AsName, fSendedSize, fileSize);
                                    }
                                    catch
                                    {
                                    }
                                    Thread.Sleep(1500);
                                }

                                // Each chunk is sized to at most BufferSize and wrapped into its
                                // own bag, so the receiver gets one ProcessData call per chunk.
                                if (fileSize > fSendedSize + BufferSize)
                                {
                                    buffer = new byte[BufferSize];
                                }
                                else
                                {
                                    buffer = new byte[fileSize - fSendedSize];
                                }

                                int readLen = fs.Read(buffer, 0, buffer.Length);
                                //发送
                                byte[] sends = b.GetFullBag(buffer);
                                lock (writeLock)
                                    streamToClient.Write(sends, 0, sends.Length);


                                fSendedSize += readLen;
                                try
                                {

                                    SendingFileStateCollection.Instance.TickState(fileName, ip, MarkID, AsName, fSendedSize, fileSize);
                                }
                                catch
                                {
                                }
                                #endregion
                            }

                            #region 清除发送信息
                            try
                            {
                                // Clears this file's state entry once all its chunks have been
                                // written.
                                SendingFileStateCollection.Instance.RemoveFile(fileName, MarkID);
                            }
                            catch
                            {
                            }
                            #endregion

                            #endregion
                            CurrentNum++;
                        }
                    }

                    // Raised once per batch after the last key, including an empty batch; it is
                    // not raised when IsEnd stops the transfer or when an exception occurs.
                    if (fOnSendReplyEnd != null)
                    {
                        fOnSendReplyEnd(AsName);
                    }
                }
                catch (Exception err)
                {
                    // Closes the socket; failures whose inner socket error code is 10054 end
                    // without a log entry.
                    CloseSocket();
                    if (err.InnerException != null)
                        if (err.InnerException is System.Net.Sockets.SocketException)
                            if (((System.Net.Sockets.SocketException)err.InnerException).ErrorCode.ToString() == "10054")
                                return;
                    Log log = new Log();
                    log.WriteLog("Send Files：" + err.Message);
                }
                #endregion
            }
            finally
            {
                #region 清除发送信息

                try
                {
                    // Clears all entries for MarkID on every exit path, including the early
                    // returns.
                    SendingFileStateCollection.Instance.RemoveFile(MarkID);
                }
                catch
                {
                }
                #endregion

                // Closes the stream held in fs if a file was opened.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();


                }
            }
        }
        #endregion

        /// <summary>
        /// Closes the socket and the client, drops the reference and removes this object from the
        /// shared client list; calling it again only repeats the list check.
        /// </summary>
        private void CloseSocket()
        {
            if (fclient != null)
            {
                if (fclient.Client != null)
                    fclient.Client.Close();
                if (fclient != null)
                    fclient.Close();
                fclient = null;
            }


            if (ClientList.RemoteClients.Contains(this))
                ClientList.RemoteClients.Remove(this);
        }

        #region Get Data
        /// <summary>
        /// 处理获取的所有字节流
        /// </summary>
        /// <param name="recvbuffer">包含所有需要的字节信息</param>
        private void ProcessData(byte[] recvbuffer)
        {
            // Handles one bag content. In header mode it parses the protocol text and stores its
            // lengths, offsets and counts. In body mode it appends text until the declared length
            // is reached, or writes a file chunk, and it goes back to header mode when the item is
            // complete. It runs on the read-callback thread, so the handlers raised here run there
            // too.
            if (IsTitle)
            {
                try
                {
                    // The header bag is decoded with the default code page and trimmed before it
                    // is parsed.
                    string Protocol = System.Text.Encoding.Default.GetString(recvbuffer).Trim();
                    IsTitle = false;
                    helper = new ProtocolHelper(Protocol);
                    this.protocol = helper.GetProtocol();
                    fFileLength = long.Parse(this.protocol.FileLength);
                    fStartFileIndex = long.Parse(this.protocol.FileStartIndex);
                    //mark ID
                    string MarkID = this.protocol.MarkID;
                    fFileCount = int.Parse(this.protocol.FileCount);
                    fCurrentCount = int.Parse(this.protocol.CurrentNum);

                    // A file header with zero count and zero length marks an empty batch and is
                    // reported as finished at once.
                    if (this.protocol.SendType == "File" && this.protocol.MarkID != "" && fFileCount == 0 && fFileLength == 0)
                    {
                        if (fOnReceiverFileEnd != null)
                        {
                            fOnReceiverFileEnd(fFileNames, this.protocol.AsName, this.protocol.MarkID);
                        }
                    }

                    // Every non-reply header with a MarkID gets a Process acknowledgement;
                    // acknowledgements go out as replies with an empty MarkID, so they never
                    // trigger another acknowledgement.
                    if (this.protocol.SendType != MessageType.Reply.ToString() && this.protocol.MarkID != "")
                    {
                        OrderInfos order = new OrderInfos("", OrderType.Process, MarkID);
                        SendMessage(order.ToString(), MessageType.Reply, "");
                    }

                }
                catch
                {
                    Log log = new Log();
                    log.WriteLog("An error occurred while processing the agreement, the agreement is not formatted correctly!");
                }
            }
            else
            {
                if (protocol.SendType == MessageType.Message.ToString())
                {
                    // Body bags of a message are appended until the decoded text length equals the
                    // length given in the header.
                    fRecvString += System.Text.Encoding.Default.GetString(recvbuffer);
                    //最后判断字符串
                    if (fRecvString.Length == fFileLength)
                    {
                        if (fOnReceiverMessageEnd != null)
                        {
                            string strIP = "";
                            string strPort = "";
                            string m_strClientIpAddress = "";
                            // The remote endpoint text is split at the first colon into address
                            // and port; if fclient is already closed, both stay empty.
                            if (fclient != null)
                            {
                                m_strClientIpAddress = fclient.Client.RemoteEndPoint.ToString();
                                strIP = m_strClientIpAddress.Substring(0, m_strClientIpAddress.IndexOf(':'));
                                strPort = m_strClientIpAddress.Substring(m_strClientIpAddress.IndexOf(':') + 1);
                            }
                            fOnReceiverMessageEnd(fRecvString, strIP, strPort);

                        }
                        // Going back to header mode and emptying the text prepares for the next
                        // item.
                        IsTitle = true;
                        fRecvString = "";
                    }
                }
                else if (protocol.SendType == MessageType.Reply.ToString())
                {
                    // Reply bodies are gathered the same way and passed to OnReceiverReplyEnd.
                    fRecvString += System.Text.Encoding.Default.GetString(recvbuffer);
                    if (fRecvString.Length == fFileLength)
                    {
                        if (fOnReceiverReplyEnd != null)
                        {
                            fOnReceiverReplyEnd(fRecvString);
                        }
                        IsTitle = true;
                        fRecvString = "";
                    }
                }
                else if (protocol.SendType == MessageType.Order.ToString())
                {
                    fRecvString += System.Text.Encoding.Default.GetString(recvbuffer);
                    if (fRecvString.Length == fFileLength)
                    {
                        if (fOnReceiverOrderEnd != null)
                        {
                            fOnReceiverOrderEnd(fRecvString);
                            // The Finished acknowledgement is sent only when an order handler is
                            // attached.
                            if (this.protocol.SendType != MessageType.Reply.ToString() && this.protocol.MarkID != "")
                            {
                                OrderInfos order = new OrderInfos("", OrderType.Finished, protocol.MarkID);
                                SendMessage(order.ToString(), MessageType.Reply, "");
                            }
                        }
                        IsTitle = true;
                        fRecvString = "";
                    }
                }
                else if (protocol.SendType.ToUpper() == "File".ToUpper())
                {
                    //生成文件下载信息文件

                    //定义文件目录
                    string path = Environment.CurrentDirectory.ToString() + "\\Project\\" + protocol.AsName;



                    string fileSavePath = Environment.CurrentDirectory.ToString() + "\\Project\\" + protocol.AsName + "\\" + protocol.FileName;
                    //定义文件信息记录文件目录
                    string FileInfoInIPath = Environment.CurrentDirectory.ToString() + "\\Project\\" + protocol.AsName + "\\" + protocol.MarkID + ".ini";

                    string baseFolder = Environment.CurrentDirectory.ToString() + "\\Project";

                    // The MarkID PlayerVersion moves the file, its ini and the base folder to the
                    // working directory itself.
                    if (protocol.MarkID.ToString() == "PlayerVersion")
                    {
                        path = Environment.CurrentDirectory.ToString() + "\\";
                        fileSavePath = Environment.CurrentDirectory.ToString() + "\\" + protocol.FileName;
                        FileInfoInIPath = Environment.CurrentDirectory.ToString() + "\\" + protocol.MarkID + ".ini";
                        baseFolder = Environment.CurrentDirectory.ToString();
                    }

                    //文件路径必须位于接收目录之内
                    if (!IsInsideFolder(baseFolder, path) || !IsInsideFolder(path, fileSavePath) || !IsInsideFolder(path, FileInfoInIPath))
                    {
                        // A path outside its folder is logged and the chunk is dropped, but the
                        // offset still advances, so header mode resumes after the declared length.
                        Log log = new Log();
                        log.WriteLog("Writing files：invalid file path " + protocol.AsName + "\\" + protocol.FileName);
                        fStartFileIndex += recvbuffer.Length;
                        if (fStartFileIndex >= fFileLength)
                        {
                            IsTitle = true;
                        }
                        return;
                    }

                    //检查是否存在文件目录
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    if (!fFileNames.Contains(fileSavePath))
                    {
                        fFileNames.Add(fileSavePath);
                    }
                    // Offset 0 means a fresh transfer: every .ini file in the folder and any old
                    // copy of the target are deleted before a new progress file is created; delete
                    // errors are logged and the transfer goes on.
                    if (fStartFileIndex == 0)
                    {
                        //第一次接收先删除以前的文件 已经下载信息文件
                        try
                        {

                            string[] fileList = System.IO.Directory.GetFiles(path, "*.ini");  //获取所有文件名称
                            foreach (string f in fileList)
                            {
                                System.IO.File.Delete(f);
                            }
                            if (File.Exists(fileSavePath))
                                File.Delete(fileSavePath);
                        }
                        catch (Exception err)
                        {
                            Log log = new Log();
                            log.WriteLog("Delete：" + err.Message);
                        }
                        //建立下载过程
                        FileDown.CreateFileInfoIni(FileInfoInIPath, protocol.MarkID);
                    }

                    //存储文件信息
                    try
                    {
                        // Each chunk opens the file in append mode, positions at fStartFileIndex
                        // and writes the whole bag content; a write error is logged and the offset
                        // is left unchanged.
                        FileStream sw = new FileStream(fileSavePath, FileMode.Append, FileAccess.Write);



                        //设置文件流起始位置,实现断点传输

                        sw.Seek(fStartFileIndex, SeekOrigin.Begin);
                        sw.Write(recvbuffer, 0, recvbuffer.Length);
                        sw.Close();
                        sw.Dispose();
                        // The offset advances by the content length, and progress is reported as
                        // the offset against the declared length.
                        fStartFileIndex += recvbuffer.Length;
                        if (fOnProgress != null)
                        {
                            fOnProgress(fStartFileIndex, fFileLength);
                        }
                    }
                    catch (Exception err)
                    {
                        Log log = new Log();
                        log.WriteLog("Writing files：" + err.Message);
                    }

                    // Reaching the declared length ends this file; only the last file of the batch
                    // raises the file-end event and sends a Finished acknowledgement.
                    if (fStartFileIndex >= fFileLength)
                    {
                        IsTitle = true;
                        if (fCurrentCount + 1 == fFileCount)
                        {
                            if (fOnProgress != null)
                            {
                                fOnProgress(fStartFileIndex, fFileLength);
                            }
                            if (fOnReceiverFileEnd != null)
                            {
                                fOnReceiverFileEnd(fFileNames, this.protocol.AsName, this.protocol.MarkID);
                            }

                            if (this.protocol.SendType != MessageType.Reply.ToString() && this.protocol.MarkID != "")
                            {
                                OrderInfos order = new OrderInfos("", OrderType.Finished, protocol.MarkID);
                                SendMessage(order.ToString(), MessageType.Reply, "");
                            }

                        }


                    }
                }
            }
        }

        /// <summary>
        /// Returns true when candidate resolves to folder or to a path beneath it, comparing full
        /// paths that end in a separator and ignoring case. Example: the folder C:\a\Project gives
        /// the root C:\a\Project\, so C:\a\Project\X passes, while C:\a\ProjectX fails because
        /// C:\a\ProjectX\ does not start with that root. Paths that cannot be resolved return
        /// false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string candidate)
        {
            try
            {
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(candidate).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取客户端发送数据
        /// </summary>
        /// <param name="sends">字节流</param>
        private void GetData(byte[] sends)
        {
            // Joins any leftover bytes with a new read and cuts out every complete bag, each a
            // 4-byte length followed by that many bytes, passing each bag content to ProcessData
            // in order. An incomplete tail, even a partial length prefix, is kept in Temp for the
            // next read.
            int CurrentPoint = 0;	    //标识接收到数据的位置
            int temp = 0;
            if (Temp != null && Temp.Length > 0)
            {
                Full = new byte[sends.Length + Temp.Length];
                Buffer.BlockCopy(Temp, 0, Full, 0, Temp.Length);
                Buffer.BlockCopy(sends, 0, Full, Temp.Length, sends.Length);
            }
            else
            {
                Full = sends;
            }

            while (true)
            {
                //包头(长度)不完整，继续等待接收
                if (Full.Length < 4) { Temp = Full; Full = null; break; }
                using (MemoryStream sends1 = new MemoryStream(Full))
                {
                    BinaryReader br = new BinaryReader(sends1);
                    // BinaryReader reads the prefix as a little-endian Int32.
                    Len = br.ReadInt32();
                    All = new byte[Len + 4];
                    //收到的是完整数据包
                    if (Full.Length >= Len + 4)
                    {
                        // Example: 3 leftover bytes plus a 10240-byte read give 10243 bytes; a
                        // prefix of 5000 makes a 5004-byte bag and leaves 5239 bytes for the next
                        // pass of the loop.
                        CurrentPoint = Len + 4;
                        //截取数据
                        Array.Copy(Full, 0, All, 0, CurrentPoint);
                        Bag bag = Bag.FromBytes(All);
                        //处理获取的报文
                        ProcessData(bag.Content);
                        //判断是否已传输完毕
                        temp = Full.Length - CurrentPoint;
                        // When nothing remains, both buffers are cleared; otherwise the remainder
                        // becomes Full for the next pass.
                        Temp = new byte[temp];
                        if (temp == 0)
                        {
                            Full = null;
                            Temp = null;
                            break;
                        }
                        if (temp > 0)
                            Array.Copy(Full, CurrentPoint, Temp, 0, temp);
                        Full = Temp;
                    }
                    else//收到的数据包不完整，继续等待接收
                    {
                        // There are too few bytes for the declared length, so everything is kept
                        // until more data arrives.
                        Temp = Full;
                        Full = null;
                        break;
                    }
                    br.Close();
                } //end using
            }//end while(true)			
        }

        #endregion

        /// <summary>
        /// Completes one asynchronous read, frames and processes the bytes, clears the buffer and
        /// starts the next read. Reading stops at the first failure; a read of 0 bytes, which means
        /// the peer closed the stream, and any EndRead error are both turned into Error001.
        /// </summary>
        private void ReadComplete(IAsyncResult ar)
        {
            int recvCount = 0;
            try
            {
                //真实接收数据长度

                try
                {
                    // EndRead runs under a lock on the stream object, the same lock held while the
                    // next BeginRead is issued.
                    if (streamToClient != null)
                        lock (streamToClient)
                        {
                            recvCount = streamToClient.EndRead(ar);  //获取读取的字节数
                        }

                }
                catch
                {
                    // The Error001 wrapper carries no inner exception, so these failures end
                    // quietly through the message check below.
                    throw new Exception("Error001");
                }

                if (recvCount == 0)
                    throw new Exception("Error001");


                //获取信息
                byte[] sends = new byte[recvCount];
                // Only the received bytes are copied out, because GetData may keep them in Temp
                // while the shared buffer is reused.
                Array.Copy(buffer, 0, sends, 0, recvCount);
                GetData(sends);
                //清空缓存区
                Array.Clear(buffer, 0, buffer.Length);


                //重新读取数据
                if (streamToClient == null)
                    throw new Exception("Error001");

                // The next read is issued only after GetData returns, so the processing of one
                // read finishes before the next read starts.
                lock (streamToClient)
                {
                    AsyncCallback callback = new AsyncCallback(ReadComplete);
                    streamToClient.BeginRead(buffer, 0, BufferSize, callback, null);
                }

            }
            catch (Exception err)
            {
                // Any failure closes the socket and disposes the stream; the checks below decide
                // whether to log.
                CloseSocket();
                if (streamToClient != null)
                    streamToClient.Dispose();

                // Expected endings are not logged: inner socket error 10054, a disposed object
                // seen directly, as the inner exception or through its localized message, and
                // Error001.
                if (err.InnerException != null)
                    if (err.InnerException is System.Net.Sockets.SocketException)
                        if (((System.Net.Sockets.SocketException)err.InnerException).ErrorCode.ToString() == "10054")
                            return;



                if (err.InnerException != null)
                {
                    if (err.InnerException is System.ObjectDisposedException)
                    {
                        return;
                    }
                }

                if (err is System.ObjectDisposedException)
                {
                    return;
                }

                if (err.Message.IndexOf("无法访问已释放的对象") != -1)
                    return;
                if (err.Message.ToString().IndexOf("Error001") == -1)
                {

                    Log log = new Log();
                    log.WriteLog("Read stream：" + err.Message);
                }
            }
        }
    }
}
