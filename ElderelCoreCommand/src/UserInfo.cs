/*
 * Loads and deletes user rows in the UR_USERS SQLite table. It keeps the logged-in user's display
 * name and id in static fields that other commands read, such as Project when it stamps creator
 * ids. ExecuteSelect and ExecuteDelete dispatch on args[0] and store args[0] and args[1] in the
 * inherited source and KeyID members; Execute does nothing. LoginUserName must be set before
 * GetUserInfo runs, so that GetUserInfo can fill UserName and UserID from the first matching row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Elderel.SqliteData;
using System.Security.Cryptography;

namespace Elderel.Core.Command
{
    public class UserInfo : CommandBase
    {
        #region sqlite数据库设置
        /// <summary>
        /// 连接访问配置 全局静态变量
        /// </summary>
        public static Elderel.SqliteData.SqliteAccessBlock Sqlite = Elderel.SqliteData.SqliteAccessBlock.CreateBlock("");
        #endregion
        public static string UserName;
        public static string LoginUserName;
        public static string UserID;
        public override object Execute(params object[] args)
        {
            object _result = null;
            return _result;
        }

        public override object ExecuteSelect(params object[] args)
        {
            DataSet _result = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();


            switch (source)
            {
                case "GetUserInfo":
                    _result = GetUserInfo();
                    break;
                case "GetAllUserInfo":
                    _result = GetAllUserInfo();
                    break;
            }
            return _result;
        }

        public override object ExecuteDelete(params object[] args)
        {
            object _result = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();


            switch (source)
            {
                case "DeleteProject":
                    _result = DeleteProject((System.Collections.ArrayList)args[2]);
                    break;
            }

            return _result;
        }
        public static DataSet GetUserInfo()
        {
            try
            {
                DataSet _dataSet = new DataSet();

                // An empty login name skips the query and leaves an empty DataSet. A null login
                // name passes this check, and because EscapeSql returns null, it is queried as ''.
                if (LoginUserName != "")
                {
                    _dataSet = Sqlite.ExecuteDateSet(string.Format("SELECT * FROM UR_USERS WHERE USER_LOGIN_NAME = '{0}' ORDER BY USER_CREATE_DATE" , Global.EscapeSql(LoginUserName)));
                }

                // With no table or no row, the indexers throw and the inner catch leaves UserName
                // and UserID holding their earlier values. With several rows, the first row in
                // ascending USER_CREATE_DATE order wins.
                try
                {
                    UserName = _dataSet.Tables[0].Rows[0]["USER_NAME"].ToString();
                    UserID = _dataSet.Tables[0].Rows[0]["USER_ID"].ToString();
                }

                catch
                {

                }

                return _dataSet;


            }
            catch
            {
                return null;
            }

        }

        public static DataSet GetAllUserInfo()
        {
            try
            {
                DataSet _dataSet = new DataSet();
                
                    _dataSet = Sqlite.ExecuteDateSet("SELECT * FROM UR_USERS ORDER BY USER_CREATE_DATE");
                
                return _dataSet;


            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 根据用户ID删除用户
        /// </summary>
        /// <param name="userIds">要删除用户的userId</param>
        /// <returns></returns>
        public bool DeleteProject(System.Collections.ArrayList userIds)
        {
            // Deletes one user per statement, turning each id into a string with Convert.ToString.
            // A failure stops the loop and returns false, and rows deleted in earlier iterations
            // stay deleted. A null list also returns false.
            try
            {
                foreach (object userId in userIds)
                {
                    Sqlite.ExecuteNoquery(string.Format("DELETE FROM UR_USERS WHERE USER_ID = '{0}'", Global.EscapeSql(Convert.ToString(userId))));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
