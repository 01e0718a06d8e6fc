/*
 * Provides player data access over SQLite for a command dispatcher: it reads players, their
 * releases, extra monitor rows and bound projects, deletes players with their dependent rows, and
 * writes a few player fields. ExecuteSelect and ExecuteDelete route an action name plus a player
 * id to the query methods; the id is kept in fPlayerId, and several queries widen to all players
 * when it is empty. GetPlayerMonitorInfo joins each player row with its EB_PLAYEREX row and
 * project names. SetPlayerMonitorInfo then turns that into display text and an online/offline
 * verdict, appending one row per player to a static table shared by every instance.
 */
using System;
using System.Collections;
using System.Data;
using Elderel.SqliteData;
using Elderel.ResourceLib;
using Elderel.Core.Command.Codes;

using Elderel.Security;


namespace Elderel.Core.Command
{
    public class PlayerInfo : CommandBase
    {
        /// <summary>
        /// Every query and update in this class goes through this per-instance access block.
        /// </summary>
        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        /// <summary>
        /// Backing store for both Instance overloads; being public and static, it can also be
        /// replaced or cleared from outside.
        /// </summary>
        public static PlayerInfo _playerInfo = null;
        /// <summary>
        /// Static, so all instances share one monitor table; the constructor resets it to null so
        /// the next PlayerMonitorInfo read builds a fresh, empty table.
        /// </summary>
        private static DataTable fPlayerMonitorInfo;
        /// <summary>
        /// Current player id: an empty string makes GetPlayerInfo and GetPlayerExInfo return every
        /// player, and ExecuteSelect overwrites it on each call.
        /// </summary>
        private string fPlayerId = ""; 
        //播放器个数限制
        private int _limitPlayerNum = -1;
        //推送方案　播放器Id
        public string id = "";
        //播放器30秒没有读到数据，设为离线
        const int NoSingerTime = 30;

        /// <summary>
        /// Lazily creates the shared instance on first call; later calls return the same object
        /// without resetting the monitor table.
        /// </summary>
        public static PlayerInfo Instance()
        {

            if (_playerInfo == null)
            {
                _playerInfo = new PlayerInfo();
            }
            return _playerInfo;
        }

        /// <summary>
        /// The id is only applied when no instance exists yet; if Instance() or Instance(id)
        /// already ran, the argument is ignored and the existing player id stays.
        /// </summary>
        public static PlayerInfo Instance(string id)
        {

            if (_playerInfo == null)
            {
                _playerInfo = new PlayerInfo(id);
            }
            return _playerInfo;
        }


        public PlayerInfo()
        {
			//每次实例化都要取的
			fPlayerMonitorInfo = null;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the shared monitor table is cleared
        /// before the player id is stored.
        /// </summary>
        public PlayerInfo(string strId)
            : this()
        {
            fPlayerId = strId;

        }

        /// <summary>
        /// -1 marks "not yet computed"; the first read replaces it with 100000, so later reads skip
        /// the check.
        /// </summary>
        int LimitPlayerNum
        {
            get
            {
                if (_limitPlayerNum == -1)
                {
                    //暂时没授权不作限制
                    _limitPlayerNum = 100000;
                }
                return _limitPlayerNum;
            }
        }

        /// <summary>
        /// Builds the table lazily with the listed column names on first read after a reset; rows
        /// added by SetPlayerMonitorInfo accumulate until the constructor or the setter replaces
        /// it.
        /// </summary>
        public static DataTable PlayerMonitorInfo
        {
            get
            {
                if (fPlayerMonitorInfo == null)
                {
                    fPlayerMonitorInfo = DataSetUtil.Instance().CreateDataTable("PlayerMonitorInfo", new string[] {
                        "PY_ID", "PY_NAME", "PY_IP", "PY_PORT", "PY_SCREEN_RATE", "PY_NOTE",
                        "PY_STATUS", "PY_MONITOR_STATUS", "PY_STATUS_CHANGE_TIME", "PY_PJ_NAME", "PY_PJ_SCENE", "PY_MESSAGE",
                        "PY_CREATE_DATE", "PY_PLAYER_PROJECT", "PYE_CREATE_DATE", "PY_MONITOR_STATUS_TIME", "PYE_ISSCREEN", "PYE_ISTOP",
                        "PYE_IMG", "PY_SERVERTAG", "PY_SECURITYCODE", "PY_LOCK_BTN", "PY_LOCK_BTN_TAG", "PJ_PLAY_TIME" });
                }
                return fPlayerMonitorInfo;
            }
            set
            {
                fPlayerMonitorInfo = value;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; a null value gives an empty string through Convert.ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public override object Execute(params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Expects args[0] = action name, args[1] = player id, args[2] = action parameter; all
        /// three are dereferenced, so none may be null. An unknown action returns an empty DataSet,
        /// while a query method that fails returns null in its place.
        /// </summary>
        public override object ExecuteSelect(params object[] args)
        {
            DataSet ds = new DataSet();
            // Overwritten unconditionally, unlike ExecuteDelete, so an empty id here switches the
            // following query to all players.
            fPlayerId = args[1].ToString();
            string param = args[2].ToString();
            switch (args[0].ToString())
            {
                case "GetPlayerInfo":
                    ds = GetPlayerInfo();
                    break;
                case "GetReleaseInfo":
                    ds = GetReleaseInfo();
                    break;
                case "GetReleaseDetailInfoByReleaseId":
                    ds = GetReleaseDetailInfoByReleaseId(param);
                    break;
                case "GetReleaseDetailInfoByPlayerId":
                    ds = GetReleaseDetailInfoByPlayerId(param);
                    break;
                case "GetPlayerExInfo":
                    ds = GetPlayerExInfo();
                    break;
                case "GetPlayerProjectsInfo":
                    ds = GetPlayerProjectsInfo(param);
                    break;
                case "GetProjectsInfo":
                    ds = GetProjectsInfo(param);
                    break;
                case "GetPlayerMonitorInfo":
                    // This action yields a DataTable rather than a DataSet, so the shared monitor
                    // table is wrapped in the new DataSet.
                    ds.Tables.Add(GetPlayerMonitorInfo());
                    break;
                case "GetPlayersInfoByWhere":
                    ds = GetPlayersInfoByWhere(param);
                    break;
            }
            return ds;
        }

        /// <summary>
        /// Expects args[0] = action, args[1] = player id, args[2] = an ArrayList of ids to delete;
        /// the cast throws if args[2] is any other type. Unknown actions return false.
        /// </summary>
        public override object ExecuteDelete(params object[] args)
        {
            bool result = false;
            string playerId = args[1].ToString();
            // An empty id keeps the previously stored one instead of clearing it.
            if (!string.IsNullOrEmpty(playerId))
            {
                fPlayerId = playerId;
            }
            string action = args[0].ToString();
            ArrayList list = (ArrayList)args[2];
            switch (action)
            {
                case "DelPlayerInfo":
                    result = DelPlayerInfo(list);
                    break;
            }
            return result;
        }

        public override object ExecuteUpdate(params object[] args)
        {
            return null;
        }


        /// <summary>
        /// 获取播放器的信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetPlayerInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                // No player id selects every player; otherwise the result has at most the rows
                // matching that id, both sorted by name.
                if (fPlayerId == "")
                {
                    ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PLAYER ORDER BY PY_NAME ");
                }
                else
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT * FROM EB_PLAYER WHERE PY_ID = '{0}' ORDER BY PY_NAME", SqlText(fPlayerId)));
                }

                // Null or empty names become two spaces, so consumers reading PY_NAME get a
                // non-empty string for every row.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(ds.Tables[0].Rows[i]["PY_NAME"].ToString()) == true)
                    {
                        ds.Tables[0].Rows[i]["PY_NAME"] = "  ";
                    }
                }

                return ds;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取播放器的发布信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetReleaseInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                if (fPlayerId == "")
                {
                    // The 1=0 condition returns no rows but still produces a table with the
                    // release columns, so callers can read Tables[0] without a player id.
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT * FROM EB_PROJECT_RELEASE WHERE 1=0 "));
                }
                else
                {
                    // Releases come back oldest first by PR_LAST_TIME.
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT * FROM EB_PROJECT_RELEASE WHERE PR_PY_ID = '{0}' ORDER BY PR_LAST_TIME", SqlText(fPlayerId)));
                }

                return ds;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取播放器的发布详细信通过发布Id
        /// </summary>
        /// <param name="releaseId"></param>
        /// <returns></returns>
        public DataSet GetReleaseDetailInfoByReleaseId(string releaseId)
        {
            try
            {
                DataSet ds = new DataSet();
                ds = Sqlite.ExecuteDateSet(String.Format("SELECT * FROM EB_PROJECT_RELEASE_DETAIL WHERE PRD_PR_ID = '{0}' ORDER BY PR_LAST_TIME", SqlText(releaseId)));
               
                return ds;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 获取播放器的发布详细信通过播放器Id
        /// </summary>
        /// <param name="playerId"></param>
        /// <returns></returns>
        public DataSet GetReleaseDetailInfoByPlayerId(string playerId)
        {
            try
            {
                DataSet ds = new DataSet();
                // Gathers the detail rows of every release whose PR_PY_ID is this player through a
                // subquery, so no release id is needed.
                ds = Sqlite.ExecuteDateSet(String.Format("SELECT * FROM EB_PROJECT_RELEASE_DETAIL WHERE PRD_PR_ID IN (SELECT PR_ID FROM EB_PROJECT_RELEASE WHERE PR_PY_ID = '{0}') ORDER BY PR_LAST_TIME", SqlText(playerId)));

                return ds;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 获取播放器监视信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetPlayerExInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                if (fPlayerId == "")
                {
                    ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PLAYEREX");
                }
                else
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT * FROM EB_PLAYEREX WHERE PYE_PY_ID = '{0}'", SqlText(fPlayerId)));
                }

                return ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 根据PlayerXD获取绑定在该playerId上的方案列表
        /// </summary>
        /// <param name="strPlayerId"></param>
        /// <returns></returns>
        public DataSet GetPlayerProjectsInfo(string strPlayerId)
        {
            try
            {
                DataSet ds = new DataSet();
                // Only projects whose PJ_VALIDITYTIME is later than now are returned; an empty id
                // returns null rather than an empty set.
                if (strPlayerId != "")
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT PJ_ID,PJ_NAME FROM EB_PLAYER_PROJECTS WHERE PY_ID = '{0}' AND PJ_VALIDITYTIME > datetime('{1}')", SqlText(strPlayerId), DateChange.GetDate(System.DateTime.Now)));
                    return ds;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Same query as GetPlayerProjectsInfo, but keyed by the public id field.
        /// </summary>
        public DataSet GetPlayerProjectsInfos()
        {
            try
            {
                DataSet ds = new DataSet();
                if (id != "")
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT PJ_ID,PJ_NAME FROM EB_PLAYER_PROJECTS WHERE PY_ID = '{0}' AND PJ_VALIDITYTIME > datetime('{1}')", SqlText(id), DateChange.GetDate(System.DateTime.Now)));
                    return ds;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns one row holding the summed IT_STAYTIME of all items in all projects bound to the
        /// player, plus a countproject column holding how many project rows the player has. Unlike
        /// the other project queries, there is no validity-time filter here.
        /// </summary>
        public DataSet GetPlayerProjectsTime(string ids)
        {

            try
            {
                if (ids != "")
                {
                    DataSet ds = new DataSet();
                    DataSet ds1 = new DataSet();
                    // An aggregate without GROUP BY always yields exactly one row, so Rows[0]
                    // below exists; the sum is null when the player has no items.
                    ds = Sqlite.ExecuteDateSet(String.Format("select sum(IT_STAYTIME) IT_STAYTIME from EB_PROJECT_ITEM where IT_PJ_ID in(SELECT  PJ_ID FROM EB_PLAYER_PROJECTS where py_id ='{0}')", SqlText(ids)));
                    DataColumn column = new DataColumn("countproject");
                    ds.Tables[0].Columns.Add(column);
                    ds1 = Sqlite.ExecuteDateSet(String.Format("select count(PJ_NAME) countproject from EB_PLAYER_PROJECTS where  py_id ='{0}'", SqlText(ids)));
                    // Copies the count from the second query into the added column of the single
                    // row, e.g. three bound projects give countproject 3.
                    ds.Tables[0].Rows[0]["countproject"] = ds1.Tables[0].Rows[0]["countproject"];
                    return ds;
                }
                return null;
            }
            catch (System.Exception)
            {
                return null;
            }


        }



        /// <summary>
        /// Lists the player's still-valid projects and adds an IT_STAYTIME column to each, holding
        /// the summed stay time of that project's items.
        /// </summary>
        public DataSet GetPlayerProjectsItemInfo(string ids)
        {
            try
            {
                DataSet ds = new DataSet();
                DataSet ds1 = new DataSet();
                if (ids != "")
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT PJ_ID,PJ_NAME FROM EB_PLAYER_PROJECTS WHERE PY_ID = '{0}' AND PJ_VALIDITYTIME > datetime('{1}')", SqlText(ids), DateChange.GetDate(System.DateTime.Now)));
                    DataColumn column = new DataColumn("IT_STAYTIME");
                    ds.Tables[0].Columns.Add(column);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // One aggregate query per project row; it always returns one row,
                            // whose sum is null when the project has no items.
                            ds1 = Sqlite.ExecuteDateSet(String.Format("select sum(IT_STAYTIME)IT_STAYTIME from EB_PROJECT_ITEM WHERE IT_PJ_ID='{0}' order by IT_PLAYORDER", SqlText(ds.Tables[0].Rows[i]["PJ_ID"].ToString())));
                            // A missing sum is stored as "0", so a project with no items shows 0
                            // instead of an empty cell.
                            if (string.IsNullOrEmpty(ds1.Tables[0].Rows[0]["IT_STAYTIME"].ToString()))
                            {
                                ds.Tables[0].Rows[i]["IT_STAYTIME"] ="0";
                            }
                            else
                                ds.Tables[0].Rows[i]["IT_STAYTIME"] = ds1.Tables[0].Rows[0]["IT_STAYTIME"];

                        }
                    }
                    return ds;
                }
                return null;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 根据PlayerID获取方案列表
        /// </summary>
        /// <param name="strPlayerId"></param>
        /// <returns></returns>
        public DataSet GetProjectsInfo(string strPlayerId)
        {
            try
            {
                DataSet ds = new DataSet();
                if (strPlayerId != "")
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT A.PJ_ID,A.PJ_NAME FROM EB_PROJECT A, EB_PLAYER_PROJECTS B WHERE A.PJ_ID = B.PJ_ID AND B.PY_ID = '{0}'", SqlText(strPlayerId)));
                    return ds;
                }
                else if (fPlayerId != "")
                {
                    ds = Sqlite.ExecuteDateSet(String.Format("SELECT A.PJ_ID,A.PJ_NAME FROM EB_PROJECT A, EB_PROJECT_PLAYERS B WHERE A.PJ_ID = B.PJ_ID AND B.PY_ID = '{0}'", SqlText(fPlayerId)));
                    return ds;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// Rebuilds monitor rows from the current player query: with fPlayerId set, only that
        /// player is added, otherwise every player is. Rows are appended to the shared table, so
        /// without a reset between calls the same player appears more than once.
        /// </summary>
        public DataTable GetPlayerMonitorInfo()
        {
            DataTable dtPlayerInfo = GetPlayerInfo().Tables[0];
            DataTable dtPlayerMonitor = GetPlayerExInfo().Tables[0];

            foreach (DataRow dr in dtPlayerInfo.Rows)
            {
                DataRow monitor = null;

                string filter = string.Format("PYE_PY_ID = '{0}'", dr["PY_ID"].ToString());
                // Only the first matching extra-info row is used; a player with none passes null,
                // which SetPlayerMonitorInfo treats as "no monitor data".
                DataRow[] pdr = dtPlayerMonitor.Select(filter);
                if (pdr.Length > 0)
                {
                    monitor = pdr[0];
                }

                DataTable projecttable = GetProjectsInfo(dr["PY_ID"].ToString()).Tables[0];
                SetPlayerMonitorInfo(dr, monitor, projecttable);
            }

            return PlayerMonitorInfo;
        }

        /// <summary>
        /// Merges one player row, its optional EB_PLAYEREX row and its project list into a new row
        /// of the shared table, translating raw flags and status into resource text and deciding
        /// normal, abnormal or offline.
        /// </summary>
        private void SetPlayerMonitorInfo(DataRow PlayerDataRow, DataRow PlayerMonitorDataRow, DataTable PlayerProjectDatatable)
        {
            // Both stay at MinValue when no value is parsed; a MinValue monitorTime never falls
            // within the 30-second window, so only changeTime can count when no monitor row
            // exists.
            DateTime changeTime = DateTime.MinValue;
            DateTime monitorTime = DateTime.MinValue;

            DataRow pmdr = PlayerMonitorInfo.NewRow();

            //获取播放器关联项目的列表
            string project = "";

            foreach (DataRow drpp in PlayerProjectDatatable.Rows)
            {
                // Each name is prepended with a trailing comma, so projects A then B give "B,A,"
                // and the list comes out in reverse row order.
                project = drpp["PJ_NAME"].ToString() + "," + project;
            }

            if (project != "")
            {
                // Drops the final comma: "B,A," becomes "B,A"; an empty table leaves an empty
                // string.
                project = project.Substring(0, project.Length - 1);
            }

            pmdr["PY_PLAYER_PROJECT"] = project;


            // The player row is copied first and the monitor row second, so any column present in
            // both ends up with the monitor row's value.
            DataSetUtil.Instance().CopyRow(PlayerDataRow, pmdr);
            if (PlayerMonitorDataRow != null)
            {
                DataSetUtil.Instance().CopyRow(PlayerMonitorDataRow, pmdr);
                // Parsed from the monitor row's creation date; DateTime.Parse throws if that value
                // is empty or not a date.
                monitorTime = DateTime.Parse(PlayerMonitorDataRow["PYE_CREATE_DATE"].ToString());
                // The boolean casts require these columns to hold real booleans; a DBNull would
                // throw here.
                if ((bool)PlayerMonitorDataRow["PYE_ISTOP"])
                {
                    pmdr["PYE_ISTOP"] = Resource.wdYes;
                }

                // A false stop flag or full-screen flag sets the monitor status to abnormal; the
                // status switch below keeps that verdict except in the "playing" branch for OS
                // type 2.
                if (!(bool)PlayerMonitorDataRow["PYE_ISTOP"])
                {
                    pmdr["PYE_ISTOP"] = Resource.wdNoFS;
                    pmdr["PY_MONITOR_STATUS"] = Resource.wdAbnormal;
                }
                if ((bool)PlayerMonitorDataRow["PYE_ISSCREEN"])
                {
                    pmdr["PYE_ISSCREEN"] = Resource.wdFullScreen;
                }
                if (!(bool)PlayerMonitorDataRow["PYE_ISSCREEN"])
                {
                    pmdr["PYE_ISSCREEN"] = Resource.wdNoFS;
                    pmdr["PY_MONITOR_STATUS"] = Resource.wdAbnormal;
                }
            }


            // Throws if the player's status-change time is empty or unparsable, so every player
            // row needs a valid timestamp.
            changeTime = DateTime.Parse(PlayerDataRow["PY_STATUS_CHANGE_TIME"].ToString());

            // Type "2" players take the reported status as is, with no 30-second freshness check.
            if (PlayerDataRow["PY_OS_TYPE"].ToString() == "2")                          //中转服务器需要加上启动的项目名称和场景名称,WIN端启动的话播放器自己会更新状态
            {
                String pstatus = PlayerDataRow["PY_STATUS"].ToString().ToLower(); //不区分大小写
                switch (pstatus)
                {
                    case "playing":
                        pmdr["PY_STATUS"] = Resource.wdPlay;
                        // "Playing" forces normal even if a monitor flag above marked the row
                        // abnormal; pause and stopped keep an earlier abnormal.
                        pmdr["PY_MONITOR_STATUS"] = Resource.wdNormal;

                        break;
                    case "pause":
                        pmdr["PY_STATUS"] = Resource.wdPause;

                        if (pmdr["PY_MONITOR_STATUS"].ToString() != Resource.wdAbnormal)
                        {
                            pmdr["PY_MONITOR_STATUS"] = Resource.wdNormal;
                        }

                        break;
                    case "stoped":
                        pmdr["PY_STATUS"] = Resource.wdStop;

                        if (pmdr["PY_MONITOR_STATUS"].ToString() != Resource.wdAbnormal)
                        {
                            pmdr["PY_MONITOR_STATUS"] = Resource.wdNormal;
                        }



                        break;
                    // Any status text other than these three is shown blank and flagged abnormal.
                    default:
                        pmdr["PY_STATUS"] = "";
                        pmdr["PY_MONITOR_STATUS"] = Resource.wdAbnormal;
                        break;
                }

            }
            else
            {

                String pstatus = PlayerDataRow["PY_STATUS"].ToString().ToLower(); //不区分大小写
                switch (pstatus)
                {
                    case "playing":

                        // Online only if the last change is at most 30 seconds old: a change at
                        // 12:00:00 gives a deadline of 12:00:30, so at 12:00:25 the player is
                        // playing and at 12:00:31 it is offline.
                        if (changeTime.AddSeconds(NoSingerTime).CompareTo(System.DateTime.Now) >= 0)
                        {
                            pmdr["PY_STATUS"] = Resource.wdPlay;

                            if (pmdr["PY_MONITOR_STATUS"].ToString() != Resource.wdAbnormal)
                            {
                                pmdr["PY_MONITOR_STATUS"] = Resource.wdNormal;
                            }
                        }
                        else
                        {
                            // Offline clears the live fields so stale project, scene, message and
                            // flag text from the copied rows is not shown.
                            pmdr["PY_STATUS"] = "";
                            pmdr["PY_MONITOR_STATUS"] = Resource.tipsOffline;
                            pmdr["PYE_ISTOP"] = "";
                            pmdr["PYE_ISSCREEN"] = "";
                            pmdr["PY_PJ_NAME"] = "";
                            pmdr["PY_PJ_SCENE"] = "";
                            pmdr["PY_MESSAGE"] = "";
                        }

                        break;
                    case "pause":

                        // Paused and stopped players also count as online if the monitor row is
                        // recent, since either timestamp within 30 seconds is enough.
                        if (changeTime.AddSeconds(NoSingerTime).CompareTo(System.DateTime.Now) >= 0 || monitorTime.AddSeconds(NoSingerTime).CompareTo(System.DateTime.Now) >= 0)
                        {
                            pmdr["PY_STATUS"] = Resource.wdPause;

                            if (pmdr["PY_MONITOR_STATUS"].ToString() != Resource.wdAbnormal)
                            {
                                pmdr["PY_MONITOR_STATUS"] = Resource.wdNormal;
                            }
                        }
                        else
                        {
                            pmdr["PY_STATUS"] = "";
                            pmdr["PY_MONITOR_STATUS"] = Resource.tipsOffline;
                            pmdr["PYE_ISTOP"] = "";
                            pmdr["PYE_ISSCREEN"] = "";
                            pmdr["PY_PJ_NAME"] = "";
                            pmdr["PY_PJ_SCENE"] = "";
                            pmdr["PY_MESSAGE"] = "";
                        }

                        break;
                    case "stoped":

                        if (changeTime.AddSeconds(NoSingerTime).CompareTo(System.DateTime.Now) >= 0 || monitorTime.AddSeconds(NoSingerTime).CompareTo(System.DateTime.Now) >= 0)
                        {
                            pmdr["PY_STATUS"] = Resource.wdStop;

                            if (pmdr["PY_MONITOR_STATUS"].ToString() != Resource.wdAbnormal)
                            {
                                pmdr["PY_MONITOR_STATUS"] = Resource.wdNormal;
                            }
                        }
                        else
                        {
                            pmdr["PY_STATUS"] = "";
                            pmdr["PY_MONITOR_STATUS"] = Resource.tipsOffline;
                            pmdr["PYE_ISTOP"] = "";
                            pmdr["PYE_ISSCREEN"] = "";
                            pmdr["PY_PJ_NAME"] = "";
                            pmdr["PY_PJ_SCENE"] = "";
                            pmdr["PY_MESSAGE"] = "";
                        }



                        break;
                    default:
                        pmdr["PY_STATUS"] = "";
                        pmdr["PY_MONITOR_STATUS"] = Resource.wdAbnormal;
                        break;
                }


            }
            // Combines the final status with the copied change time, e.g. a normal status and
            // change time T give "Normal(T)" in the resource's wording.
            pmdr["PY_MONITOR_STATUS_TIME"] = string.Format("{0}({1})", pmdr["PY_MONITOR_STATUS"].ToString(), pmdr["PY_STATUS_CHANGE_TIME"].ToString());

            // Substring test, so any status containing the offline text selects tag "2" with no
            // button caption.
            if (pmdr["PY_MONITOR_STATUS"].ToString().IndexOf(Resource.tipsOffline) > -1)
            {
                pmdr["PY_LOCK_BTN"] = "";
                pmdr["PY_LOCK_BTN_TAG"] = "2";
            }
            else
            {
                // Reads PY_SERVERTAG as copied from the source rows: empty offers Lock (tag "0"),
                // and any value offers Unlock (tag "1").
                if (pmdr["PY_SERVERTAG"].ToString().Length == 0)
                {
                    pmdr["PY_LOCK_BTN"] = Resource.wdLock;
                    pmdr["PY_LOCK_BTN_TAG"] = "0";
                }
                else
                {
                    pmdr["PY_LOCK_BTN"] = Resource.wdUnlock;
                    pmdr["PY_LOCK_BTN_TAG"] = "1";
                }
            }
            // Set after the lock decision so the final values come from the player row, overriding
            // anything the monitor-row copy wrote.
            pmdr["PY_SERVERTAG"] = PlayerDataRow["PY_SERVERTAG"];
            pmdr["PY_SECURITYCODE"] = PlayerDataRow["PY_SECURITYCODE"];
            // The row only becomes visible in the shared table here; an exception earlier leaves
            // nothing added for this player.
            PlayerMonitorInfo.Rows.Add(pmdr);
        }





        /// <summary>
        /// 删除播放器
        /// </summary>
        /// <param name="PlayerIdList">播放器列表</param>
        /// <returns></returns>
        public bool DelPlayerInfo(ArrayList PlayerIdList)
        {
            try
            {
                // For each id, the player, its extra row, its project links, its task parameters
                // and its tasks are deleted. An empty list returns true without touching the
                // database.
                foreach (object item in PlayerIdList)
                {
                    Sqlite.ExecuteNoquery(String.Format("DELETE FROM EB_PLAYER WHERE PY_ID = '{0}'", SqlText(item)));
                    Sqlite.ExecuteNoquery(String.Format("DELETE FROM EB_PLAYEREX WHERE PYE_PY_ID = '{0}'", SqlText(item)));
                    Sqlite.ExecuteNoquery(String.Format("DELETE FROM EB_PROJECT_PLAYERS WHERE PY_ID = '{0}'", SqlText(item)));
                    // Task parameters must go before tasks: the subquery finds them through
                    // EB_TASK, so deleting tasks first would leave these rows behind.
                    string strSql = "DELETE FROM EB_TASK_PARAM WHERE TKP_TK_ID IN (SELECT TK_ID FROM EB_TASK WHERE TK_PY_ID = '" + SqlText(item) + "')";
                    Sqlite.ExecuteNoquery(strSql);
                    Sqlite.ExecuteNoquery(String.Format("DELETE FROM EB_TASK WHERE TK_PY_ID = '{0}'", SqlText(item)));


                }
                // No transaction is opened here, so when a later statement throws, the statements
                // that already ran stay applied and false is returned.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 播放器改插播
        /// </summary>
        public bool UpdatePlayerInterCut(string  message)
        {    
            try
            {
                // Targets the stored fPlayerId; if it is empty, only rows whose PY_ID is an empty
                // string are matched.
                string s = String.Format(@"UPDATE EB_PLAYER SET PY_MESSAGE='{0}' WHERE PY_ID='{1}'", SqlText(message), SqlText(fPlayerId));
                Sqlite.ExecuteNoquery(s);
                return true;
            }
            catch
            {
                return false;
            }
        }


 



        /// <summary>
        /// 修改播放器信息
        /// </summary> 
        /// <returns></returns>
        public bool UpdatePlayerInfo(DataSet PlayerDataSet)
        {           
            try
            {                
                // Writes the DataSet's pending changes back through the access block, using this
                // SELECT to describe the EB_PLAYER table.
                return Sqlite.UpdateDataset(PlayerDataSet,"SELECT * FROM EB_PLAYER");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 修改播放器监视信息
        /// </summary>
        /// <returns></returns>
        public bool UpdatePlayerMonitorInfo(DataSet PlayerMonitorDataSet)
        {
            try
            {
                // Same write-back as UpdatePlayerInfo, but against EB_PLAYEREX.
                return Sqlite.UpdateDataset(PlayerMonitorDataSet, "SELECT * FROM EB_PLAYEREX");
            }
            catch
            {
                return false;
            }
        }
       

        /// <summary>
        /// The condition is inserted as written, without SqlText, so callers must pass a complete
        /// SQL condition with their own quoting. There is no try block, so query errors reach the
        /// caller.
        /// </summary>
        public DataSet GetPlayersInfoByWhere(string where)
        {
            DataSet ds = new DataSet();
            string strSql = string.Format(@"SELECT * FROM EB_PLAYER WHERE  {0} ", where);
            ds = Sqlite.ExecuteDateSet(strSql);
            return ds; 
        }
        /// <summary>
        /// 修改播放器信息上传状态
        /// </summary> 
        /// <returns></returns>
        public bool UPdatePlayersInfoByWebService(string xmppServer, string uid, string where)
        {
            try
            {
                // Marks the matched players as uploaded with the server, user and current time;
                // only the first two values are escaped, and the WHERE text is used as given, as
                // in GetPlayersInfoByWhere.
                string strSql = string.Format(@" UPDATE EB_PLAYER SET PY_UPLOAD_STATUS = 'complete', PY_XMPPSERVER='{0}', PY_UPLOAD_USER = '{1}', PY_UPLOAD_TIME = '{2}' WHERE  {3} ", SqlText(xmppServer), SqlText(uid), DateChange.GetDate(System.DateTime.Now), where);
                Sqlite.ExecuteNoquery(strSql);
                return true;
            }
            catch
            {
                return false;
            }
        }
       

 



    }

}
