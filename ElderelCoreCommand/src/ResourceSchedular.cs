/*
 * Holds schedule data for a project. Two property bags describe resources and scene items, and
 * PlayScheduler reads and rewrites rows of the eb_project_cycle table. PlayScheduler keeps the
 * project ID and a cached table in static fields, so every instance shares them, and the last
 * constructor called with a CID decides which project all later queries and saves use. Each save
 * deletes the matching rows and inserts fresh ones: one row per time slot, or one row without
 * times when a day has none. Every string placed in the SQL text has its single quotes doubled
 * first.
 */
using System;
using Elderel.SqliteData;
using System.Data;
using System.Text.RegularExpressions;

namespace Elderel.Core.Command
{
    /// <summary>
    /// Plain settable properties with no logic; the constructor sets every string field except
    /// fExtension to an empty string, so Extension reads null until assigned.
    /// </summary>
    public class ResourceSchedular
    {
        private bool fIsParent;
        private String fApplicationGuidePath;
        private String foldName;
        private String fnewName;
        private String fExtension;
        private String fPathValue;
        private String fFullName;
        private String fType;
        private String fOfficeType;
        private String fBGMusic;
        private bool fIsDif;

        public ResourceSchedular()
        {
            this.fIsParent = false;
            this.fApplicationGuidePath = "";
            this.foldName = "";
            this.fnewName = "";
            this.fPathValue = "";
            this.fFullName = "";
            this.fType = "";
            this.fOfficeType = "";
            this.fBGMusic = "";
            this.fIsDif = false;
        }

        #region  公开的属性

        public bool IsParent
        {
            get
            {
                return this.fIsParent;
            }
            set
            {
                this.fIsParent = value;
            }
        }


        public String ApplicationGuidePath
        {
            get
            {
                return this.fApplicationGuidePath;
            }
            set
            {
                this.fApplicationGuidePath = value;
            }
        }

        public String OldName
        {
            get
            {
                return this.foldName;
            }
            set
            {
                this.foldName = value;
            }
        }

        public String NewName
        {
            get
            {
                return this.fnewName;
            }
            set
            {
                this.fnewName = value;
            }
        }

        public String Extension
        {
            get
            {
                return this.fExtension;
            }
            set
            {
                this.fExtension = value;
            }
        }

        public String PathValue
        {
            get
            {
                return this.fPathValue;
            }
            set
            {
                this.fPathValue = value;
            }
        }

        public String FullName
        {
            get
            {
                return this.fFullName;
            }
            set
            {
                this.fFullName = value;
            }
        }

        public String Type
        {
            get
            {
                return this.fType;
            }
            set
            {
                this.fType = value;
            }
        }

        public String OfficeType
        {
            get
            {
                return this.fOfficeType;
            }
            set
            {
                this.fOfficeType = value;
            }
        }

        public String BGMusic
        {
            get
            {
                return this.fBGMusic;
            }
            set
            {
                this.fBGMusic = value;
            }
        }

        public bool IsDif
        {
            get
            {
                return this.fIsDif;
            }
            set
            {
                this.fIsDif = value;
            }
        }
        #endregion  //公开的属性

    }
    /// <summary>
    /// Property bag for one scene item; every field starts as an empty string.
    /// </summary>
    public class SceneItemSchedular
    {

        private string fUrl;
        private string fStayTime;
        private string fBackgroundMusic;
        private string fPlayOrder;
        private string fItemName;
        private string fApplicationGuidePath;

        public SceneItemSchedular()
        {            
            this.fApplicationGuidePath = "";
            this.fUrl = "";
            this.fStayTime = "";
            this.fBackgroundMusic = "";
            this.fPlayOrder = "";
            this.fItemName="";
       
        }

        #region  公开的属性

        public string ApplicationGuidePath
        {
            get
            {
                return this.fApplicationGuidePath;
            }
            set
            {
                this.fApplicationGuidePath = value;
            }
        }

          public string Url
        {
            get
            {
                return this.fUrl;
            }
            set
            {
                this.fUrl = value;
            }
        }

          public string StayTime
        {
            get
            {
                return this.fStayTime;
            }
            set
            {
                this.fStayTime = value;
            }
        }
          public string BackgroundMusic
        {
            get
            {
                return this.fBackgroundMusic;
            }
            set
            {
                this.fBackgroundMusic = value;
            }
        }
          public string PlayOrder
        {
            get
            {
                return this.fPlayOrder;
            }
            set
            {
                this.fPlayOrder = value;
            }
        }
          public string ItemName
          {
              get
              {
                  return this.fItemName;
              }
              set
              {
                  this.fItemName = value;
              }
          }
       
        #endregion  //公开的属性
    }

    public class PlayScheduler
    {

        /// <summary>
        /// Static, so shared by all instances; every query and save reads it to pick the project.
        /// </summary>
        private static string fCid;
        private static DataTable fPlaySchedulerTableInfo;

        public static string CId
        {
            get { return PlayScheduler.fCid; }
            set { PlayScheduler.fCid = value; }
        }

        /// <summary>
        /// Built lazily on first read from the eb_project_cycle layout through DataSetUtil, and
        /// rebuilt after any constructor resets the field to null.
        /// </summary>
        public static DataTable PlaySchedulerTableInfo
        {
            get
            {
                if (fPlaySchedulerTableInfo == null)
                    fPlaySchedulerTableInfo = DataSetUtil.Instance().CreateDataTable("eb_project_cycle");
                return PlayScheduler.fPlaySchedulerTableInfo;
            }
            set { PlayScheduler.fPlaySchedulerTableInfo = value; }
        }


        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");

        /// <summary>
        /// Clears the shared cached table for all instances but leaves the shared project ID as it
        /// was.
        /// </summary>
        public PlayScheduler()
        {
            PlayScheduler.fPlaySchedulerTableInfo = null;
        }
        public PlayScheduler(string CID)
            : this()
        {
            PlayScheduler.fCid = CID;
        }

        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubling quotes keeps a value such as it's inside its SQL literal as it''s; null
            // stays null, so a caller that then calls a method on the result throws.
            return value == null ? null : value.Replace("'", "''");
        }

        /*
         * 根据类型获取全天的播放周期
         * type：播放计划星期
         */
        public DataTable GetPlayScheduleByType(string type)
        {
            // The type argument is matched against PC_STATE; the result is the first table of the
            // returned set.
            DataSet ds;
            // Results are ordered by the numeric hour of PC_TIME_START, then the text, so slots come
            // out in clock order; a plain text sort would put "10:00" before "9:00".
            string strSql = string.Format("SELECT * FROM eb_project_cycle WHERE PC_PJ_ID = '{0}' AND PC_STATE= '{1}' ORDER BY CAST(PC_TIME_START AS INTEGER), PC_TIME_START", EscapeSql(fCid), EscapeSql(type));
            ds = Sqlite.ExecuteDateSet(strSql);
            return ds.Tables[0];
        }
        /*
         * 根据类型按不同的排序方式获取全天的播放周期
         * type：播放计划星期
         * Order 排序条件
         */
        public DataTable GetPlayScheduleByType(string type,string order)
        {
            DataSet ds;
            // The order clause goes into the SQL unquoted, so it is accepted only if made of word
            // characters, whitespace, commas and parentheses. For example, "PC_TIME_END DESC"
            // passes, while null or text containing a quote or semicolon falls back to the
            // clock-order default.
            if (order == null || !Regex.IsMatch(order, @"^[\w\s,()]+$"))
                order = "CAST(PC_TIME_START AS INTEGER), PC_TIME_START";
            string strSql = string.Format("SELECT * FROM eb_project_cycle WHERE PC_PJ_ID = '{0}' AND PC_STATE= '{1}' ORDER BY {2} ", EscapeSql(fCid), EscapeSql(type), order);
            ds = Sqlite.ExecuteDateSet(strSql);
            return ds.Tables[0];
        }
        /*
         * 根据周期播放计划周一至周天的名称获取全天的播放周期
         * 示例：Mon
         */
        public DataTable GetPlayScheduleByDaysName(string shortDaysName)
        {
            DataSet ds;
            // Only the first three characters of PC_CYCLE_NAME are compared, so "Mon" matches rows
            // named "Monday", as savePlayScheduleWeek writes them.
            string strSql = string.Format("SELECT * FROM eb_project_cycle WHERE PC_PJ_ID = '{0}' AND substr(PC_CYCLE_NAME,1,3)='{1}' ORDER BY CAST(PC_TIME_START AS INTEGER), PC_TIME_START", EscapeSql(fCid), EscapeSql(shortDaysName));
            ds = Sqlite.ExecuteDateSet(strSql);
            return ds.Tables[0];
        }


        #region 保存排期信息
        /*
         * 实时保存排播信息
         * days: 播放计划
         * timedata: 每日时间轴
         */
        public bool savePlaySchedule(string IsDefault, string IsPlay, string type, string days, string timedata)
        {

            // Without a project ID nothing is deleted or inserted.
            if (string.IsNullOrEmpty(fCid)) return false;

            string sql = "";
            try
            {
                // Every argument is escaped once here, so the formats below insert them as they
                // are; fCid is escaped at each use instead.
                IsDefault = EscapeSql(IsDefault);
                IsPlay = EscapeSql(IsPlay);
                type = EscapeSql(type);
                days = EscapeSql(days);
                timedata = EscapeSql(timedata);

                // Replaces only the rows of one day name within this type and project; rows for
                // other days stay.
                sql = string.Format("DELETE FROM eb_project_cycle WHERE PC_PJ_ID = '{0}' AND PC_STATE= '{1}' AND PC_CYCLE_NAME='{2}'", EscapeSql(fCid), type.ToString(), days.ToString());
                Sqlite.ExecuteNoquery(sql);

                // Only "0", after trimming, leads to time slots being written; any other flag
                // value yields a single row without times carrying that flag.
                if (IsPlay.ToString().Trim() == "0")
                {
                    if (timedata.Trim() != "")
                    {
                        // Slots are separated by '$' and each holds "start,end"; for example,
                        // "8:00,12:00$14:00,18:00" gives two rows. A slot without a comma throws
                        // on index 1, the catch returns false, and the earlier DELETE and any
                        // inserts already made stay in effect.
                        string[] st = timedata.Split('$');

                        foreach (string str in st)
                        {
                            sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_TIME_START,PC_TIME_END,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')";
                            sql = string.Format(sql, Guid.NewGuid().ToString(), days, str.Split(',')[0].ToString(), str.Split(',')[1].ToString(),
                                type, EscapeSql(fCid), IsDefault, IsPlay);

                            Sqlite.ExecuteNoquery(sql);
                        }
                    }
                    else
                    {
                        // With no slots, one row without times is kept for the day, flagged "1".
                        sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')";
                        sql = string.Format(sql, Guid.NewGuid().ToString(), days, type, EscapeSql(fCid), IsDefault, "1");
                        Sqlite.ExecuteNoquery(sql);
                    }
                }
                else
                {
                    sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')";
                    sql = string.Format(sql, Guid.NewGuid().ToString(), days, type, EscapeSql(fCid), IsDefault, IsPlay);
                    Sqlite.ExecuteNoquery(sql);
                }

                return true;
            }
            catch
            {
                // Any failure, including a null argument reaching ToString or Trim, ends as false
                // with no detail.
                return false;
            }
        }

        /*
         * 实时保存排播信息
         * days: 播放计划
         * timedata: 每日时间轴
         */
        public bool savePlayScheduleWeek(string IsDefault, string IsPlay, string type, string days, string timedata)
        {

            if (string.IsNullOrEmpty(fCid)) return false;

            string sql = "";
            try
            {
                IsDefault = EscapeSql(IsDefault);
                IsPlay = EscapeSql(IsPlay);
                type = EscapeSql(type);
                timedata = EscapeSql(timedata);

                // Every day of this type is deleted here, because the input describes the whole
                // week.
                sql = string.Format("DELETE FROM eb_project_cycle WHERE PC_PJ_ID = '{0}' AND PC_STATE= '{1}' ", EscapeSql(fCid), type.ToString());
                Sqlite.ExecuteNoquery(sql);

                if (IsPlay.ToString().Trim() == "0")
                {
                    if (timedata.Trim() != "")
                    {
                        // Days are separated by '&', each written as "Abbr|slots" with
                        // '$'-separated "start,end" slots. For example,
                        // "Mon|8:00,12:00$14:00,18:00&Tue|" writes two Monday rows and one Tuesday
                        // row without times, flagged "1". A day piece lacking '|' throws on st[1],
                        // and the method returns false after the delete.
                        string[] sts = timedata.Split('&');
                        string[] st = null;
                        string[] sd = null;
                        foreach (string str in sts)
                        {
                            st = str.Split('|');
                            if (st[1].ToString().Trim() != "")
                            {
                                sd = st[1].ToString().Trim().Split('$');
                                foreach (string sstr in sd)
                                {
                                    sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_TIME_START,PC_TIME_END,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')";
                                    // WeekDay turns the abbreviation into the full name stored in
                                    // PC_CYCLE_NAME, which GetPlayScheduleByDaysName later matches
                                    // by its first three letters.
                                    sql = string.Format(sql, Guid.NewGuid().ToString(), WeekDay(st[0].ToString()), sstr.Split(',')[0].ToString(), sstr.Split(',')[1].ToString(),
                                        type, EscapeSql(fCid), IsDefault, IsPlay);

                                    Sqlite.ExecuteNoquery(sql);
                                }
                            }
                            else
                            {
                                sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')";
                                sql = string.Format(sql, Guid.NewGuid().ToString(), WeekDay(st[0].ToString()), type, EscapeSql(fCid), IsDefault, "1");
                                Sqlite.ExecuteNoquery(sql);
                            }
                        }
                    }
                    else
                    {
                        // Empty timedata gives seven rows, one per weekday, without times and
                        // flagged "1".
                        foreach (string str in weekStr)
                        {
                            sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')";
                            sql = string.Format(sql, Guid.NewGuid().ToString(), str, type, EscapeSql(fCid), IsDefault, "1");
                            Sqlite.ExecuteNoquery(sql);
                        }
                    }


                }
                else
                {
                    // Any flag other than "0" also yields the seven rows, flagged "1" whatever
                    // IsPlay holds.
                    foreach (string str in weekStr)
                    {
                        sql = "INSERT INTO eb_project_cycle(PC_ID,PC_CYCLE_NAME,PC_STATE,PC_PJ_ID,PC_Default,PC_Flag) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')";
                        sql = string.Format(sql, Guid.NewGuid().ToString(), str, type, EscapeSql(fCid), IsDefault, "1");
                        Sqlite.ExecuteNoquery(sql);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Keeps only the '$'-separated pieces that split into exactly two comma parts, trims them
        /// and rejoins them with '$', falling back to the whole day when none remain. For example,
        /// "8:00,9:00$bad$ 10:00,11:00 " gives "8:00,9:00$10:00,11:00", and "bad" alone gives
        /// "0:00,23:59".
        /// </summary>
        private string ChangeTime(string time)
        {
            string value = "";
            foreach (string str in time.Split('$'))
            {
                if (str.Split(',').Length == 2)
                {
                    value += string.Format("{0}$", str.ToString().Trim());
                }
            }
            if (value.Trim() != "")
            {
                // Drops the '$' appended after the last kept piece.
                value = value.Substring(0, value.Length - 1);
            }
            else
            {
                value = "0:00,23:59";
            }
            return value;
        }

        //设置周
        private string WeekDay(string type)
        {
            // The match is case-sensitive after trimming; an unknown abbreviation returns an empty
            // string, which then becomes the stored cycle name.
            string value = "";
            switch (type.Trim())
            {
                case "Mon":
                    value = "Monday"; break;
                case "Tue":
                    value = "Tuesday"; break;
                case "Wed":
                    value = "Wednesday"; break;
                case "Thu":
                    value = "Thursday"; break;
                case "Fri":
                    value = "Friday"; break;
                case "Sat":
                    value = "Saturday"; break;
                case "Sun":
                    value = "Sunday"; break;
            }
            return value;
        }

        /// <summary>
        /// Full day names in Monday-to-Sunday order, the same names WeekDay returns, used for the
        /// seven default rows.
        /// </summary>
        private static string[] weekStr = new string[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
        #endregion
    }
}
