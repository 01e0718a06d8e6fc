/*
 * Drives player tasks against the local SQLite store. It reads pending tasks for a player address,
 * turns task parameters into order strings or file transfer lists, and hands them to the socket
 * library to send. UpdateTaskState handles what comes back: it writes the status a player reports
 * into EB_TASK, and when a Release task reports Delete, it stamps finish times on the release
 * detail row and its parent release row. Both ProcessTaskFile overloads get the project, zip,
 * video list, address and port for a task from GetTaskFileParam; the second overload uses the file
 * sizes a player reports to leave out files it already holds. ProcessUpDateOherDataForWeiboTask
 * pushes Weibo settings or content to players, and every method shares the static Sqlite block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Elderel.SqliteData;
using System.Data;
using System.Windows.Forms;
using System.IO;
using SocketLibrary;
using Elderel.ResourceLib;
using Elderel.Core.Facade;
using Elderel.Core.Command.Codes;

namespace Elderel.Core.Command
{
    public class TaskProcess
    {
        /// <summary>
        /// Single connection block shared by every static method in this class; all queries and
        /// updates here go through it.
        /// </summary>
        public static SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");

        /// <summary>
        /// Doubles single quotes so a value can sit inside the quoted literals of the formatted SQL
        /// below; null passes through as null, which string.Format renders as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static void UpdateMonitorPic(string NamePath)
        {
            // The player ID is the file name without its extension, so a path ending in P001.jpg
            // updates the row whose PYE_PY_ID is 'P001'.
            string playerID = Path.GetFileNameWithoutExtension(NamePath);

            FileStream fs = null;
            byte[] Image = null;
            // Any exception from opening, reading or the update is caught and ignored; the finally
            // block still closes the stream.
            try
            {
                // The whole file is read into memory with one Read call sized to the stream
                // length.
                fs = new FileStream(NamePath, FileMode.Open, FileAccess.Read);
                Image = new byte[fs.Length];
                fs.Read(Image, 0, Image.Length);

                string sql = string.Format("UPDATE EB_PLAYEREX SET PYE_IMG={0} WHERE PYE_PY_ID='{1}'", "@p", EscapeSql(playerID));
                // Only an existing EB_PLAYEREX row is updated; unlike UpdateMonirorImage, no row
                // is inserted when the player has none yet.
                Sqlite.ExecuteBinaryQuery(sql, "@img", Image);
            }
            catch
            {
            }
            finally
            {
                if (fs != null) fs.Close();
                Image = null;
            }
        }

        public static void UpdateMonirorImage(string PlayerID,byte[] FileByte)
        {
            // Looks for an existing EB_PLAYEREX row first so that the binary update below has a
            // row to write to.
            string sql = string.Format("SELECT PYE_PY_ID FROM EB_PLAYEREX WHERE PYE_PY_ID='{0}'", EscapeSql(PlayerID));

            object lResult = Sqlite.ExecuteScalar(sql);
            if (lResult == null || string.IsNullOrEmpty(lResult.ToString()))
            {
                // A new row starts with PYE_IsScreen and PYE_ISTOP set to 1 and a creation time
                // formatted as yyyy-MM-dd HH:mm:ss.
                sql = string.Format("INSERT INTO EB_PLAYEREX (PYE_PY_ID,PYE_IsScreen,PYE_ISTOP,PYE_CREATE_DATE) VALUES('{0}', 1, 1, '{1}')", EscapeSql(PlayerID),DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                Sqlite.ExecuteNonQuery(sql);
            }

            sql = string.Format("UPDATE EB_PLAYEREX SET PYE_IMG={0} WHERE PYE_PY_ID='{1}'", "@p", EscapeSql(PlayerID));
            Sqlite.ExecuteBinaryQuery(sql, "@img", FileByte);
        }

        /// <summary>
        /// Returns every V_TASK_IP row for the given player address; ProcessOnProjectTask splits
        /// these rows by TK_TYPE.
        /// </summary>
        public static DataSet GetTask(string ClientIP)
        {
            return Sqlite.ExecuteDateSet(string.Format("select * from V_TASK_IP where PY_IP='{0}'", EscapeSql(ClientIP)));
        }

        public static void UpdateTaskState(string Protocol)
        {
            // Parses the protocol text a player sent back; an empty MarkID means the reply is tied
            // to no task and is ignored.
            SocketLibrary.ProtocolHelper ph = new ProtocolHelper(Protocol);
            OrderInfos orderInfo = ph.GetOrderProtocol();
            if (orderInfo.MarkID == "") return;

            string query = string.Format("SELECT * FROM EB_TASK where TK_ID='{0}'",EscapeSql(orderInfo.MarkID));
            DataSet ds = Sqlite.ExecuteDateSet(query);

            // Assumes the task row exists; its type is read and the reported order type becomes
            // the new TK_STATUS before the row is saved.
            string taskType = ds.Tables[0].Rows[0]["TK_TYPE"].ToString(); 
            ds.Tables[0].Rows[0]["TK_STATUS"] = orderInfo.OrderType;
            ds.Tables[0].Rows[0]["TK_UPDATE_DATE"] = DateChange.GetDate(DateTime.Now);

            // For release tasks TK_NOTE holds the release detail ID that ProjectSended looks up as
            // PRD_ID.
            string note = ds.Tables[0].Rows[0]["TK_NOTE"].ToString();
            Sqlite.UpdateDataset(ds,query);

            // Only a Release task reporting Delete leads to the finish-time stamping in
            // ProjectSended.
            if (taskType == "Release" && orderInfo.OrderType == OrderType.Delete)
            {                
                ProjectSended(orderInfo.MarkID, note);
            }
        }

        /// <summary>
        /// 节目发送成功处理函数
        /// </summary>
        /// <param name="taskId">任务ID</param>
        /// <param name="guid">备注</param>
        private static void ProjectSended(string taskId, string guid)
        {
            // One timestamp is shared so the detail row and its parent release row get the same
            // finish time.
            string finishTime = DateChange.GetDate(DateTime.Now);

            string query = string.Format("SELECT * FROM EB_PROJECT_RELEASE_DETAIL WHERE PRD_ID='{0}'", guid);
            DataSet dsDetail = Sqlite.ExecuteDateSet(query);
            dsDetail.Tables[0].Rows[0]["PRD_FINISH_TIME"] = finishTime;

            // PRD_PR_ID links the detail row to its EB_PROJECT_RELEASE parent, which is updated
            // next; both lookups assume a matching row exists.
            string projectReleaseID = dsDetail.Tables[0].Rows[0]["PRD_PR_ID"].ToString();
            Sqlite.UpdateDataset(dsDetail, query);

            query = string.Format("SELECT * FROM EB_PROJECT_RELEASE WHERE PR_ID = '{0}'", projectReleaseID);
            DataSet dsRelease = Sqlite.ExecuteDateSet(query);
            dsRelease.Tables[0].Rows[0]["PR_FINISH_TIME"] = finishTime;

            Sqlite.UpdateDataset(dsRelease, query);
        }

        /// <summary>
        ///发送任务中文件
        /// </summary>
        public static bool ProcessTaskFile(string TaskID)
        {
            // GetTaskFileParam fills only the values whose parameters exist, so any it does not
            // find stay empty here.
            string ProjectId = "", ZipName = "",  TaskIP = "", AsName = "",VideoList="",ServerIp="";
            int TaskPort = 0;
            GetTaskFileParam(TaskID, ref TaskPort, ref ProjectId, ref ZipName, ref TaskIP, ref AsName, ref VideoList, ref ServerIp);

            ArrayList array = new ArrayList();
            // VideoList is '*'-separated and duplicates are dropped, so 'a.mp4*b.mp4*a.mp4' yields
            // a.mp4 and b.mp4, with the zip path added after them.
            if (VideoList.Trim() != "")
            {
                string[] strfile = VideoList.Split('*');
                foreach (string file in strfile)
                {
                    if (!array.Contains(file))
                    {
                        array.Add(file);
                    }
                }             
            }

            ///主节目文件
            array.Add(Application.StartupPath + @"\Project\ZipProjectPage\" + ProjectId + @"\" + ZipName);

            // Every file is queued with "0", the same value the resume overload gives to files the
            // player did not report.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string dtype in array)
            {
                dic.Add(dtype, "0");
            }

            
            try
            {
                // A stored port of zero or less falls back to the port returned by
                // Port.GetClienServerPort.
                if (TaskPort <= 0)
                {
                    TaskPort = Port.GetClienServerPort();
                }
                ShortConSocket cs = new ShortConSocket();
                // The file map, task ID, project name and server IP are handed to the
                // short-connection socket to start the send.
                cs.BeginShortConSocket(TaskIP, TaskPort, dic, TaskID, AsName, ServerIp);
                return true;  
            }
            catch (Exception ex)
            {
                // A failure to start the send is logged with the publish tip text, and true is
                // still returned, so the result is the same either way.
                Log log = new Log();
                log.WriteLog(Resource.tipsContentPublish + " " + ex.Message);
                return true; 
            }           
        }

        /// <summary>
        /// strFilesInfo lists what the player already holds as 'name*length' entries joined by '|';
        /// an empty string falls back to the full-send overload.
        /// </summary>
        public static void ProcessTaskFile(string TaskID,string strFilesInfo)
        {
            if (strFilesInfo != "")
            {
                string ProjectId = "", ZipName = "", TaskIP = "", AsName = "", VideoList = "", ServerIp = "";
                int TaskPort = 0;
                GetTaskFileParam(TaskID, ref TaskPort, ref ProjectId, ref ZipName, ref TaskIP, ref AsName, ref VideoList, ref ServerIp);

                // Example: with VideoList 'C:\v\a.mp4*C:\v\b.mp4' and strFilesInfo
                // 'a.mp4*1200|x.jpg*50', a.mp4 matches C:\v\a.mp4, while x.jpg is skipped because
                // no queued path has that name.
                string[] stfsInfo = strFilesInfo.Split('|');

                Dictionary<string,string> dic = new Dictionary<string,string>();
                ArrayList array = new ArrayList();

                // Unlike the full-send overload, duplicates are kept here.
                foreach (string PathVideo in VideoList.Split('*'))
                {
                    // Blank entries are left out, so a trailing '*' in VideoList adds no empty
                    // path.
                    if (PathVideo.Trim() != "") array.Add(PathVideo);
                }

                array.Add(Application.StartupPath + @"\Project\ZipProjectPage\" + ProjectId + @"\" + ZipName);

                foreach (string stfInfo in stfsInfo)
                {
                    // The part before '*' is the bare file name the player reported.
                    string filename = stfInfo.Split('*')[0].ToString();
                    bool matched = false;
                    // Maps the reported bare file name back to its full local path. Each path is
                    // removed once it matches, so the loop below only sees files the terminal did
                    // not report.
                    foreach (object array_obj in array)
                    {
                        if (filename == Path.GetFileName(array_obj.ToString()))
                        {
                            filename = array_obj.ToString();
                            array.Remove(array_obj);
                            matched = true;
                            // The break right after Remove also stops the foreach from going on
                            // over an ArrayList it has just changed, which would throw.
                            break;
                        }
                    }
                    if (!matched)
                    {
                        continue;
                    }
                    string length = stfInfo.Split('*')[1].ToString();
                    // A file whose local size equals the reported length is left out; in the
                    // example, C:\v\a.mp4 is skipped if it is 1200 bytes, and otherwise it is
                    // queued with "1200".
                    System.IO.FileInfo file = new FileInfo(filename);
                    // Names that match no known path are skipped above. A missing file makes
                    // Length throw.
                    if (file.Length == long.Parse(length))
                    {
                        continue;
                    }
                    // A size mismatch queues the full local path with the reported length as its
                    // value.
                    dic.Add(filename, length);
                }

                // Paths the player did not report are still in array and are queued with "0"; in
                // the example these are C:\v\b.mp4 and the zip.
                foreach (string arry in array)
                {
                    if (!dic.ContainsKey(arry))
                    {
                        dic.Add(arry, "0");
                    }
                }

                // Same port fallback as in the full-send overload.
                if (TaskPort <= 0)
                {
                    TaskPort = Port.GetClienServerPort();
                }

                ShortConSocket scs = new ShortConSocket();
                // Unlike the full-send overload, exceptions from starting the send are not caught
                // here and reach the caller.
                scs.BeginShortConSocket(TaskIP, TaskPort, dic, TaskID, AsName, ServerIp);           
            }
            else
            {
                ProcessTaskFile(TaskID);
            }
        }

        /// <summary>
        /// Fills the ref parameters from EB_TASK_PARAM name/value rows and from V_TASK_ALL; names
        /// other than the four listed are ignored, and a repeated name keeps its last value.
        /// </summary>
        private static void GetTaskFileParam(string TaskID, ref int TaskPort, ref string ProjectId, ref string ZipName,ref string TaskIP, ref string AsName, ref string VideoList, ref string serverIp)
        {
            DataSet Ds = Sqlite.ExecuteDateSet("select * from EB_TASK_PARAM where TKP_TK_ID='" + EscapeSql(TaskID) + "'");
            foreach (DataRow row in Ds.Tables[0].Rows)
            {
                if (row["TKP_NAME"].ToString() == "ProjectId")
                {
                    ProjectId = row["TKP_VALUE"].ToString();
                }
                else if (row["TKP_NAME"].ToString() == "ZipFileName")
                {
                    ZipName = row["TKP_VALUE"].ToString();
                }
                else if (row["TKP_NAME"].ToString() == "ProjectName")
                {
                    AsName = row["TKP_VALUE"].ToString();
                }
                else if (row["TKP_NAME"].ToString() == "VideoList")
                {
                    VideoList = row["TKP_VALUE"].ToString();
                }
            }

            // The player IP and port lookups assume the task appears in V_TASK_ALL.
            string sql = string.Format("select PY_IP from V_TASK_ALL where TK_ID='{0}'", EscapeSql(TaskID));

            TaskIP = Sqlite.ExecuteScalar(sql).ToString();

            // The server IP is taken only if the player's status changed within the last ten
            // seconds; otherwise serverIp keeps the caller's value, which both callers pass as an
            // empty string.
            sql = string.Format("select PY_SERVERIP from V_TASK_ALL where TK_ID='{0}' AND PY_STATUS_CHANGE_TIME > '{1}'", EscapeSql(TaskID), DateChange.GetDate(DateTime.Now.AddSeconds(-10d)));

            object objServerIP = Sqlite.ExecuteScalar(sql);

            if (objServerIP != null) serverIp = objServerIP.ToString();

            sql = string.Format("select PY_PORT from V_TASK_ALL where TK_ID='{0}'", EscapeSql(TaskID));

            // PY_PORT must parse as an integer; callers replace a value of zero or less.
            TaskPort = int.Parse(Sqlite.ExecuteScalar(sql).ToString());

        }  

        /// <summary>
        /// Sends one order built from all of the task's parameter values to the player's IP, and
        /// returns true once SendOrder returns.
        /// </summary>
        public static bool ProcessTaskOrder(string TaskID, OrderType orderType)
        {
            DataRow drTask = Sqlite.ExecuteDataRow(string.Format("select * from V_TASK_IP where TK_ID='{0}'", EscapeSql(TaskID)));
            DataSet ds = Sqlite.ExecuteDateSet("select * from EB_TASK_PARAM where TKP_TK_ID='" + EscapeSql(TaskID) + "'");

            string paramvalue = "";
            foreach (DataRow row1 in ds.Tables[0].Rows)
            {
                // Each value is prepended, so rows A, B, C build 'C,B,A,' and the trim below gives
                // 'C,B,A'.
                paramvalue = row1["TKP_VALUE"].ToString() + "," + paramvalue;
            }
            // Removes the trailing comma left by the last prepend; with no rows the string stays
            // empty.
            if (paramvalue != "") { paramvalue = paramvalue.Substring(0, paramvalue.Length - 1); }

            OrderInfos oi = new OrderInfos(paramvalue, orderType, TaskID);
            SocketLibrary.SocketSend.SendOrder(drTask["PY_IP"].ToString(), oi.ToString(),TaskID);
            return true;
        }

        public static void ProcessOnProjectTask(string PY_IP)
        {
            // Expects 'host:port' text; only the part before the first ':' selects tasks, and a
            // value without ':' makes Substring throw.
            string playerip = PY_IP.Substring(0, PY_IP.IndexOf(':'));
            string playerPort = PY_IP.Substring(PY_IP.IndexOf(':') + 1);
            DataSet AllDateSet = GetTask(playerip);
            DataSet ds;

            // Restart and Close tasks are handled apart: every other task is sent now, while those
            // two are only marked finished below.
            DataRow[] views = AllDateSet.Tables[0].Select("TK_TYPE <> 'RestartComputer' AND TK_TYPE <> 'Close'");

            if (views != null && views.Length > 0)
            {
                foreach (DataRow row in views)
                {
                    string ID = row["TK_ID"].ToString();
                    string playerip1 = row["PY_IP"].ToString();
                    // Image tasks go out as file transfers; every other type is sent as an order
                    // whose parameters are joined the same way as in ProcessTaskOrder.
                    if (row["TK_TYPE"].ToString() == OrderType.Image.ToString())
                    {
                        //发布图片任务
                        ProcessTaskFile(ID);
                    }
                    else
                    {
                        ds = Sqlite.ExecuteDateSet("select * from EB_TASK_PARAM where TKP_TK_ID='" + ID + "'");
                        string paramvalue = "";
                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            paramvalue = row1["TKP_VALUE"].ToString() + "," + paramvalue;
                        }
                        if (paramvalue != "") { paramvalue = paramvalue.Substring(0, paramvalue.Length - 1); }

                        // The TK_TYPE text is mapped back to an OrderType to build the order
                        // string.
                        OrderType od = GetOrderType.GetOrderTypeForString(row["TK_TYPE"].ToString());
                        OrderInfos oi = new OrderInfos(paramvalue, od, ID);
                        SocketLibrary.SocketSend.SendOrder(playerip1, oi.ToString(),ID);
                    }
                }
            }

            // RestartComputer and Close tasks are not sent; each is set to Finished through the
            // CloseOrRestart command.
            DataRow[] views1 = AllDateSet.Tables[0].Select("TK_TYPE = 'RestartComputer' OR TK_TYPE = 'Close'");
            if (views1 != null && views1.Length > 0)
            {
                foreach (DataRow row in views1)
                {
                    string ID = row["TK_ID"].ToString();                    
                    string sql = string.Format("UPDATE EB_TASK SET TK_STATUS='Finished' WHERE TK_ID='{0}'", ID);
                    DataSetUtil.Instance().Execute(new object[] { "CloseOrRestart", sql });
                }
            }
        }

        /// <summary>
        /// 微博任务中更新数据综合服务
        /// </summary>
        public static void ProcessUpDateOherDataForWeiboTask(Dictionary<string, object> Request)
        {
            // Request must contain TaskType; only UpdateData with MarkID 'Weibo' and a SendType
            // key is acted on, and other combinations return without effect.
            string taskType = Request["TaskType"].ToString();
            switch(taskType)
            {
                case "UpdateData":
                    if (Request.ContainsKey("MarkID")&&Request["MarkID"].ToString()=="Weibo")
                    {
                        if (Request.ContainsKey("SendType"))
                        {
                            switch (Request["SendType"].ToString())
                            {
                                ///被动推送
                                case "Passive":
                                    // Info is '|'-separated with the port at index 1 and the IP at
                                    // index 2, so 'x|9000|host' gives port 9000 and IP 'host'.
                                    int port = Convert.ToInt32(Request["Info"].ToString().Split('|')[1].ToString());
                                    string ip = Request["Info"].ToString().Split('|')[2].ToString();

                                    string strSQL = string.Format("SELECT * FROM SYS_XML_SETUP WHERE SM_TYPE = 'Weibo' ");

                                    string childSQL = "SELECT * FROM SYS_XML_SETUP_DETAIL WHERE SMD_TYPE = 'Weibo' AND  SMD_SM_ID='{0}' AND SMD_KEY IN ('Topics','Users') ";

                                    DataSet topDs = null, childDs=null;
                                    topDs = Sqlite.ExecuteDateSet(strSQL);

                                    // Sends one order per Weibo setup row, carrying its XML and
                                    // its first Topics or Users detail row; a setup row with no
                                    // such detail makes Rows[0] throw, and this branch does not
                                    // catch it.
                                    foreach (DataRow row in topDs.Tables[0].Rows)
                                    {
                                        string SM_TYPE = row["SM_TYPE"].ToString();
                                        string SM_XML_DATA = row["SM_XML_DATA"].ToString();
                                        childDs = Sqlite.ExecuteDateSet(string.Format(childSQL, row["SM_ID"].ToString()));

                                        string SMD_KEY = childDs.Tables[0].Rows[0]["SMD_KEY"].ToString();
                                        string SMD_DATA = childDs.Tables[0].Rows[0]["SMD_DATA"].ToString();
                                        //发送命令
                                        ShortConSocket scs = new ShortConSocket();
                                        scs.BeginSendOrder("",ip, port, new object[] {Request["MarkID"].ToString(), SM_XML_DATA ,SMD_KEY,SMD_DATA});
                                    }

                                    break;
                                    ///应用的终端
                                case "Initiative":
                                    // Any exception in this branch is caught and ignored.
                                    try
                                    {
                                        DataSet dsWeiboTask = null;
                                        DataSet dsPlayer = null;
                                        //获取微博的任务
                                        string strWeiboTask = string.Format("SELECT * FROM EB_TASK WHERE TK_NOTE='{0}' AND TK_TYPE='UpdateData'", "Weibo");
                                        //获取终端 
                                        string strPlayer = string.Format("SELECT * FROM EB_PLAYER WHERE (julianday('now','localtime')*86400-julianday(py_update_date)*86400) < 15 ");

                                        dsWeiboTask = Sqlite.ExecuteDataset(strWeiboTask);
                                        // A player counts as online when py_update_date is less
                                        // than 15 seconds old; multiplying julianday by 86400
                                        // turns day values into seconds.
                                        dsPlayer = Sqlite.ExecuteDataset(strPlayer);
                                        string updateSql = "";
                                        // Keeps a single Weibo UpdateData task with TK_PY_ID
                                        // 'All': it is created when missing, and otherwise reset
                                        // to Created with priority 10.
                                        if (dsWeiboTask.Tables[0].Rows.Count <= 0)
                                        {
                                            DataRow dataNewRow = dsWeiboTask.Tables[0].NewRow();
                                            dsWeiboTask.Tables[0].Rows.Add(dataNewRow);
                                            dataNewRow["TK_ID"] = System.Guid.NewGuid();
                                            dataNewRow["TK_PY_ID"] = "All";
                                            dataNewRow["TK_TYPE"] = "UpdateData";
                                            dataNewRow["TK_STATUS"] = "Created";
                                            dataNewRow["TENAND_ID"] = "1";
                                            dataNewRow["TK_PRIORITY"] = "10";
                                            dataNewRow["TK_CREATE_ID"] = "1";
                                            dataNewRow["TK_CREATE_DATE"] = DateTime.Now;
                                            dataNewRow["TK_UPDATE_ID"] = "1";
                                            dataNewRow["TK_UPDATE_DATE"] = DateTime.Now;
                                            dataNewRow["TK_NOTE"] = "Weibo";
                                            updateSql = string.Format("SELECT * FROM EB_TASK WHERE 1=0");
                                        }
                                        else
                                        {
                                            // Assumes the existing rows include one whose TK_PY_ID
                                            // is 'All'; if not, views[0] throws and the catch
                                            // below swallows it.
                                            DataRow[] views = dsWeiboTask.Tables[0].Select(string.Format(" TK_PY_ID = '{0}' AND TK_NOTE = '{1}'", "All", "Weibo"));
                                            DataRow row = views[0];
                                            row["TK_STATUS"] = "Created";
                                            row["TK_PRIORITY"] = "10";
                                            row["TK_UPDATE_DATE"] = DateTime.Now;
                                            updateSql = string.Format("SELECT * FROM EB_TASK WHERE TK_NOTE='Weibo' and TK_TYPE='UpdateData' ");
                                        }
                                        //创建微博的任务 每进行一次添加都先置为创建状态再添加
                                        Sqlite.UpdateDataset(dsWeiboTask, updateSql);

                                        string strWeiboXML = Request["weiboXML"].ToString();
                                        // The XML is sent as the Base64 form of its UTF-8 bytes.
                                        byte[] tempBase64 = System.Text.Encoding.UTF8.GetBytes(strWeiboXML);
                                        strWeiboXML = Convert.ToBase64String(tempBase64);

                                        string strKeyType = Request["keyType"].ToString();
                                        string strKeyValue = Request["keyValue"].ToString();

                                        object obj = new object();
                                        DataRow[] playerRows = dsPlayer.Tables[0].Select();
                                        lock (obj)
                                        {
                                            foreach (DataRow row in dsPlayer.Tables[0].Rows)
                                            {
                                                ShortConSocket scs = new ShortConSocket();
                                                // Each online player gets the order on fixed port
                                                // 10000.
                                                scs.BeginSendOrder("",row["PY_IP"].ToString(), 10000, new object[] { Request["MarkID"].ToString(), strWeiboXML, strKeyType, strKeyValue, Request["SendType"].ToString() });
                                            }
                                        }
                                    }
                                    catch
                                    { }
                                    break;
                            }
                        }
                    }
                    break;
            }
        }
    }
}
