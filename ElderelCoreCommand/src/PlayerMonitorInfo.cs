/*
 * Records a player's latest reported state in the database, using the MessageInfos given to the
 * constructor. UpdatePlayerMonitorInfo reloads the PlayerInfo singleton for the message's player
 * ID. It then edits the first row of the main player table, or appends a new row, and passes a
 * copy to UpdatePlayerInfo. The same is then done for the extension table, which holds the
 * top-most and full-screen flags, through UpdatePlayerMonitorInfo. If a new player would be added
 * while EB_PLAYER already holds the limit count of rows, an order goes back to the player's IP and
 * nothing is written. The update reads fMessageInfo first, so the instance must come from the
 * constructor that takes MessageInfos.
 */
using System;
using System.Data;
using Elderel.Core.Command;
using Elderel.SqliteData;
using SocketLibrary;
using Elderel.Core.Command.Codes;


namespace Elderel.Core.Command
{
    public class PlayerMonitorInfo
    {
        /// <summary>
        /// Source of every value written; set only by the one-argument constructor.
        /// </summary>
        private MessageInfos fMessageInfo;

        /// <summary>
        /// Used only for the row count that gates new players.
        /// </summary>
        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");

        public PlayerMonitorInfo()
        {
        }
        public PlayerMonitorInfo(MessageInfos messageInfos)
            : this()
        {
            fMessageInfo = messageInfos;
        }

        public void UpdatePlayerMonitorInfo(string RemoteIP, string RemotePort)
        {
            DataSet ds = new DataSet();
            DataSet ds1 = new DataSet();

            // An empty PlayerID skips all work, so neither table is touched.
            if (fMessageInfo.PlayerID != "")
            {
                //更新播放机信息表：EB_PLAYER
                //PlayerInfo 是一个单例类，每次都要 _playerInfo значение = null， 重新装载。
                PlayerInfo._playerInfo = null;
                PlayerInfo pInfo = PlayerInfo.Instance(fMessageInfo.PlayerID);
                // Both tables are taken from the freshly loaded singleton before either is
                // written; an existing player's first row is edited in place, so it carries the
                // Modified row state into the update.
                DataTable pInfoTable = pInfo.GetPlayerInfo().Tables[0];
                DataTable pInfoExTable = pInfo.GetPlayerExInfo().Tables[0];

                if (pInfoTable.Rows.Count > 0)
                {
                    pInfoTable.Rows[0]["PY_NAME"] = fMessageInfo.PlayerName;
                    pInfoTable.Rows[0]["PY_IP"] = fMessageInfo.PlayerIP;
                    pInfoTable.Rows[0]["PY_PORT"] = fMessageInfo.PlayerPort;
                    pInfoTable.Rows[0]["PY_PJ_NAME"] = fMessageInfo.Project;
                    pInfoTable.Rows[0]["PY_PJ_SCENE"] = fMessageInfo.Scene;
                    pInfoTable.Rows[0]["PY_MESSAGE"] = fMessageInfo.InsertMessage;
                    pInfoTable.Rows[0]["PY_STATUS_CHANGE_TIME"] = DateChange.GetDate(DateTime.Now);
                    pInfoTable.Rows[0]["PY_STATUS"] = fMessageInfo.PlayerStatus;
                    pInfoTable.Rows[0]["PY_UPDATE_ID"] = UserInfo.UserID;
                    pInfoTable.Rows[0]["PY_UPDATE_ID"] = "1";
                    pInfoTable.Rows[0]["PY_UPDATE_DATE"] = DateChange.GetDate(DateTime.Now);
                    // Stored as width*height text; for example, Width 1920 and Height 1080 give
                    // "1920*1080".
                    pInfoTable.Rows[0]["PY_SCREEN_RATE"] = fMessageInfo.Width + "*" + fMessageInfo.Height;
                    pInfoTable.Rows[0]["PY_SERVERIP"] = fMessageInfo.ServerIP;
                    pInfoTable.Rows[0]["PY_SERVERTAG"] = fMessageInfo.ServerTag;
                    pInfoTable.Rows[0]["PY_SECURITYCODE"] = fMessageInfo.SecurityCode;
                    pInfoTable.Rows[0]["PY_OS_TYPE"] = "1";
                }
                else  //设置密钥过期---限制播放终端ID数
                {
                    // Counts every player, not just this one, so with a limit of 100000 a new
                    // player arriving when 100000 or more rows exist is refused.
                    string sql = "SELECT COUNT(*) FROM EB_PLAYER";
                    int num = int.Parse(Sqlite.ExecuteScalar(sql).ToString());
                    int limit = 100000;
                    if (num >= limit)
                    {
                        string message = "";
                        message += "|" + DateChange.GetDate(DateTime.Now);
                        message += "|" + DateChange.GetDate(DateTime.Now.AddSeconds(30));
                        message += "|快|-1|-16777216|黑体|30|40";         //字体格式，方便设置

                        // The message, two timestamps thirty seconds apart followed by the fixed
                        // trailing fields, is sent as an order to the player's IP. The early
                        // return then leaves both the player table and the extension table
                        // unwritten.
                        OrderInfos orderInfo = new OrderInfos(message, OrderType.GetResource, "");
                        SocketSend.SendOrder(fMessageInfo.PlayerIP, orderInfo.ToString(), "");

                        return;
                    }

                    // New rows also get creator fields; PY_ID is set only here because an existing
                    // row already has it.
                    DataRow pInfoRow = pInfoTable.NewRow();
                    pInfoRow["PY_ID"] = fMessageInfo.PlayerID;
                    pInfoRow["PY_NAME"] = fMessageInfo.PlayerName;
                    pInfoRow["PY_IP"] = fMessageInfo.PlayerIP;
                    pInfoRow["PY_PORT"] = fMessageInfo.PlayerPort;
                    pInfoRow["PY_PJ_NAME"] = fMessageInfo.Project;
                    pInfoRow["PY_PJ_SCENE"] = fMessageInfo.Scene;
                    pInfoRow["PY_MESSAGE"] = fMessageInfo.InsertMessage;
                    pInfoRow["PY_STATUS_CHANGE_TIME"] = DateChange.GetDate(DateTime.Now);
                    pInfoRow["PY_STATUS"] = fMessageInfo.PlayerStatus;
                    pInfoRow["PY_CREATE_ID"] = UserInfo.UserID;
                    pInfoRow["PY_CREATE_DATE"] = DateChange.GetDate(DateTime.Now);
                    pInfoRow["PY_UPDATE_ID"] = UserInfo.UserID;
                    pInfoRow["PY_UPDATE_DATE"] = DateChange.GetDate(DateTime.Now);
                    pInfoRow["PY_SCREEN_RATE"] = fMessageInfo.Width + "*" + fMessageInfo.Height;
                    pInfoRow["PY_SERVERIP"] = fMessageInfo.ServerIP;
                    pInfoRow["PY_SERVERTAG"] = fMessageInfo.ServerTag;
                    pInfoRow["PY_SECURITYCODE"] = fMessageInfo.SecurityCode;
                    pInfoRow["PY_OS_TYPE"] = "1";
                    pInfoTable.Rows.Add(pInfoRow);
                }
                // A DataTable can belong to only one DataSet, and pInfoTable already belongs to
                // the set GetPlayerInfo returned, so a copy is added instead. Copy keeps each
                // row's Added or Modified state for the update.
                ds.Tables.Add(pInfoTable.Copy());
                pInfo.UpdatePlayerInfo(ds);

                //播放机置顶、全屏信息

                if (pInfoExTable.Rows.Count > 0)
                {
                    // An existing extension row only has its two flags changed; PYE_CREATE_DATE is
                    // set on new rows alone.
                    pInfoExTable.Rows[0]["PYE_ISTOP"] = fMessageInfo.IsTop;
                    pInfoExTable.Rows[0]["PYE_IsScreen"] = fMessageInfo.IsFullScrn;
                }
                else
                {
                    DataRow pInfoExRow = pInfoExTable.NewRow();
                    pInfoExRow["PYE_PY_ID"] = fMessageInfo.PlayerID;
                    pInfoExRow["PYE_ISTOP"] = fMessageInfo.IsTop;
                    pInfoExRow["PYE_IsScreen"] = fMessageInfo.IsFullScrn;
                    pInfoExRow["PYE_CREATE_DATE"] = DateChange.GetDate(DateTime.Now);
                    pInfoExTable.Rows.Add(pInfoExRow);
                }
                // Copied for the same DataSet-ownership reason as the main table.
                ds1.Tables.Add(pInfoExTable.Copy());
                pInfo.UpdatePlayerMonitorInfo(ds1);
            }
        }

    }
}
