/*
 * Manages projects and their items in a SQLite database. The current project id, name and item
 * list live in static fields that every Project instance shares. ExecuteEasy dispatches on a
 * command name in args[0], stores args[0] and args[1] in the inherited source and KeyID members,
 * and hands any further args to a helper. The helpers find the lowest free numbered default name,
 * insert a project row and return its new row id, count projects with a given name, and step
 * through ProjectItems in order.
 */
using System;
using System.Collections.Generic;
using Elderel.SqliteData;
using System.Data.Common;
using Elderel.ResourceLib;
using Elderel.Core.Command.Codes;

namespace Elderel.Core.Command
{
    public class Project : CommandBase
    {

        #region sqlite数据库设置
        /// <summary>
        /// 连接访问配置 全局静态变量
        /// </summary>
        public static Elderel.SqliteData.SqliteAccessBlock Sqlite = Elderel.SqliteData.SqliteAccessBlock.CreateBlock("");
        #endregion

        #region public

        /// <summary>
        /// Each new Project replaces the shared static ProjectItems list with an empty one. Until
        /// the first Project is constructed, ProjectItems is null and GetNextItem would throw.
        /// </summary>
        public Project()
        {
            _ProjectItems = new List<ProjectItem>();
        }

        /// <summary>
        /// Id and Name are static, so they describe one current project for the whole process,
        /// whichever instance is used.
        /// </summary>
        private static string _Id;
        public static string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private static string _Name;
        public static string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private static List<ProjectItem> _ProjectItems;
        public static List<ProjectItem> ProjectItems
        {
            get { return _ProjectItems; }
        }

        public override object Execute(params object[] args)
        {
            return null;
        }

        public override object ExecuteSelect(params object[] args)
        {
            return base.ExecuteSelect(args);
        }

        /// <summary>
        /// Every command requires args[1]. GetNextItem also reads args[2], GetNewName reads args[2]
        /// and args[3], and ReturnInsertNewProjectName reads args[2] to args[4]. An unknown command
        /// name returns null.
        /// </summary>
        public override object ExecuteEasy(params object[] args)
        {
            object _result = null;

            source = args[0].ToString();
            KeyID = args[1].ToString();

            switch (source)
            {
                case "GetNextItem":
                    _result = GetNextItem((ProjectItem)args[2]);
                    break;
                case "GetNewName":
                    _result = GetNewName(args[2].ToString(), args[3].ToString());
                    break;
                case "GetNewProjectName":
                    _result = GetNewProjectName();
                    break;
                case "ReturnInsertNewProjectName":
                    _result = ReturnInsertNewProjectName(args[2].ToString(), args[3].ToString(), args[4].ToString());
                    break;
                case "ReProjectCountByName":
                    _result = ReProjectCountByName(args[2].ToString());
                    break;
            }

            return _result;
        }

        /// <summary>
        /// When currentItem is null, IndexOf is skipped and the first item is returned. An item not
        /// in the list gives -1 from IndexOf and also yields the first item; the last item yields
        /// null. Example: with three items and the second one passed, index 1 becomes 2 and the
        /// third item is returned.
        /// </summary>
        public ProjectItem GetNextItem(ProjectItem currentItem)
        {
            if (ProjectItems.Count > 0)
            {
                int index = -1;

                if (currentItem != null)
                {
                    index = ProjectItems.IndexOf(currentItem);
                }

                if (++index < ProjectItems.Count)
                {
                    return ProjectItems[index];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the lowest free numbered name. For "project" it tries "New elbelor 1", "New
        /// elbelor 2" and so on; for "projectitem" it tries scene names within projectId. Any
        /// other type leaves the SQL empty, so the query fails and a tick-based name comes back.
        /// </summary>
        public static string GetNewName(string type, string projectId)
        {
            bool findNameIsExists = true;
            string newName = "";
            string strSQL = "";
            string table_name = string.Empty;
            string item_name = string.Empty;
            string like_name = string.Empty;
            switch (type.ToLower())
            {
                case "project":
                    table_name = "EB_PROJECT";
                    item_name = "PJ_NAME";
                    like_name = "New elbelor ";
                    strSQL = string.Format("SELECT COUNT(*) AS NUM FROM {0} WHERE {1} LIKE '{2}%'", table_name, item_name, like_name);
                    break;
                case "projectitem":
                    table_name = "EB_PROJECT_ITEM";
                    item_name = "IT_PJ_ID";
                    like_name = Resource.wdScene + " ";
                    // For scenes, the first query counts the items of the given project. Candidate
                    // names are the Resource.wdScene text followed by a space and a number.
                    strSQL = string.Format("SELECT COUNT(*) AS NUM FROM {0} WHERE {1} = '{2}'", table_name, item_name, Global.EscapeSql(projectId));
                    break;
                default:
                    break;
            }
            try
            {
                // If this first query throws, control jumps to the outer catch, which returns a
                // tick-based name.
                int count = Convert.ToInt32(Sqlite.ExecuteScalar(strSQL));
                findNameIsExists = true;

                count = 0;
                // Example: if "New elbelor 1" and "New elbelor 2" exist and "New elbelor 3" does
                // not, the probes return 1, 1 and 0, and "New elbelor 3" is returned.
                while (findNameIsExists)
                {
                    count++;
                    newName = string.Format("{0}{1}", like_name, count);
                    switch (type.ToLower())
                    {
                        case "project":
                            table_name = "EB_PROJECT";
                            item_name = "PJ_NAME";
                            like_name = "New elbelor ";
                            strSQL = string.Format("SELECT COUNT(*) AS num FROM {0} WHERE {1}='{2}'", table_name, item_name, Global.EscapeSql(newName));
                            break;
                        case "projectitem":
                            table_name = "EB_PROJECT_ITEM";
                            item_name = "IT_PJ_ID";
                            like_name = Resource.wdScene + " ";
                            // A scene probe matches both the project id and IT_Name, so the same
                            // scene name can repeat across different projects.
                            strSQL = string.Format("SELECT COUNT(*) AS num FROM {0} WHERE {1}='{2}' and IT_Name='{3}' ", table_name, item_name, Global.EscapeSql(projectId), Global.EscapeSql(newName));
                            break;
                        default:
                            break;
                    }
                    try
                    {
                        if (Convert.ToInt32(Sqlite.ExecuteScalar(strSQL)) == 0)
                        {
                            findNameIsExists = false;
                        }
                        else
                        {
                            findNameIsExists = true;
                        }
                    }
                    catch
                    {
                        // A failing probe query ends the loop with an empty string rather than the
                        // tick-based name.
                        findNameIsExists = false;
                        newName = "";
                    }
                }
                return newName;
            }
            catch
            {
                // The fallback is "elbelor" followed by the digits of the current
                // DateTime.Now.Ticks value.
                return "elbelor" + DateTime.Now.Ticks.ToString();
            }
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        private string GetNewProjectName()
        {
            // The number of names that start with "New elbelor " becomes the starting point.
            // Example: with two such projects, probing begins at "New elbelor 3" and counts upward
            // until a free name is found, so gaps below the count are never reused.
            string strSQL = "SELECT COUNT(*) AS NUM FROM EB_PROJECT WHERE PJ_NAME LIKE 'New elbelor %'";
            try
            {
                int count = Convert.ToInt32(Sqlite.ExecuteScalar(strSQL));
                bool findNameIsExists = true;
                string newName = "";

                while (findNameIsExists)
                {
                    count++;
                    newName = string.Format("New elbelor {0}", count);
                    strSQL = string.Format("SELECT COUNT(*) AS num FROM EB_PROJECT WHERE PJ_NAME='{0}'", newName);

                    try
                    {
                        if (Convert.ToInt32(Sqlite.ExecuteScalar(strSQL)) == 0)
                        {
                            findNameIsExists = false;
                        }
                        else
                        {
                            findNameIsExists = true;
                        }
                    }
                    catch
                    {
                        // Both a failing probe here and a failing count query in the outer catch
                        // give an empty string.
                        findNameIsExists = false;
                        newName = "";
                    }
                }
                return newName;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Inserts one EB_PROJECT row. The static UserInfo.UserID fills both the creator and
        /// updater columns, and the same DateChange.GetDate form is used for both dates. A null
        /// UserID comes back null from EscapeSql and is formatted as an empty string.
        /// </summary>
        public string ReturnInsertNewProjectName(string projectName, string resolution, string note)
        {
            string strSQL = "INSERT INTO EB_PROJECT (PJ_NAME,PJ_CREATE_ID,PJ_CREATE_DATE, PJ_UPDATE_ID,PJ_UPDATE_DATE, PJ_SCREEN_RATE, PJ_DESC,PJ_GUID) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');SELECT last_insert_rowid();";

            strSQL = string.Format(strSQL, Global.EscapeSql(projectName), Global.EscapeSql(UserInfo.UserID), DateChange.GetDate(DateTime.Now), Global.EscapeSql(UserInfo.UserID), DateChange.GetDate(DateTime.Now), Global.EscapeSql(resolution), Global.EscapeSql(note), Guid.NewGuid().ToString());
            // The batch ends with SELECT last_insert_rowid(), the rowid SQLite assigned to this
            // insert, and that scalar is returned as a string.
            return Sqlite.ExecuteScalar(strSQL).ToString();
        }
        /// <summary>
        /// Returns the raw scalar object from the count query without converting it to an int; the
        /// name is matched exactly after its quotes are doubled.
        /// </summary>
        public object ReProjectCountByName(string projectName)
        {
            string strSQL = string.Format("SELECT COUNT(*) AS num FROM EB_PROJECT WHERE PJ_NAME='{0}'", Global.EscapeSql(projectName));
            return Sqlite.ExecuteScalar(strSQL);
        }
        #endregion
    }
}
