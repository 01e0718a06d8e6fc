/*
 * Turns a control request into one queued command per target player. Execute and ExecuteEasy both
 * feed the static TaskCreate method, which reads TaskType once and then handles each player id in
 * turn. For each player it looks up the OS type (PY_OS_TYPE, "1" when no row is found), adds the
 * parameters that task and type need to one TaskCreate instance with AddParam, and calls Create
 * with the player id, type, an OrderType and a number. Player type "2" gets a different parameter
 * set for messages and releases.
 */
using Elderel.Core.Command.Codes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Elderel.SqliteData;
using SocketLibrary;
using Elderel.Core.Facade;

namespace Elderel.Core.Command
{
    /// <summary>
    ///任务大类
    /// </summary>
    public class Task : CommandBase
    {
        /// <summary>
        /// 执行 
        /// 
        /// </summary>
        public override object Execute(params object[] args)
        {
            //添加任务
            TaskCreate(args[2] as Dictionary<string, object>, args[3] as ArrayList);
            // The bool from TaskCreate is dropped, so a caller of Execute cannot tell an
            // unrecognised TaskType from success. The as conversions above turn wrong-typed
            // arguments into null, and the TaskType lookup then throws.
            return null;
        }
        /// <summary>
        /// var args={
        ///source:args[0],
        ///KeyID:args[1],
        ///Request:args[2],
        ///PlayerIds:args[3]
        ///}
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override object ExecuteEasy(params object[] args)
        {
            // ret stays null for any source other than "TaskCreate". source and KeyID are assigned
            // before dispatch in every case, and the direct casts below throw InvalidCastException
            // on wrong types.
            object ret = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "TaskCreate":
                    Dictionary<string, object> request = (Dictionary<string, object>)args[2];
                    ret = TaskCreate(request, (ArrayList)args[3]); //Return Result.
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 控制命令中心
        /// </summary>
        /// <param name="Request"></param>
        /// <param name="PlayerIds"></param>
        /// <returns></returns>
        public static bool TaskCreate(Dictionary<string, object> Request, ArrayList PlayerIds)
        {
            // TaskType must be present and is the same for every player. An unrecognised type
            // therefore returns false on the first player, before any Create call, and an empty
            // PlayerIds returns true with no work done.
            string TaskType = Request["TaskType"].ToString();
            // One instance is obtained once and reused for every player in the loop.
            Elderel.Core.Command.TaskCreate taskCreate = Elderel.Core.Command.TaskCreate.Instance();
            foreach (var playerId in PlayerIds)
            {
                // Stays "1" when the lookup returns no data set or no rows.
                string PlayerType = "1";
                PlayerInfo playerInfo = new PlayerInfo(playerId.ToString());
                DataSet Ds = playerInfo.GetPlayerInfo();
                if (Ds != null && Ds.Tables[0] != null && Ds.Tables[0].Rows.Count > 0)
                {
                    PlayerType = Ds.Tables[0].Rows[0]["PY_OS_TYPE"] == null ? "1" : Ds.Tables[0].Rows[0]["PY_OS_TYPE"].ToString();
                }

                switch (TaskType)
                {
                    //LED及 上下屏
                    case "InsertMessage"://滚动
                        // The marquee text is stored on the player record for every player type
                        // before the command is built.
                        playerInfo.UpdatePlayerInterCut(Request["MarqueeMessage"].ToString());
                        // Type "2" players get the full styling parameters; other types get only
                        // the marquee text, under the key InsertMessage.
                        if (PlayerType == "2")
                        {
                            taskCreate.AddParam("Message", Request["Message"].ToString());                //插播消息
                            taskCreate.AddParam("StayTime", Request["StayTime"].ToString());              //停留时间
                            taskCreate.AddParam("Speed", Request["Speed"].ToString());                    //滚动速度
                            taskCreate.AddParam("BackGroundColor", Request["BackGroundColor"].ToString());//背景色
                            taskCreate.AddParam("FontColor", Request["FontColor"].ToString());            //字体颜色
                            taskCreate.AddParam("FontName", Request["FontName"].ToString());              //字体名称
                            taskCreate.AddParam("FontSize", Request["FontSize"].ToString());              //字体大小
                            taskCreate.AddParam("Opacity", Request["Opacity"].ToString());                //透明度
                            taskCreate.AddParam("Dock", Request["Dock"].ToString());                      //位置
                        }
                        else
                        {
                            taskCreate.AddParam("InsertMessage", Request["MarqueeMessage"].ToString());  //插播消息
                        }
                        // InsertMessage, TakeScreen, Release and the update orders pass 30 as the
                        // last Create argument. The delete and power orders pass 10.
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.InsertMessage, 30);
                        break;
                    case "DeleteProject":
                        // Each entry is an "id,name" string: "12,Lobby" adds ProjectId 12 and
                        // ProjectName Lobby. An entry with no comma throws
                        // IndexOutOfRangeException. All entries are added before the single Create
                        // call.
                        ArrayList DeleteProjects =(ArrayList) Request["DeleteProjects"];
                        foreach (var item in DeleteProjects)
                        {
                            taskCreate.AddParam("ProjectId", item.ToString().Split(',')[0].ToString());
                            taskCreate.AddParam("ProjectName", item.ToString().Split(',')[1].ToString());
                        }
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.DeleteProject, 10);
                        break;
                    case "DeleteAllProject":
                        //删除 全部节目
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.DeleteAllProject, 10);
                        break;
                    //截图
                    case "TakeScreen":
                        // The screenshot target is built from this server's IP, from Tools.GetIp,
                        // on port 9090, not from anything in the request.
                        string ActionUrl = string.Format("http://{0}:9090/OnlineServer/img.aspx", Tools.Instance().GetIp());
                        taskCreate.AddParam("ActionUrl", ActionUrl);
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.TakeScreen, 30);
                        break;
                    //重启
                    case "RestartComputer":
                        taskCreate.AddParam("OperateType", Request["OperateType"].ToString());  //操作类型
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.RestartComputer, 10);
                        break;
                    //关机
                    case "Close":
                        taskCreate.AddParam("OperateType", Request["OperateType"].ToString());  //操作类型
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.Close, 10);
                        break;
                    //休眠
                    case "PowerOff":
                        taskCreate.AddParam("OperateType", Request["OperateType"].ToString());  //操作类型
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.PowerOff, 10);
                        break;
                    //本地发布
                    case "Release":
                        // Type "2" players receive this server-relative path, built from ProjectId
                        // and ZipFileName. Other types receive the bare file name.
                        string ZipFileName = string.Format(@"/project/ZipProjectPage/{0}/{1}", Request["ProjectId"].ToString(), Request["ZipFileName"].ToString());
                        taskCreate.AddParam("Server", string.Format("http://{0}:9090/OnlineServer", Tools.Instance().GetIp()));
                        string PublishId = Request["ZipFileName"].ToString();
                        // PublishId is ZipFileName without its last extension, so "p1.zip" gives
                        // "p1". A name with no dot makes LastIndexOf return -1, and Substring
                        // throws ArgumentOutOfRangeException.
                        string newPublishId = PublishId.Substring(0, PublishId.LastIndexOf("."));
                        taskCreate.AddParam("PublishId", newPublishId);
                        taskCreate.AddParam("ProjectId", Request["ProjectId"].ToString());
                        taskCreate.AddParam("ProjectName", Request["ProjectName"].ToString());
                        taskCreate.AddParam("ProjectType", "1");

                        if (PlayerType == "2")//LED
                        {
                            taskCreate.AddParam("ZipFileName", ZipFileName);                   //下载地址
                            taskCreate.AddParam("VideoSrc", Request["VideoSrc"].ToString());   //下载视频列表
                        }
                        else
                        {
                            taskCreate.AddParam("ZipFileName", Request["ZipFileName"].ToString());   //下载地址
                            taskCreate.AddParam("VideoList", Request["VideoList"].ToString());       //下载视频列表
                        }
                        taskCreate.AddParam("ZipPassword", Request["ZipPassword"].ToString());   //压缩包密码

                        //下载的速度
                        taskCreate.AddParam("DownSpeed", "10240");    //下载速度 

                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.Release, 30);
                        break;
                    case "UpdatePlayerInfo":
                        //跳转
                        taskCreate.AddParam("PlayerName", Request["PlayerName"].ToString());
                        // Url is optional and sent as empty when absent. PlayerName is required,
                        // and an absent key throws KeyNotFoundException.
                        taskCreate.AddParam("Url", Request.ContainsKey("Url") ? Request["Url"].ToString() : string.Empty);
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.UpdatePlayerInfo, 30);
                        break;
                    case "UpdatePlayer":
                        //更新播放器信息
                        taskCreate.AddParam("PlayerName", Request["PlayerName"].ToString());
                        taskCreate.AddParam("Url", Request.ContainsKey("Url") ? Request["Url"].ToString() : string.Empty);
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.UpdatePlayer, 30);
                        break;
                    case "UpDateOherData":
                        // The OtherData parameter is filled from the request's CustomerCity value.
                        string UpDateOherDataStr = Request["CustomerCity"].ToString();
                        taskCreate.AddParam("OtherData", UpDateOherDataStr);
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.UpDateOherData, 30);
                        break;
                    case "UpdateServerTag":
                        taskCreate.AddParam("ServerTag", Request["ServerTag"].ToString());  //命令标识 
                        taskCreate.Create(playerId.ToString(), PlayerType, OrderType.UpdateServerTag, 30);
                        break;
                    default:
                        // Returning here leaves the loop, so later players are not processed.
                        return false;
                }
            }
            // Reached only when the TaskType matched a case for every player.
            return true;
        }
    }

}
