/*
 * Saves a task row in EB_TASK with its name/value parameters in EB_TASK_PARAM, then hands the new
 * task id to a push or processing step. Callers first queue parameters with AddParam into the
 * shared static ParamTable, then call Create, which saves and clears them. For Release tasks,
 * Create first removes an earlier still-Created release of the same project for the same player.
 * It then records the release in EB_PROJECT_RELEASE and EB_PROJECT_RELEASE_DETAIL, linking the
 * detail row to the task through a GUID stored as TK_NOTE. Players with OS type "2" get the task
 * id pushed through xmppClient; others run TaskProcess directly.
 */
using System;
using System.Data;
using Elderel.SqliteData;
using Elderel.Core.Facade;
using SocketLibrary;

namespace Elderel.Core.Command
{
    public class TaskCreate : CommandBase
    {
        /// <summary>
        /// Lazily created instance; the constructor is public, so separate instances can also
        /// exist, and every construction resets the shared parameter table.
        /// </summary>
        private static TaskCreate fTaskCreate = null;
        /// <summary>
        /// Static, so all instances share the same pending parameters.
        /// </summary>
        private static DataTable fParamTable;

        public override object Execute(params object[] args)
        {
            return null;
        }

        public static DataTable ParamTable
        {
            get
            {
                // Built on first access from the EB_TASK_PARAM schema supplied by DataSetUtil, and
                // built again after the constructor sets it to null.
                if (fParamTable == null)
                {
                    fParamTable = DataSetUtil.Instance().CreateDataTable("EB_TASK_PARAM");

                }
                return TaskCreate.fParamTable;
            }
        }

        public static TaskCreate Instance()
        {
            if (fTaskCreate == null)
            {
                fTaskCreate = new TaskCreate();

            }
            return fTaskCreate;
        }
        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        public TaskCreate()
        {
            // Drops any parameters queued earlier; the next ParamTable access creates a fresh
            // empty table.
            fParamTable = null;
        }
        public void AddParam(string itemName, string itemValue)
        {
            // The row joins the table before its values are set, and stays there until Create
            // saves and clears it.
            DataRow aRow = ParamTable.NewRow();
            ParamTable.Rows.Add(aRow);
            aRow["TKP_NAME"] = itemName;
            aRow["TKP_VALUE"] = itemValue;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value can sit inside a '...' SQL literal; null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 任务创建过程;
        /// </summary>
        /// <param name="playerId"></param>
        /// <param name="playerOSType"></param>
        /// <param name="taskType"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        public bool Create(string playerId, string playerOSType, OrderType taskType, int priority)
        {

            // Stays empty unless a Release task is created, so TK_NOTE is written only for
            // releases.
            string note = string.Empty;

            if (taskType == OrderType.Release)
            {
                string taskId;
                string projectId = string.Empty;
                string projectName = string.Empty;
                string aSql;
                // If ProjectId or ProjectName is queued more than once the last row wins; a
                // missing name leaves an empty string.
                foreach (DataRow aRow in ParamTable.Rows)
                {
                    if (aRow["TKP_NAME"].ToString() == "ProjectId")
                    {
                        projectId = aRow["TKP_VALUE"].ToString();
                    }
                    if (aRow["TKP_NAME"].ToString() == "ProjectName")
                    {
                        projectName = aRow["TKP_VALUE"].ToString();
                    }
                }

                //1.将之前还未执行的发布任务删除;
                #region Create before release task process
                aSql = string.Format(@"SELECT TK_ID FROM EB_TASK WHERE TK_ID IN (SELECT TKP_TK_ID FROM EB_TASK_PARAM WHERE TKP_NAME = 'ProjectId' AND TKP_VALUE = '{0}') AND  TK_PY_ID = '{1}' AND TK_STATUS = 'Created' AND TK_TYPE = 'Release'", EscapeSql(projectId), EscapeSql(playerId));
               // ExecuteScalar returns only the first matching TK_ID, so at most one earlier
               // pending release is removed per call.
               object aResult= Sqlite.ExecuteScalar(aSql);
               if (aResult != null)
                {
                    taskId = aResult.ToString();
                    // The task's parameter rows are deleted before the task row itself.
                    aSql = string.Format(@"DELETE FROM EB_TASK_PARAM WHERE TKP_TK_ID = '{0}'", EscapeSql(taskId));
                    Sqlite.ExecuteNoquery(aSql);
                    aSql = string.Format(@"DELETE FROM EB_TASK WHERE TK_ID = '{0}'", EscapeSql(taskId));
                    Sqlite.ExecuteNoquery(aSql);
                }

                #endregion

                // This GUID becomes both the detail row key PRD_ID and the new task's TK_NOTE,
                // tying the two records together.
                note = Guid.NewGuid().ToString();
                //2.修改EB_PROJECT_RELEASE及EB_PROJECT_RELEASE_DETAIL表;
                #region project release log
                

                aSql = string.Format(@"SELECT * FROM EB_PROJECT_RELEASE WHERE PR_PY_ID = '{0}' AND PR_PJ_ID = '{1}'", EscapeSql(playerId), EscapeSql(projectId));
                //获得要修改的记录;
                DataSet aSet = Sqlite.ExecuteDateSet(aSql);
                DataRow aPRow = null;
                string prId = string.Empty;
                // An existing release row for this player and project is updated in place;
                // otherwise a new row gets a fresh PR_ID.
                if (aSet.Tables[0].Rows.Count > 0)
                {
                    aPRow = aSet.Tables[0].Rows[0];
                    prId = aPRow["PR_ID"].ToString();
                }
                else
                {
                    aPRow = aSet.Tables[0].NewRow();
                    aSet.Tables[0].Rows.Add(aPRow);
                    prId = Guid.NewGuid().ToString();
                    aPRow["PR_ID"] = prId;
                    aPRow["PR_PY_ID"] = playerId;
                    aPRow["PR_PJ_ID"] = projectId;
                }
                aPRow["PR_PJ_NAME"] = projectName;
                aPRow["PR_LAST_TIME"] = Codes.DateChange.GetDate(DateTime.Now); ;
                // Clearing the finish time returns the release to the unfinished state;
                // Tools.IsReleasedProject counts only rows with both times set.
                aPRow["PR_FINISH_TIME"] = DBNull.Value;

                DataSetUtil dataSetUtil = DataSetUtil.Instance();
                EbFacade.RegisterCommand("DataSetUtil", dataSetUtil);
                // DataSetUtil is registered under its name so the facade can route UpdateDataSet
                // to it, passing the changed DataSet with the select text used to read it.
                bool isSucceed = (bool)EbFacade.ExecuteCommand("DataSetUtil", "UpdateDataSet", aSet, aSql);
                //提交修改,保存Note跟用来插入detail记录的PRD_ID;
                if (isSucceed)
                {
                    // WHERE 1=0 returns no rows but gives an empty table with the detail columns
                    // to add the new row to.
                    aSql = string.Format(@"SELECT * FROM EB_PROJECT_RELEASE_DETAIL WHERE 1=0");
                    aSet = Sqlite.ExecuteDateSet(aSql);
                    DataRow aCRow = aSet.Tables[0].NewRow();
                    aSet.Tables[0].Rows.Add(aCRow);
                    aCRow["PRD_ID"] = note;
                    aCRow["PRD_PR_ID"] = prId;
                    aCRow["PRD_RELEASE_TIME"] = Codes.DateChange.GetDate(DateTime.Now);
                    aCRow["PRD_FINISH_TIME"] = DBNull.Value;
                    // Create goes on to build the task whatever this save returns.
                    isSucceed = Sqlite.UpdateDataset(aSet, aSql);
                }
                #endregion
            }


            DataSet newSet = new DataSet();
            DataTable aTable = DataSetUtil.Instance().CreateDataTable("EB_TASK");
            DataRow newRow = aTable.NewRow();
            // One new GUID per task; the parameter rows and the push or processing step below all
            // reuse it.
            newRow["TK_ID"] = Guid.NewGuid();
            newRow["TK_PY_ID"] = playerId;
            newRow["TK_TYPE"] = taskType.ToString();

            newRow["TK_STATUS"] = "Created";
            newRow["TENAND_ID"] = 1;
            newRow["TK_PRIORITY"] = priority;
            newRow["TK_CREATE_ID"] = 1;
            newRow["TK_CREATE_DATE"] = Codes.DateChange.GetDate(DateTime.Now);
            newRow["TK_UPDATE_ID"] = 1;
            newRow["TK_UPDATE_DATE"] = Codes.DateChange.GetDate(DateTime.Now);
            if(note != string.Empty) newRow["TK_NOTE"] = note;

            aTable.Rows.Add(newRow);
            newSet.Tables.Add(aTable);
            DataSetUtil.Instance().UpdateDataSet(newSet, "SELECT * FROM EB_TASK WHERE 1=0");

            //清除EB_TASK表退出
            newSet.Tables.Clear();



            //2.进行初始化参数插入;
            #region TaskParam
            foreach (DataRow aRow in ParamTable.Rows)
            {
                // Every queued parameter gets its own id and is linked to the new task before
                // being saved.
                aRow["TKP_ID"] = Guid.NewGuid();
                aRow["TKP_TK_ID"] = newRow["TK_ID"];
            }
            //增加TaskParam到DataSet中;
            newSet.Tables.Add(ParamTable.Copy());
            // A copy is added because a DataTable can belong to only one DataSet, which keeps
            // ParamTable free to be cleared and reused.
            DataSetUtil.Instance().UpdateDataSet(newSet, "SELECT * FROM EB_TASK_PARAM WHERE 1=0");

            //清除EB_TASK_PARAM表中数据;
            newSet.Tables.Clear();

            // Clearing here means the next Create saves only parameters queued after this call.
            ParamTable.Rows.Clear();
            #endregion

            //试试所创建的任务是否由客户端推动;
            //0－Android OS;1-iOS;2-Windows;
            if (playerOSType == "2")
            {
                string taskMessage = string.Format("push task '{0}'", newRow["TK_ID"].ToString());
                // The id is wrapped in single quotes before sending, and Create returns true
                // straight after, without running TaskProcess.
                xmppClient.Instance().SendTask(string.Format("'{0}'", newRow["TK_ID"].ToString()));
                return true;
            }

            //与任务顺序启动过程;
            if (taskType.ToString() == "Release")
            {
                // Release tasks go to ProcessTaskFile and every other type to ProcessTaskOrder;
                // their result is what Create returns.
                return TaskProcess.ProcessTaskFile(newRow["TK_ID"].ToString());
            }
            else
            {
                return TaskProcess.ProcessTaskOrder(newRow["TK_ID"].ToString(), taskType);
            }
        }


    }

}
