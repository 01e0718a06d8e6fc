/*
 * Builds SQLite queries that list, for each player and project pairing, the release finish time
 * and the validity end, keeping only pairings whose span overlaps a day range, optionally narrowed
 * to one project, one player or both. A further query reads a project's cycle times for one named
 * cycle entry. Each method fills a literal SQL template with string.Format, passing text ids
 * through Quote first. It then runs the query on the class's single Sqlite block and returns the
 * first table of the result.
 */
using System;
using System.Data;
using Elderel.SqliteData;
using Elderel.Core.Facade;
namespace Elderel.Core.Command.Codes
{
    public static class PlayCalendar
    {
        #region 属性
        /// <summary>
        /// Single access block used by every query in this class; the static initializer creates it
        /// once, when the type is first used.
        /// </summary>
        static SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        #endregion

        /// <summary>
        /// Doubles each single quote so an id can sit inside a '...' literal, e.g. ab'c becomes
        /// ab''c. Null stays null, which string.Format writes as an empty string, so the query then
        /// compares against ''.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 播放计划排期获取

        /// <summary>
        /// 取得播放计划最新排期（含所有）
        /// </summary>
        /// <param name="upper"></param>
        /// <param name="lower"></param>
        /// <returns></returns>
        public static DataTable GetNewestScopeDate(DateTime upper, DateTime lower)
        {
            // Keeps a row when its release finished before midnight after the lower day and its
            // validity time is on or after the upper day; note {0} is upper and {1} is lower. With
            // lower on day D, a finish at any time on D passes, because date(D,'+1 day') is the
            // start of the next day. DISTINCT drops repeated rows from the joins, but two releases
            // with different finish times still give two rows.
            string sql=@"select distinct [plpr].[PJ_ID] as ProjectID, [plpr].[PY_ID] as PlayerID, [plpr].[PJ_NAME] as ProjectName, [pl].[PY_NAME] as PlayerName, [pl].[PY_IP] as PlayerIP, [rel].[PR_FINISH_TIME] as BeginTime,[plpr].[PJ_VALIDITYTIME] as EndTime
from EB_PLAYER_PROJECTS as [plpr]
inner join EB_PROJECT_RELEASE as [rel] on ([rel].[PR_PJ_ID] = [plpr].[PJ_ID] and [rel].[PR_PY_ID] = [plpr].[PY_ID])
inner join EB_PLAYER as [pl] on ([pl].[PY_ID] = [plpr].[PY_ID])
where [rel].[PR_FINISH_TIME] < date('{1}','+1 day') and [plpr].[PJ_VALIDITYTIME] >= date('{0}')";
            // Only the date part is used, formatted as yyyy-MM-dd so SQLite's date() can read it;
            // any time of day in the arguments is dropped.
            sql=string.Format(sql,upper.Date.ToString("yyyy-MM-dd"),lower.Date.ToString("yyyy-MM-dd"));
            return Sqlite.ExecuteDateSet(sql).Tables[0];
        }
        /// <summary>
        /// 取得播放计划最新排期（项目）
        /// </summary>
        /// <param name="upper"></param>
        /// <param name="lower"></param>
        /// <returns></returns>
        public static DataTable GetNewestScopeDateByProject(DateTime upper, DateTime lower, string id)
        {
            // Same range test as GetNewestScopeDate, further limited to one project id in the
            // player project table.
            string sql = @"select distinct [plpr].[PJ_ID] as ProjectID, [plpr].[PY_ID] as PlayerID, [plpr].[PJ_NAME] as ProjectName, [pl].[PY_NAME] as PlayerName, [pl].[PY_IP] as PlayerIP, [rel].[PR_FINISH_TIME] as BeginTime,[plpr].[PJ_VALIDITYTIME] as EndTime
from EB_PLAYER_PROJECTS as [plpr]
inner join EB_PROJECT_RELEASE as [rel] on ([rel].[PR_PJ_ID] = [plpr].[PJ_ID] and [rel].[PR_PY_ID] = [plpr].[PY_ID])
inner join EB_PLAYER as [pl] on ([pl].[PY_ID] = [plpr].[PY_ID])
where ( [rel].[PR_FINISH_TIME] < date('{1}','+1 day') and [plpr].[PJ_VALIDITYTIME] >= date('{0}') ) and ( [plpr].[PJ_ID] = '{2}' )";
            sql = string.Format(sql, upper.Date.ToString("yyyy-MM-dd"), lower.Date.ToString("yyyy-MM-dd"), Quote(id));
            return Sqlite.ExecuteDateSet(sql).Tables[0];
        }
        /// <summary>
        /// Same range test as GetNewestScopeDate, limited to the rows of one player id.
        /// </summary>
        public static DataTable GetNewestScopeDateByPlayer(DateTime upper, DateTime lower, string id)
        {
            string sql = @"select distinct [plpr].[PJ_ID] as ProjectID, [plpr].[PY_ID] as PlayerID, [plpr].[PJ_NAME] as ProjectName, [pl].[PY_NAME] as PlayerName, [pl].[PY_IP] as PlayerIP, [rel].[PR_FINISH_TIME] as BeginTime,[plpr].[PJ_VALIDITYTIME] as EndTime
from EB_PLAYER_PROJECTS as [plpr]
inner join EB_PROJECT_RELEASE as [rel] on ([rel].[PR_PJ_ID] = [plpr].[PJ_ID] and [rel].[PR_PY_ID] = [plpr].[PY_ID])
inner join EB_PLAYER as [pl] on ([pl].[PY_ID] = [plpr].[PY_ID])
where ( [rel].[PR_FINISH_TIME] < date('{1}','+1 day') and [plpr].[PJ_VALIDITYTIME] >= date('{0}') ) and ( [plpr].[PY_ID] = '{2}' )";
            sql = string.Format(sql, upper.Date.ToString("yyyy-MM-dd"), lower.Date.ToString("yyyy-MM-dd"), Quote(id));
            return Sqlite.ExecuteDateSet(sql).Tables[0];
        }
        /// <summary>
        /// Same range test, limited to rows matching both the player id and the project id.
        /// </summary>
        public static DataTable GetNewestScopeDateByPlayerAndProject(DateTime upper, DateTime lower, string playerid, string projectid)
        {
            string sql = @"select distinct [plpr].[PJ_ID] as ProjectID, [plpr].[PY_ID] as PlayerID, [plpr].[PJ_NAME] as ProjectName, [pl].[PY_NAME] as PlayerName, [pl].[PY_IP] as PlayerIP, [rel].[PR_FINISH_TIME] as BeginTime,[plpr].[PJ_VALIDITYTIME] as EndTime
from EB_PLAYER_PROJECTS as [plpr]
inner join EB_PROJECT_RELEASE as [rel] on ([rel].[PR_PJ_ID] = [plpr].[PJ_ID] and [rel].[PR_PY_ID] = [plpr].[PY_ID])
inner join EB_PLAYER as [pl] on ([pl].[PY_ID] = [plpr].[PY_ID])
where ( [rel].[PR_FINISH_TIME] < date('{1}','+1 day') and [plpr].[PJ_VALIDITYTIME] >= date('{0}') ) and ( [plpr].[PY_ID] = '{2}' and [plpr].[PJ_ID] = '{3}' )";
            // The player id fills {2} and the project id {3}; swapping the two arguments would
            // compare each id against the wrong column.
            sql = string.Format(sql, upper.Date.ToString("yyyy-MM-dd"), lower.Date.ToString("yyyy-MM-dd"), Quote(playerid), Quote(projectid));
            return Sqlite.ExecuteDateSet(sql).Tables[0];
        }
        #endregion

        /// <summary>
        /// Returns the start, end and flag columns of the cycle rows for one project whose cycle
        /// name equals weekdate exactly. No date range is applied, and an unmatched pair yields no
        /// rows.
        /// </summary>
        public static DataTable GetWeekCycleDate(string projectID,string weekdate)
        {
            string sql = @"select [cycle].[PC_TIME_START],[cycle].[PC_TIME_END],[cycle].[PC_Flag] from [eb_project_cycle] as [cycle] 
where [cycle].[PC_PJ_ID]='{0}' and [cycle].[PC_CYCLE_NAME]='{1}'";
            sql = string.Format(sql, Quote(projectID), Quote(weekdate));
            return Sqlite.ExecuteDateSet(sql).Tables[0];
        }
    }
}
