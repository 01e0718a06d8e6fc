/*
 * Manages projects, their ordered items (节目) and their player assignments, all stored in SQLite,
 * behind the command methods inherited from CommandBase. Callers pass an operation name in args[0]
 * and a key in args[1] to ExecuteSelect, ExecuteDelete or ExecuteEasy. The key goes into the
 * static fProjectId, which most helper methods read instead of taking a parameter, so every
 * instance shares one current project and one filter mode. GetProjectFormInfo joins projects,
 * items, users and player links in memory into the shared ProjectTableInfo table for display. Item
 * edits reset the project's published flag, and player removals also create a device task through
 * Task.TaskCreate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Elderel.Core.Command.Codes;
using Elderel.ResourceLib;
using Elderel.SqliteData;
using System.IO;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 该类型提供用户对于项目的个性化管理方法
    /// </summary>
    public class ProjectInfo : CommandBase
    {
        /// <summary>
        /// 访问数据库
        /// </summary>
        public static SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        /// <summary>
        /// 用户当前所处理的项目ID
        /// </summary>
        private static string fProjectId = "";
        /// <summary>
        /// 获取或者设置项目列表展现的信息
        /// </summary>
        private static DataTable fProjectTableInfo;
        /// <summary>
        /// 数据类型
        /// </summary>
        private static string fdataType = "";
        /// <summary>
        /// 获取或者设置项目列表展现的信息
        /// </summary>
        public static DataTable ProjectTableInfo
        {
            // The table is built on first read and then reused by every instance until the setter
            // or a constructor replaces it.
            get
            {
                if (fProjectTableInfo == null)
                {
                    // These are only the base columns; GetProjectFormInfo adds three more computed
                    // columns to this same instance on its first run.
                    fProjectTableInfo = DataSetUtil.Instance().CreateDataTable("ProjectInfo",
                        "PJ_ID", "PJ_NAME", "PJ_DESC", "PJ_ITEM_COUNT", "PJ_NAMEDESC", "PJ_IMG", "PJ_PLAY_TIME",
                        "PJ_AUDIT_STATUS", "PJ_PLAYERS", "PJ_SCREEN_RATE",
                        "PJ_CREATE_USER", "PJ_CREATE_DATE", "PJ_UPDATE_USER", "PJ_UPDATE_DATE", "PJ_GBMUSIC", "PJ_ValidityTime",
                        "PJ_SCENE_ID", "PJ_GUID", "PJ_UPLOAD_STATUS", "PJ_UPLOAD_USER", "PJ_UPLOAD_TIME", "PJ_DOAGAIN", "PJ_UPPACKAGE_PATH");
                }
                return fProjectTableInfo;
            }
            // Assigning null makes the next read rebuild the table with only the base columns.
            set { fProjectTableInfo = value; }
        }

        /// <summary>
        /// 执行非数据的查询指令
        /// </summary>
        public override object Execute(params object[] args)
        {
            // Non-query commands are not handled by this type, so this always returns null.
            return null;
        }

        /// <summary>
        /// 执行数据查询
        /// </summary>
        public override object ExecuteSelect(params object[] args)
        {
            // Starting with an empty DataSet means an unknown command name returns an empty set
            // rather than null.
            DataSet ds = new DataSet();
            // args[1] and args[2] are read before the switch for every command, so callers must
            // pass at least three elements even when the command ignores them. Because the fields
            // are static, these values also change the state seen by later calls on any other
            // instance.
            fProjectId = args[1].ToString();
            fdataType = args[2].ToString();
            switch (args[0].ToString())
            {
                case "GetProjectInfo":
                    // GetProjectInfo and the other getters return null when their query throws, so
                    // ds itself can be null after these branches.
                    ds = GetProjectInfo();
                    break;
                case "GetProjectItemInfo":
                    ds = GetProjectItemInfo();
                    break;
                case "GetProjectPlayerInfo":
                    ds = GetProjectPlayerInfo();
                    break;
                case "GetPlayersInfo":
                    ds = GetPlayersInfo();
                    break;
                case "GetProjectFormInfo":
                    // GetProjectFormInfo returns a table, so it is wrapped in the DataSet here to
                    // keep the return type the same for every command. The table is shared, so
                    // each DataSet gets a copy of it.
                    ds.Tables.Add(GetProjectFormInfo().Copy());
                    break;
                case "GetProjectName":
                    ds = GetProjectName();
                    break;
            }
            return ds;
        }

        /// <summary>
        /// 执行项目删除操作
        /// </summary>
        public override object ExecuteDelete(params object[] args)
        {
            // An unrecognised source name leaves this at false.
            bool re = false;
            // source and KeyID live on CommandBase. fProjectId is replaced only by a non-empty
            // key, so an empty key keeps the previously selected project.
            source = args[0].ToString();
            KeyID = args[1].ToString();
            if (!string.IsNullOrEmpty(KeyID))
            {
                fProjectId = KeyID;
            }
            switch (source)
            {
                case "DeleteProject":
                    // args[2] must be an ArrayList. A wrong type throws InvalidCastException out
                    // of ExecuteDelete, because the cast happens before DeleteProject's try block.
                    re = DeleteProject((ArrayList)args[2]);
                    break;
                case "DeleteProjectItem":
                    // The project id for the play-order shift comes from args[2] here, not from
                    // the key in args[1].
                    re = DeleteProjectItem(args[2].ToString(), args[3].ToString(), args[4].ToString());
                    break;
                case "DeletePlayerProject":
                    re = DeletePlayerProject((ArrayList)args[2], (ArrayList)args[3], (ArrayList)args[4]);//删除项目引起的设备中的项目、节目删除
                    break;
            }
            return re;
        }

        public override object ExecuteInsert(params object[] args)
        {
            // Inserts are not specialised here and go straight to the base implementation.
            return base.ExecuteInsert(args);
        }

        /// <summary>
        /// 执行Easy方式
        /// </summary>
        public override object ExecuteEasy(params object[] args)
        {
            // This stays null for commands that return nothing (UpdateItemInfo, UpdateItemImage,
            // UpdateProjectOwner, UpdateProjectPublishState) and for unknown names.
            object re = null;
            source = args[0].ToString();
            // As in ExecuteDelete, a non-empty key selects the current project.
            // ProjectItemUp/Down, IsExistBackgroundMusic, ReleaseProject, UpdateProjectOwner and
            // UpdateProjectPublishState all act on that value.
            KeyID = args[1].ToString();
            if (!string.IsNullOrEmpty(KeyID))
            {
                fProjectId = KeyID;
            }
            switch (source)
            {
                case "ProjectItemUp":
                    re = ProjectItemUp(args[2].ToString(), args[3].ToString());//项目上移
                    break;
                case "ProjectItemDown":
                    re = ProjectItemDown(args[2].ToString(), args[3].ToString());//项目下移
                    break;
                case "GetProjectItemById"://根据节目ID来获取单条节目信息
                    re = GetProjectItemById(args[2].ToString());
                    break;
                case "UpdatePlayerProject":
                    // The project id is taken from args[3], and args[2] is not read.
                    re = UpdatePlayerProject(args[3].ToString(), (ArrayList)args[4]);//更新设备中的项目列表
                    break;
                case "IsExistBackgroundMusic":
                    re = IsExistBackgroundMusic();
                    break;
                case "ReleaseProject":
                    // args[3]–args[7] are the project name, music name, package name, package
                    // password and validity time; args[8] is the ArrayList of player ids.
                    re = ReleaseProject(args[3].ToString(), args[4].ToString(), args[5].ToString(), args[6].ToString(), args[7].ToString(), (ArrayList)args[8]);
                    break;
                case "InsertItemReturnId":
                    // int.Parse throws FormatException unless args[5] and args[8] are integer
                    // text. This six-argument overload inserts the item without a type.
                    re = InsertItemReturnId(args[3].ToString(), args[4].ToString(), int.Parse(args[5].ToString()), args[6].ToString(), args[7].ToString(), int.Parse(args[8].ToString()));
                    break;
                case "UpdateItemInfo":
                    // The direct (int) casts need boxed ints. A string such as "3" throws
                    // InvalidCastException here, unlike the int.Parse used for InsertItemReturnId.
                    UpdateItemInfo((int)args[3], args[4].ToString(), args[5].ToString(), (int)args[6], args[7].ToString());
                    break;
                case "GetMaxItemOrder":
                    re = GetMaxItemOrder(args[3].ToString());
                    break;
                case "UpdateItemImage":
                    UpdateItemImage(args[3].ToString(), (Byte[])args[4]);
                    break;
                case "UpdateProjectOwner":
                    // Only args[4], the user id, is used. The project comes from fProjectId.
                    UpdateProjectOwner(args[4].ToString());
                    break;
                case "UpdateProjectPublishState": //更改完项目数据后，发布状态清空为未发布
                    UpdateProjectPublishState();
                    break;
            }
            return re;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectInfo()
        {
            // Clearing the static cache affects all instances: the next ProjectTableInfo read
            // rebuilds the table and drops the columns GetProjectFormInfo had added.
            fProjectTableInfo = null;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectInfo(string strId)
            : this()
        {
            // Overwrites the shared current project used by the instance helpers.
            fProjectId = strId;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectInfo(string likestrId, string sqldataType)
            : this()
        {
            // With sqldataType "Search", GetProjectInfo treats likestrId as search text rather
            // than as an id.
            fProjectId = likestrId;
            fdataType = sqldataType;
        }

        /// <summary>
        /// 查询项目名称是否存在的函数
        /// </summary>
        private DataSet GetProjectName()
        {
            DataSet re = new DataSet();
            // fProjectId holds a project name in this call, not an id. The result is one row with
            // column num, so num = 0 means the name is unused and 1 or more means it already
            // exists.
            re = Sqlite.ExecuteDataset("SELECT COUNT(*) AS num FROM EB_PROJECT WHERE PJ_NAME=@Name",
                new object[] { Sqlite.GetParameter("@Name", DbType.String, 0, ParameterDirection.Input, fProjectId) });
            return re;
        }

        /// <summary>
        /// 获取项目信息
        /// </summary>
        public DataSet GetProjectInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                // With a non-empty data type, only "Search" (after trimming) runs a query; any
                // other non-empty value returns an empty DataSet. With no data type, an empty key
                // returns all projects and a non-empty key matches PJ_ID exactly.
                if (fdataType != "")
                {
                    if (fdataType.Trim() == "Search")
                    {
                        if (fProjectId == "")
                        {
                            // ExecuteDateSet is the overload without parameters; ExecuteDataset
                            // takes a parameter array.
                            ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PROJECT ORDER BY PJ_ID DESC");
                        }
                        else
                        {
                            // SQLite's || wraps the key in %, so key "hall" matches any PJ_NAME or
                            // PJ_STATUS containing "hall". % or _ typed in the key still act as
                            // wildcards. Newest projects (highest PJ_ID) come first.
                            string sqlStr = "SELECT * FROM EB_PROJECT WHERE PJ_NAME LIKE '%' || @Key || '%' OR PJ_STATUS LIKE '%' || @Key || '%' ORDER BY PJ_ID DESC";
                            ds = Sqlite.ExecuteDataset(sqlStr,
                                new object[] { Sqlite.GetParameter("@Key", DbType.String, 0, ParameterDirection.Input, fProjectId) });
                        }
                    }
                }
                else
                {
                    if (fProjectId == "")
                    {
                        ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PROJECT ORDER BY PJ_ID DESC");
                    }
                    else
                    {
                        ds = Sqlite.ExecuteDataset("SELECT * FROM EB_PROJECT WHERE PJ_ID = @Id",
                            new object[] { StringParam("@Id", fProjectId) });
                    }
                }
                return ds;
            }
            catch
            {
                // Any exception becomes null. Callers that index Tables[0] directly, such as
                // GetProjectFormInfo, throw on that null.
                return null;
            }
        }
        /// <summary>
        /// 获取项目节目信息
        /// </summary>
        public DataSet GetProjectItemInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                // In Search mode every item of every project is returned and the key is ignored.
                // GetProjectFormInfo relies on this, because it filters items per project itself.
                if (fdataType != "" && fdataType == "Search")
                {
                    ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PROJECT_ITEM ORDER BY IT_PLAYORDER");
                }
                else
                {
                    if (fProjectId == "")
                    {
                        ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PROJECT_ITEM ORDER BY IT_PLAYORDER");
                    }
                    else
                    {
                        // Rows come back in play order, which GetProjectFormInfo uses when it
                        // takes the first matching row.
                        ds = Sqlite.ExecuteDataset("SELECT * FROM EB_PROJECT_ITEM WHERE IT_PJ_ID = @Id ORDER BY IT_PLAYORDER",
                            new object[] { StringParam("@Id", fProjectId) });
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
        /// 获取项目设备信息
        /// </summary>
        public DataSet GetProjectPlayerInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                // This is the whole project-to-player table; GetProjectFormInfo filters it per
                // project in memory.
                ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PROJECT_PLAYERS");
                return ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 获取设备信息
        /// </summary>
        public DataSet GetPlayersInfo()
        {
            try
            {
                DataSet ds = new DataSet();
                // With a key, only the id, name and screen rate of the project's linked players
                // are returned. Without a key, every column of every player is returned, sorted by
                // name.
                if (fProjectId != "")
                {//获取项目关联的设备
                    ds = Sqlite.ExecuteDataset("SELECT A.PY_ID,A.PY_NAME,A.PY_SCREEN_RATE FROM EB_PLAYER A, EB_PROJECT_PLAYERS B WHERE A.PY_ID = B.PY_ID AND PJ_ID = @Id",
                        new object[] { StringParam("@Id", fProjectId) });
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        return ds;
                    }
                }
                else
                {
                    ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_PLAYER ORDER BY PY_NAME");
                    return ds;
                }
                // Reached only when the query yields no tables at all. An empty result table is
                // still returned inside ds above.
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 获取项目列表表格显示的内容
        /// </summary>
        public DataTable GetProjectFormInfo()
        {
            // The four source tables are loaded once and then filtered per project with
            // DataTable.Select, which avoids one query per row. The shared data type and key
            // decide which projects appear; for example, Search mode with a key lists only
            // matching projects.
            DataTable dtProject = GetProjectInfo().Tables[0];
            DataTable dtProjectItem = GetProjectItemInfo().Tables[0];
            DataTable dtUser = UserInfo.GetAllUserInfo().Tables[0];
            DataTable dtPlayer = GetProjectPlayerInfo().Tables[0];
            System.Drawing.Image defaultImage = null;
            // Clear removes rows but keeps columns, so the computed columns below are added only
            // once per cache instance.
            ProjectTableInfo.Clear();

            //编辑那弹出的时间类型需要由date类型转换至datetime类型
            if (!ProjectTableInfo.Columns.Contains("PJ_UPDATE_DATE_D"))
                ProjectTableInfo.Columns.Add(new DataColumn("PJ_UPDATE_DATE_D", typeof(DateTime)));
            if (!ProjectTableInfo.Columns.Contains("PJ_ValidityTime_D"))
                ProjectTableInfo.Columns.Add(new DataColumn("PJ_ValidityTime_D", typeof(DateTime)));
            if (!ProjectTableInfo.Columns.Contains("PJ_AUDIT_STATUS_Count"))
                ProjectTableInfo.Columns.Add(new DataColumn("PJ_AUDIT_STATUS_Count", typeof(string)));
            foreach (DataRow pinfo in dtProject.Rows)
            {
                DataRow itemProject = ProjectTableInfo.NewRow();
                // CopyRow fills the matching columns from the database row. The computed columns
                // are then overwritten field by field below.
                DataSetUtil.Instance().CopyRow(pinfo, itemProject);
                System.DateTime time;
                // A DataRow returns DBNull.Value for empty fields, not null. Its ToString() is "",
                // so TryParse fails and DBNull is stored; the else branch covers only a literal
                // null.
                if (pinfo["PJ_UPDATE_DATE"] != null)
                {
                    if (System.DateTime.TryParse(pinfo["PJ_UPDATE_DATE"].ToString(), out time))
                    {
                        itemProject["PJ_UPDATE_DATE_D"] = time;
                    }
                    else
                    {
                        itemProject["PJ_UPDATE_DATE_D"] = DBNull.Value;
                    }
                }
                else
                {
                    itemProject["PJ_UPDATE_DATE_D"] = DBNull.Value;
                }

                if (pinfo["PJ_ValidityTime"] != null)
                {
                    if (DateTime.TryParse(pinfo["PJ_ValidityTime"].ToString(), out time))
                    {
                        itemProject["PJ_ValidityTime_D"] = time;
                    }
                    else
                    {
                        itemProject["PJ_ValidityTime_D"] = DBNull.Value;
                    }
                }
                else
                {
                    itemProject["PJ_ValidityTime_D"] = DBNull.Value;
                }
                // PJ_SCENE_ID is one of the base columns, so this add runs only when the setter
                // installed a table without it.
                if (!itemProject.Table.Columns.Contains("PJ_SCENE_ID"))
                {
                    DataColumn column = new DataColumn("PJ_SCENE_ID");
                    itemProject.Table.Columns.Add(column);
                }

                // Name and description are joined for a two-line cell, e.g. "Lobby" and "Main
                // screen" become "Lobby\nMain screen".
                itemProject["PJ_NAMEDESC"] = pinfo["PJ_NAME"].ToString() + "\n" + pinfo["PJ_DESC"].ToString();
                //项目播放信息统计
                string expression = string.Format("IT_PJ_ID = '{0}'", pinfo["PJ_ID"].ToString());
                DataRow[] rowsItems = dtProjectItem.Select(expression);
                // The item count is the number of item rows whose IT_PJ_ID equals this project's
                // id.
                itemProject["PJ_ITEM_COUNT"] = rowsItems.Length;

                // Selects the project's item whose play order is 1, used to choose the thumbnail.
                string expressionlist2 = string.Format("IT_PJ_ID = '{0}' AND IT_PLAYORDER = 1", pinfo["PJ_ID"].ToString());
                DataRow[] rowsItemIMG = dtProjectItem.Select(expressionlist2);
                if (rowsItems.Length > 0)
                {
                    // dtProjectItem is ordered by IT_PLAYORDER, so rowsItems[0] is the
                    // lowest-order item, and its id becomes PJ_SCENE_ID. A project with no items
                    // gets "".
                    itemProject["PJ_SCENE_ID"] = rowsItems[0]["IT_ID"];
                }
                else
                    itemProject["PJ_SCENE_ID"] = "";
                if (rowsItemIMG != null && rowsItemIMG.Length > 0)
                {
                    itemProject["PJ_IMG"] = rowsItems[0]["IT_IMG"]; //缩略图
                }
                else
                {
                    // The default image is fetched from resources at most once per call and shared
                    // by every row that lacks a first item.
                    if (defaultImage == null)
                    {
                        defaultImage = Resource.Bigdefault;
                    }
                    itemProject["PJ_IMG"] = defaultImage;
                }
                // Total play time is the sum of IT_STAYTIME, e.g. items of 10, 15 and 5 give 35. A
                // blank or non-numeric stay time makes int.Parse throw, and nothing in this method
                // catches it.
                int i = 0;
                foreach (DataRow r in rowsItems)//播放时长
                {
                    i += int.Parse(r["IT_STAYTIME"].ToString());
                }
                itemProject["PJ_PLAY_TIME"] = i;
                //发布状态
                if (pinfo["PJ_AUDIT"] == null || pinfo["PJ_AUDIT"].ToString() == "" || pinfo["PJ_AUDIT"].ToString() == "0")
                {
                    // A null, empty or "0" PJ_AUDIT means unpublished. The validity date is
                    // cleared so that unpublished projects show no expiry.
                    itemProject["PJ_AUDIT_STATUS"] = "" + Resource.wdUnpublished + "";
                    itemProject["PJ_AUDIT_STATUS_Count"] = "" + Resource.wdUnpublished + " / " + 0 + "";
                    itemProject["PJ_ValidityTime_D"] = DBNull.Value;
                }
                else
                {

                    // Any other PJ_AUDIT value counts as published. The " / 0" suffix is replaced
                    // below when linked players exist.
                    itemProject["PJ_AUDIT_STATUS"] = "" + Resource.wdPublished + "";
                    itemProject["PJ_AUDIT_STATUS_Count"] = "" + Resource.wdPublished + " / " + 0 + "";
                }
                //创建、修改人
                expression = string.Format("USER_ID = '{0}'", pinfo["PJ_CREATE_ID"].ToString());
                // Creator and updater ids are mapped to login names from the user table, and "" is
                // used when no user matches.
                rowsItems = dtUser.Select(expression);
                if (rowsItems.Length > 0)
                {
                    itemProject["PJ_CREATE_USER"] = rowsItems[0]["USER_LOGIN_NAME"].ToString();
                }
                else
                {
                    itemProject["PJ_CREATE_USER"] = "";
                }

                expression = string.Format("USER_ID = '{0}'", pinfo["PJ_UPDATE_ID"].ToString());
                rowsItems = dtUser.Select(expression);
                if (rowsItems.Length > 0)
                {
                    itemProject["PJ_UPDATE_USER"] = rowsItems[0]["USER_LOGIN_NAME"].ToString();
                }
                else
                {
                    itemProject["PJ_UPDATE_USER"] = "";
                }

                //设备信息统计
                expression = string.Format(" PJ_ID = '{0}'", pinfo["PJ_ID"].ToString());
                // Player links come from EB_PROJECT_PLAYERS, the assignment list maintained by
                // UpdatePlayerProject.
                DataRow[] rowp = dtPlayer.Select(expression);
                if (rowp != null)
                {
                    itemProject["PJ_PLAYERS"] = rowp.Length;
                    // Only published projects with players show a real count, e.g. a published
                    // project with 3 players becomes "<published> / 3"; unpublished ones keep "/
                    // 0".
                    if (rowp.Length > 0 && itemProject["PJ_AUDIT_STATUS"] != null && string.Equals(Resource.wdPublished, itemProject["PJ_AUDIT_STATUS"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        itemProject["PJ_AUDIT_STATUS_Count"] = "" + itemProject["PJ_AUDIT_STATUS"] + " / " + rowp.Length + "";
                    }
                }
                else
                {
                    itemProject["PJ_PLAYERS"] = 0;
                }

                itemProject["PJ_SCREEN_RATE"] = pinfo["PJ_SCREEN_RATE"];

                //添加到列表
                ProjectTableInfo.Rows.Add(itemProject);
            }
            // The shared cached table is returned; ExecuteSelect hands callers a copy of it.
            return ProjectTableInfo;
        }
        ///<summary>
        ///项目节目上移
        ///<param> strPlayOrder 当前播放节目的播放顺序号</param>
        ///<param> strProjectItemId  项目节目ID</param> 
        public bool ProjectItemUp(string strPlayOrder, string strProjectItemId)
        {
            // Order "1" is the first position, so nothing can move above it and false is returned.
            // The check compares the text, not a number.
            if (strPlayOrder != "1")
            {
                // Finds the nearest item in the same project with a lower play order; LIMIT 0,1
                // keeps just that one.
                string sqlStr = "SELECT IT_ID FROM EB_PROJECT_ITEM WHERE IT_PLAYORDER<@PlayOrder AND IT_PJ_ID=@ProjectId ORDER BY IT_PLAYORDER DESC LIMIT 0,1";
                // ExecuteScalarQuery returns null when no earlier item exists, and calling
                // ToString() on it then throws out of this method.
                string PreID = ExecuteScalarQuery(sqlStr, new object[] { StringParam("@PlayOrder", strPlayOrder), StringParam("@ProjectId", fProjectId) }).ToString();
                // The two updates swap positions, e.g. neighbours at orders 2 and 3: moving the
                // item at 3 up gives the previous item 3 and the moved item 2.
                sqlStr = "UPDATE EB_PROJECT_ITEM SET IT_PLAYORDER=IT_PLAYORDER+1 WHERE IT_ID=@ItemId";
                Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ItemId", PreID) });
                sqlStr = "UPDATE EB_PROJECT_ITEM SET IT_PLAYORDER=IT_PLAYORDER-1 WHERE IT_ID=@ItemId";
                Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ItemId", strProjectItemId) });
                return true;
            }
            else
                return false;
        }
        ///<summary>
        ///项目节目下移
        ///<param> strPlayOrder  当前播放节目的播放顺序号</param>
        ///<param> strProjectItemId 项目节目ID</param> 
        public bool ProjectItemDown(string strPlayOrder, string strProjectItemId)
        {
            // The item count is taken as the last position, so orders must run 1..n. An item whose
            // order equals the count is last and cannot move down.
            string sqlStr = "SELECT COUNT(*) FROM EB_PROJECT_ITEM WHERE IT_PJ_ID = @ProjectId";
            string itemCount = ExecuteScalarQuery(sqlStr, new object[] { StringParam("@ProjectId", fProjectId) }).ToString();
            if (strPlayOrder != itemCount.Trim())
            {
                // itemCount is reused here to hold the id of the next item in play order.
                sqlStr = "SELECT IT_ID FROM EB_PROJECT_ITEM WHERE IT_PLAYORDER>@PlayOrder AND IT_PJ_ID=@ProjectId ORDER BY IT_PLAYORDER ASC LIMIT 0,1";
                itemCount = ExecuteScalarQuery(sqlStr, new object[] { StringParam("@PlayOrder", strPlayOrder), StringParam("@ProjectId", fProjectId) }).ToString();
                // Swap mirrors ProjectItemUp: the next item drops back by one and the moved item
                // advances, e.g. 2 and 3 become 3 and 2.
                sqlStr = "UPDATE EB_PROJECT_ITEM SET IT_PLAYORDER=IT_PLAYORDER-1 WHERE IT_ID=@ItemId";
                Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ItemId", itemCount) });
                sqlStr = "UPDATE EB_PROJECT_ITEM SET IT_PLAYORDER=IT_PLAYORDER+1 WHERE IT_ID=@ItemId";
                Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ItemId", strProjectItemId) });
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 根据节目ID来获取单条节目信息
        /// </summary>
        /// <param name="itemId">节目ID</param>
        public DataRow GetProjectItemById(string itemId)
        {
            // A null or empty id returns null without querying.
            if (string.IsNullOrEmpty(itemId))
                return null;
            string sql = "SELECT * FROM EB_PROJECT_ITEM WHERE IT_ID=@ItemId";
            try
            {
                DataSet ds = Sqlite.ExecuteDataset(sql, new object[] { StringParam("@ItemId", itemId) });
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0].Rows[0];
                return null;
            }
            catch
            {
                return null;
            }
        }

        ///<summary>
        ///删除项目
        ///<param> projectIdList  项目ID列表</param>
        public bool DeleteProject(ArrayList projectIdList)
        {
            // For each id the method deletes the items, then the project row, then the cycle rows,
            // and appends "1," to msg. The catch block reads msg to decide the result.
            bool re = true;
            string msg = "";
            try
            {
                foreach (object id in projectIdList)
                {
                    Sqlite.ExecuteNonQuery("DELETE FROM EB_PROJECT_ITEM WHERE IT_PJ_ID = @Id", new object[] { StringParam("@Id", id.ToString()) });
                    Sqlite.ExecuteNonQuery("DELETE FROM EB_PROJECT WHERE PJ_ID = @Id", new object[] { StringParam("@Id", id.ToString()) });
                    Sqlite.ExecuteNonQuery("DELETE FROM eb_project_cycle WHERE PC_PJ_ID = @Id", new object[] { StringParam("@Id", id.ToString()) });
                    msg += "1,";
                }
                if (msg.Length > 0)
                    msg = msg.Substring(0, msg.Length - 1);
                // Page folders are removed only after all database deletes succeed. The `as
                // string` skips ids that are not strings (for example boxed ints), so those
                // folders are left in place. Id "12" maps to
                // <BaseDirectory>\Project\ProjectPage\12.
                foreach (object pId in projectIdList)
                {
                    string id = pId as string;
                    if (!string.IsNullOrEmpty(id))
                    {
                        string folderName = AppDomain.CurrentDomain.BaseDirectory + "\\Project\\ProjectPage\\" + id;
                        DirectoryInfo directory = new DirectoryInfo(folderName);
                        if (directory.Exists)
                        {
                            // true deletes the folder with everything inside it.
                            directory.Delete(true);
                        }
                    }
                }
                return true;
            }
            catch
            {
                // The result depends on where the failure happened. Failing during the database
                // loop leaves msg as "" or "1,1," (untrimmed), whose split contains "", so the
                // method returns false. Failing during folder deletion happens after trimming, so
                // "1,1" splits into only "1" tokens and the method returns true.
                string[] successSum = msg.Split(',');
                foreach (string s in successSum)
                {
                    if (s != "1")
                    {
                        re = false;
                    }
                }
                return re;
            }
        }
        ///<summary>
        ///删除项目节目
        ///<param> strProjectId  项目ID</param>
        ///<param> strProjectItemId  项目节目ID</param>
        ///<param> strPlayOrder  节目播放顺序号</param>
        public bool DeleteProjectItem(string strProjectId, string strProjectItemId, string strPlayOrder)
        {
            bool re = true;
            string msg = "";
            try
            {

                // The item is read before its row is deleted so its file path is still known. A
                // missing item gives null, and indexing it throws into the catch, which returns
                // false.
                DataRow item = GetProjectItemById(strProjectItemId);
                string path=item["IT_URL"].ToString();
                // A stored path without the startup folder is rebased under it, e.g.
                // "\Project\a.jpg" becomes <StartupPath>\Project\a.jpg. The leading backslash is
                // stripped because Path.Combine returns a rooted second argument unchanged.
                if (path.IndexOf(Application.StartupPath) < 0)
                {
                    if (path.StartsWith("\\"))
                        path = path.Substring(1);
                    path = Path.Combine(Application.StartupPath, path);
                }
                string itemPath =path;
                string sqlStr = "DELETE FROM EB_PROJECT_ITEM WHERE IT_ID = @ItemId";
                int i = Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ItemId", strProjectItemId) });

                if (i > 0)
                {
                    // Later items close the gap, e.g. deleting order 2 from 1,2,3,4 leaves 1,2,3.
                    sqlStr = "UPDATE EB_PROJECT_ITEM SET IT_PLAYORDER = IT_PLAYORDER - 1 WHERE IT_PJ_ID=@ProjectId AND IT_PLAYORDER>@PlayOrder";
                    i = Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ProjectId", strProjectId), StringParam("@PlayOrder", strPlayOrder) });

                    msg += "1";
                }
                // The file is deleted even when no row matched the id.
                if (System.IO.File.Exists(itemPath))
                {
                    System.IO.File.Delete(itemPath);
                }
                return re;
            }
            catch
            {
                // msg is "1" only if the row was deleted before the failure, e.g. an error in
                // File.Delete. In that case true is returned; an earlier failure returns false.
                if (msg != "1")
                {
                    re = false;
                }
                return re;
            }
        }
        ///<summary>
        ///删除设备中 设备关联项目下的 所有项目和节目
        ///<param> projectIdList  项目ID列表</param>
        ///<param> playerIdList  设备ID列表</param>
        ///<param> projectNameList  项目名称列表</param>
        public bool DeletePlayerProject(ArrayList projectIdList, ArrayList playerIdList, ArrayList projectNameList)
        {
            try
            {
                // One counter n numbers both player and project placeholders, so names like
                // @Player0 and @Project2 never collide.
                List<object> parameters = new List<object>();
                int n = 0;
                string player = "";
                foreach (object id in playerIdList)
                {
                    string name = "@Player" + n++;
                    // Prepending builds "@Player1,@Player0," in reverse order, and the trailing
                    // comma is cut below. An empty list makes Substring(0, -1) throw, and the
                    // catch returns false.
                    player = name + "," + player;
                    parameters.Add(StringParam(name, id.ToString()));
                }
                player = player.Substring(0, player.Length - 1);
                string project = "";//拼接to化为字符串，以提交到SQLIST中
                foreach (object id in projectIdList)
                {
                    string name = "@Project" + n++;
                    project = name + "," + project;
                    parameters.Add(StringParam(name, id.ToString()));
                }
                project = project.Substring(0, project.Length - 1);
                // Only placeholder names are formatted into the SQL; the ids travel as parameters.
                Sqlite.ExecuteNonQuery(string.Format("DELETE FROM EB_PLAYER_PROJECTS WHERE PY_ID in ({0}) AND PJ_ID IN ({1})", player, project), parameters.ToArray());
                // The task asks the listed players to remove the named projects, and
                // Task.TaskCreate's result becomes this method's result.
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("TaskType", "DeleteProject");
                dic.Add("DeleteProjects", projectNameList);
                return Task.TaskCreate(dic, playerIdList);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除设备下的所有项目
        /// </summary>
        /// <param name="playerIdList">设备ID列表</param>
        public bool DeleteAllProject(ArrayList playerIdList)
        {
            try
            {
                List<object> parameters = new List<object>();
                int n = 0;
                string player = "";
                foreach (object id in playerIdList)
                {
                    string name = "@Player" + n++;
                    player = name + "," + player;
                    parameters.Add(StringParam(name, id.ToString()));
                }
                // As in DeletePlayerProject, an empty player list throws here and the method
                // returns false.
                player = player.Substring(0, player.Length - 1);

                // Removes every project link for the listed players, whatever the project.
                Sqlite.ExecuteNonQuery(string.Format("DELETE FROM EB_PLAYER_PROJECTS WHERE PY_ID in ({0}) ", player), parameters.ToArray());
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("TaskType", "DeleteAllProject");
                // Unlike DeletePlayerProject, this task carries no project names, only its type.
                return Task.TaskCreate(dic, playerIdList);
            }
            catch
            {
                return false;
            }
        }
        ///<summary>
        ///更新项目关联设备的信息
        ///<param> projectId 项目ID</param>
        ///<param> playerIdList  关联的设备ID列表</param>
        public bool UpdatePlayerProject(string projectId, ArrayList playerIdList)
        {
            try
            {
                // The link list is replaced by deleting the project's current links and then
                // inserting one row per player. An empty list leaves the project with no players.
                string sqlStr = "DELETE FROM EB_PROJECT_PLAYERS WHERE PJ_ID = @ProjectId";
                Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ProjectId", projectId) });
                for (int j = 0; j < playerIdList.Count; j++)
                {
                    sqlStr = "INSERT INTO EB_PROJECT_PLAYERS (PJ_ID,PY_ID) VALUES(@ProjectId,@PlayerId)";
                    Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ProjectId", projectId), StringParam("@PlayerId", playerIdList[j].ToString()) });
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 是否存在背景音乐,存在返回true,否则返回false
        /// </summary>
        public bool IsExistBackgroundMusic()
        {
            // With no current project there is nothing to check, so false is returned without
            // querying.
            if (string.IsNullOrEmpty(fProjectId))
                return false;
            try
            {
                string sqlStr = "SELECT COUNT(*) FROM eb_project_item WHERE IT_PJ_ID=@ProjectId AND  IT_issetbm=1";
                // True when at least one item has IT_issetbm = 1. Convert.ToInt32 turns a null
                // scalar into 0.
                if (Convert.ToInt32(ExecuteScalarQuery(sqlStr, new object[] { StringParam("@ProjectId", fProjectId) })) > 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 设置项目为发布状态
        /// </summary>
        /// <param name="pjName">项目名称</param>
        /// <param name="sMusicName">背景音乐</param>
        /// <param name="sPackName">发布包名称</param>
        /// <param name="sPackPwd">发布包解压密码</param>
        /// <param name="sAvailTime">有效期限</param>
        /// <param name="PlayerIds">最终要发送的设备id</param>
        public bool ReleaseProject(string pjName, string sMusicName, string sPackName, string sPackPwd, string sAvailTime, ArrayList PlayerIds)
        {
            // The project comes from fProjectId, so a key must have been selected first.
            if (string.IsNullOrEmpty(fProjectId))
                return false;
            string sqlStr = "";
            try
            {
                foreach (object id in PlayerIds)//重新发布先把原设备数据清除再保存
                {
                    // AND binds tighter than OR, so this deletes the link for this project and
                    // player, plus any row in the table whose PJ_VALIDITYTIME is before today's
                    // date.
                    sqlStr = "DELETE FROM EB_PLAYER_PROJECTS WHERE PJ_ID = @ProjectId AND PY_ID= @PlayerId OR PJ_VALIDITYTIME < DATE('NOW')";
                    Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ProjectId", fProjectId), StringParam("@PlayerId", id.ToString()) });
                    // The validity time is bound as DbType.DateTime here but as a string in the
                    // project update below.
                    sqlStr = "INSERT INTO EB_PLAYER_PROJECTS (PY_ID,PJ_ID,PJ_NAME,PJ_VALIDITYTIME) VALUES(@PlayerId,@ProjectId,@PjName,@AvailTime)";
                    Sqlite.ExecuteNonQuery(sqlStr, new object[] {
                        StringParam("@PlayerId", id.ToString()),
                        StringParam("@ProjectId", fProjectId),
                        Sqlite.GetParameter("@PjName", DbType.String, 0, ParameterDirection.Input, pjName),
                        Sqlite.GetParameter("@AvailTime", DbType.DateTime, 0, ParameterDirection.Input, sAvailTime) });
                }
                // PJ_AUDIT = 1 marks the project published, which GetProjectFormInfo shows for any
                // value other than null, "" or "0".
                sqlStr = "UPDATE EB_PROJECT SET PJ_AUDIT=1, PJ_ZIPNAME=@PackName,PJ_ZIPPWD=@PackPwd,PJ_GBMUSIC=@MusicName,PJ_ValidityTime=@ValidityTime WHERE PJ_ID=@ProjectId";
                Sqlite.ExecuteNonQuery(sqlStr, new object[] {
                    StringParam("@ProjectId", fProjectId),
                    Sqlite.GetParameter("@PackName", DbType.String, 0, ParameterDirection.Input, sPackName),
                    Sqlite.GetParameter("@PackPwd", DbType.String, 0, ParameterDirection.Input, sPackPwd),
                    Sqlite.GetParameter("@MusicName", DbType.String, 0, ParameterDirection.Input, sMusicName),
                    Sqlite.GetParameter("@ValidityTime", DbType.String, 0, ParameterDirection.Input, sAvailTime) });
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 插入节目     
        /// </summary>
        /// <param name="projectId">项目ID</param>
        /// <param name="filename">节目文件路径</param>
        /// <param name="playOrder">播放顺序号</param>
        /// <param name="playTime">播放时间</param>
        /// <param name="sceneName">节目名字</param>
        /// <param name="bgMusic">是否包含背景音乐 1是0否</param>
        /// <returns>返回插入的节目ID</returns>
        public string InsertItemReturnId(string projectId, string filename, int playOrder, string playTime, string sceneName, int bgMusic)
        {
            // Delegates to the full overload with a null item type, which picks the INSERT without
            // IT_TYPE.
            return InsertItemReturnId(projectId, filename, playOrder, playTime, sceneName, bgMusic, null);
        }
        /// <summary>
        /// 插入节目     
        /// </summary>
        /// <param name="projectId">项目ID</param>
        /// <param name="filename">节目文件路径</param>
        /// <param name="playOrder">播放顺序号</param>
        /// <param name="playTime">播放时间</param>
        /// <param name="sceneName">节目名字</param>
        /// <param name="bgMusic">是否包含背景音乐 1是0否</param>
        /// <param name="itemType">节目类型</param>
        /// <returns>返回插入的节目ID</returns>
        public string InsertItemReturnId(string projectId, string filename, int playOrder, string playTime, string sceneName, int bgMusic, string itemType)
        {
            // This resets the published flag of the shared fProjectId, not of the projectId
            // argument, so the current project must be selected first.
            UpdateProjectPublishState();//节目数据有变化，更改项目发布状态
            string sqlStr;
            List<object> parameters = new List<object>();
            parameters.Add(Sqlite.GetParameter("@Url", DbType.String, 0, ParameterDirection.Input, filename));
            parameters.Add(Sqlite.GetParameter("@StayTime", DbType.String, 0, ParameterDirection.Input, playTime));
            parameters.Add(Sqlite.GetParameter("@Name", DbType.String, 0, ParameterDirection.Input, sceneName));
            // IT_NOTE records the startup folder at the time the item is written.
            parameters.Add(Sqlite.GetParameter("@Note", DbType.String, 0, ParameterDirection.Input, Application.StartupPath));
            parameters.Add(StringParam("@ProjectId", projectId));
            if (!string.IsNullOrEmpty(itemType))
            {
                // playOrder and bgMusic are ints, so only digits are formatted into the SQL, e.g.
                // '3' and '1'. The trailing SELECT last_insert_rowid() returns the new row id as a
                // result set in the same command.
                sqlStr = string.Format("INSERT INTO EB_PROJECT_ITEM (IT_PJ_ID,IT_URL,IT_PLAYORDER,IT_STAYTIME,IT_NAME,IT_ISSETBM,IT_NOTE,IT_TYPE) VALUES(@ProjectId,@Url,'{0}',@StayTime,@Name,'{1}',@Note,@Type);SELECT last_insert_rowid();", playOrder, bgMusic);
                parameters.Add(Sqlite.GetParameter("@Type", DbType.String, 0, ParameterDirection.Input, itemType));
            }
            else
            {
                sqlStr = string.Format("INSERT INTO EB_PROJECT_ITEM (IT_PJ_ID,IT_URL,IT_PLAYORDER,IT_STAYTIME,IT_NAME,IT_ISSETBM,IT_NOTE) VALUES(@ProjectId,@Url,'{0}',@StayTime,@Name,'{1}',@Note);SELECT last_insert_rowid();", playOrder, bgMusic);
            }
            DataSet ds = Sqlite.ExecuteDataset(sqlStr, parameters.ToArray());
            // The id is read from the first cell of that result, e.g. "57", and returned as text.
            return ds.Tables[0].Rows[0][0].ToString();
        }
        /// <summary>
        /// 更新节目名字，播放顺序，切换时间
        /// </summary>
        /// <param name="playOrder">播放顺序号</param>
        /// <param name="playTime">播放时间</param>
        /// <param name="sceneName">节目名字</param>
        /// <param name="bgMusic">是否包含背景音乐 1是0否</param>
        /// <param name="itemId">节目ID</param>
        public void UpdateItemInfo(int playOrder, string playTime, string sceneName, int bgMusic, string itemId)
        {
            // The published flag is reset for fProjectId before the item changes, just as
            // InsertItemReturnId does.
            UpdateProjectPublishState();//节目数据有变化，更改项目发布状态
            // As on insert, the int values are formatted in; the text values are bound as
            // parameters.
            string sqlStr = string.Format("UPDATE EB_PROJECT_ITEM SET IT_PLAYORDER='{0}',IT_STAYTIME=@StayTime,IT_NAME=@Name,IT_ISSETBM='{1}',IT_NOTE=@Note WHERE IT_ID=@ItemId", playOrder, bgMusic);
            Sqlite.ExecuteNonQuery(sqlStr, new object[] {
                StringParam("@ItemId", itemId),
                Sqlite.GetParameter("@StayTime", DbType.String, 0, ParameterDirection.Input, playTime),
                Sqlite.GetParameter("@Name", DbType.String, 0, ParameterDirection.Input, sceneName),
                Sqlite.GetParameter("@Note", DbType.String, 0, ParameterDirection.Input, Application.StartupPath) });
        }
        /// <summary>
        /// 更新项目中所有节目的背景音乐设置
        /// </summary>
        /// <param name="bgMusic">背景音乐</param>
        /// <param name="projectID">项目ID</param>
        public void UpdateProjectBackgroundMuisc(int bgMusic, string projectID)
        {
            // Sets the music flag on every item of the project. Unlike item edits, it does not
            // reset the published state.
            string sqlStr = string.Format("UPDATE EB_PROJECT_ITEM SET IT_ISSETBM='{0}' WHERE IT_PJ_ID=@ProjectId", bgMusic);
            Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ProjectId", projectID) });
        }
        /// <summary>
        /// 获取最大的节目顺序号
        /// </summary>
        /// <param name="projectId">项目ID</param>
        /// <returns>节目顺序号</returns>
        public int GetMaxItemOrder(string projectId)
        {
            // MAX over no rows yields one NULL row. Its text is "", Convert.ToInt32("") throws
            // FormatException, and the catch returns 0, so an empty project's next order is 1.
            string sqlStr = "SELECT MAX(IT_PLAYORDER) AS PLAYORDER FROM EB_PROJECT_ITEM WHERE IT_PJ_ID = @ProjectId";
            int i;
            try
            {
                i = Convert.ToInt32(ExecuteScalarQuery(sqlStr, new object[] { StringParam("@ProjectId", projectId) }).ToString());
            }
            catch
            {
                i = 0;
            }
            return i;
        }
        /// <summary>
        /// 更新节目的缩略图
        /// </summary>
        /// <param name="itemId">节目ID</param>
        /// <param name="imageByte">缩略图字节</param>
        public void UpdateItemImage(string itemId, byte[] imageByte)
        {
            // The image bytes are bound as @p through ExecuteBinaryQuery. The id is inlined with
            // single quotes doubled, e.g. O'N becomes 'O''N'.
            string sqlStr = string.Format("UPDATE EB_PROJECT_ITEM SET IT_IMG={0} WHERE IT_ID='{1}'", "@p", (itemId ?? "").Replace("'", "''"));
            Sqlite.ExecuteBinaryQuery(sqlStr, "", imageByte);
        }
        /// <summary>
        /// 更新项目修改人
        /// </summary>
        /// <param name="userId">修改人ID</param>
        public void UpdateProjectOwner(string userId)
        {
            // The timestamp from DateChange.GetDate is formatted into the SQL; the user and
            // project are bound as parameters.
            string sqlStr = string.Format("UPDATE EB_PROJECT SET PJ_UPDATE_ID=@UserId,PJ_UPDATE_DATE='{0}' WHERE PJ_ID=@ProjectId", DateChange.GetDate(DateTime.Now));
            Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@UserId", userId), StringParam("@ProjectId", fProjectId) });
        }

        /// <summary>
        /// 更改完项目数据后，发布状态清空为未发布
        /// </summary>
        private void UpdateProjectPublishState()
        {
            // Without a current project this does nothing.
            if (string.IsNullOrEmpty(fProjectId))
                return;
            string sqlStr = "UPDATE EB_PROJECT SET PJ_AUDIT=0 WHERE PJ_ID=@ProjectId";
            Sqlite.ExecuteNonQuery(sqlStr, new object[] { StringParam("@ProjectId", fProjectId) });
        }

        ///<summary>
        ///根据项目ID读取项目节目ID
        ///<param> id 项目ID</param>
        public string GetProjectItem(string id)
        {
            try
            {
                // Returns the id of the project's first item by play order. An empty project or
                // any error yields an empty string.
                DataSet ds = Sqlite.ExecuteDataset("select * from EB_PROJECT_ITEM WHERE IT_PJ_ID=@ProjectId ORDER BY IT_PLAYORDER",
                    new object[] { StringParam("@ProjectId", id) });
                string re = "";
                if (ds != null || ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0]["IT_ID"].ToString() != "")
                    {
                        re = ds.Tables[0].Rows[0]["IT_ID"].ToString();
                    }
                }
                return re;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        ///<summary>
        ///读取项目节目URL
        ///<param> id 项目ID</param>
        public DataSet SelectProjectItemURL(string id)
        {
            // IT_NOTE holds the startup folder written when the item was inserted or last updated.
            return Sqlite.ExecuteDataset("SELECT IT_URL,IT_ID,IT_NOTE FROM EB_PROJECT_ITEM WHERE IT_PJ_ID =@ProjectId",
                new object[] { StringParam("@ProjectId", id) });
        }
        ///<summary>
        ///更新节目URL
        ///<param> files 文件路径</param>
        ///<param> cid 项目ID</param>
        ///<param> tid 项目节目ID</param>
        public void UpdateProjectItem(string files, string cid, string tid)
        {
            // Both ids must match for a row to change, and IT_NOTE is refreshed to the current
            // startup folder.
            string sqlStr = "UPDATE EB_PROJECT_ITEM SET IT_URL=@Url, IT_NOTE=@Note WHERE IT_PJ_ID=@ProjectId And IT_ID=@ItemId";
            Sqlite.ExecuteNonQuery(sqlStr, new object[] {
                StringParam("@ProjectId", cid),
                StringParam("@ItemId", tid),
                Sqlite.GetParameter("@Url", DbType.String, 0, ParameterDirection.Input, files),
                Sqlite.GetParameter("@Note", DbType.String, 0, ParameterDirection.Input, Application.StartupPath) });
        }
        /// <summary>
        /// 根据项目Id获取设备列表
        /// </summary>
        /// <param name="id">项目ID</param>
        /// <returns>设备ID列表</returns>
        public ArrayList SelectPlayersByProjectId(string id)
        {
            // The result is always a list, never null. It is empty when the query fails or finds
            // no rows, and blank ids are skipped.
            ArrayList playerIdlist = new ArrayList();
            DataSet ds = null;
            try
            {
                ds = Sqlite.ExecuteDataset("SELECT PY_ID FROM EB_PLAYER_PROJECTS WHERE PJ_ID=@ProjectId",
                    new object[] { StringParam("@ProjectId", id) });
            }
            catch { ds = null; }
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRowCollection rowlist = ds.Tables[0].Rows;
                foreach (DataRow item in rowlist)
                {
                    if (item[0] != null && !string.IsNullOrEmpty(item[0].ToString()))
                    {
                        playerIdlist.Add(item[0].ToString());
                    }
                }
            }
            return playerIdlist;
        }

        /// <summary>
        /// Every string parameter in this type goes through here, with DbType.String, size 0 and
        /// direction Input.
        /// </summary>
        private static object StringParam(string name, string value)
        {
            return Sqlite.GetParameter(name, DbType.String, 0, ParameterDirection.Input, value);
        }

        /// <summary>
        /// Returns the first cell of the first table, or null when there is no row. Callers that
        /// call ToString() on that null throw, while Convert.ToInt32 turns it into 0.
        /// </summary>
        private static object ExecuteScalarQuery(string sql, object[] parameters)
        {
            DataSet ds = Sqlite.ExecuteDataset(sql, parameters);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0];
            return null;
        }
       
    }
}
