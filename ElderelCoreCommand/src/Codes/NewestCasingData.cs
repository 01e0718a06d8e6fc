/*
 * Loads the newest play records for a window of days around a query date, then turns them into
 * per-day, per-hour and non-overlapping time-slice views and JSON text. The GetArea methods work
 * out the window, fetch a DataTable from PlayCalendar and pass it to BindFormDataTable, which
 * keeps one record per player and program name. GetGroupDate takes those records and a day offset
 * from BeginTime, and attaches a sorted, linked chain of PlayDayTime slots built from the weekly
 * cycle table. DateConvertHour and DateConvertSubsection turn day results into hourly buckets or
 * split segments, and the ToJSON methods serialise those segments.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Elderel.Core.Command.Codes
{
    /// <summary>
    /// 最新节目播放数据
    /// </summary>
    public class NewestCasingData : CasingData
    {
        /// <summary>
        /// 时间轴上 覆盖的天数 如果 值是 7 就能得到一个星期的时间段    
        /// 请勿初始化为小于1的数
        /// </summary>
        private readonly int _Groups = 1;        
        /// <summary>
        /// 构造
        /// </summary>
        public NewestCasingData()            
        {
            // The parameterless and date constructors default the window to seven days; the groups
            // overloads chain to them and then overwrite this value.
            _Groups = 7;
        }
        /// <summary>
        /// 构造 重载
        /// </summary>
        /// <param name="query">查询的时间</param>
        public NewestCasingData(DateTime query)
            : base(query)
        {
            _Groups = 7;
        }
        /// <summary>
        /// 构造 重载 自定义时间轴上 覆盖的天数
        /// </summary>
        /// <param name="groups">时间轴上 覆盖的天数</param>
        public NewestCasingData(int groups)
            : this()
        {
            // Zero or negative counts are rejected before assignment, so the window built by the
            // GetArea methods always covers at least one day.
            if (groups < 1)
            {
                throw new ArgumentException("groups < 1");
            }
            _Groups = groups;
        }
        /// <summary>
        /// 构造 重载 自定义时间轴上 覆盖的天数
        /// </summary>
        /// <param name="query">查询的时间</param>
        /// <param name="groups">时间轴上 覆盖的天数</param>
        public NewestCasingData(DateTime query, int groups)
            : this(query)
        {
            // The date constructor this chains to has already set 7; a valid groups value replaces
            // it here.
            if (groups < 1)
            {
                throw new ArgumentException("groups < 1");
            }
            _Groups = groups;
        }
        /// <summary>
        /// 时间轴上 覆盖的天数 如果 值是 7 就能得到一个星期的时间段
        /// </summary>
        /// <returns>天数</returns>
        public override int Groups
        {
            get { return _Groups; }
        }
        /// <summary>
        /// 解析临时表数据
        /// </summary>
        /// <param name="dbdatas">临时表数据</param>
        /// <returns>播放数据</returns>
        private SPCMetadata[] BindFormDataTable(DataTable dbdatas)
        {
            // Stays empty when the table is null, so callers get a zero-length array rather than
            // null.
            List<SPCMetadata> spcs = new List<SPCMetadata>();
            DateTime dt;
            if (dbdatas != null)
            {
                PlayInfor infor;
                List<PlayInfor> infors = new List<PlayInfor>();
                foreach (DataRow row in dbdatas.Rows)
                {
                    if (row != null)
                    {
                        infor = new PlayInfor();
                        // Columns are read with ToString, so a DBNull value becomes an empty
                        // string rather than null.
                        infor.ProjectID = row["ProjectID"].ToString();
                        infor.PlayerID = row["PlayerID"].ToString();
                        infor.ProjectName = row["ProjectName"].ToString();
                        infor.PlayerName = row["PlayerName"].ToString();
                        infor.PlayerIP = row["PlayerIP"].ToString();
                        try
                        {
                            // A value that does not parse leaves the time unchanged; only an
                            // exception from the column lookup, such as a missing column, skips
                            // the row.
                            if (DateTime.TryParse(row["BeginTime"].ToString(), out dt))
                            {
                                infor.BeginTime = dt;
                            }
                        }
                        catch
                        {
                            continue;
                        }
                        try
                        {
                            if (DateTime.TryParse(row["EndTime"].ToString(), out dt))
                            {
                                infor.EndTime = dt;
                            }
                        }
                        catch
                        {
                            continue;
                        }
                        // Rows are collapsed by PlayerID plus ProjectName. On a match, the row
                        // with the strictly later BeginTime replaces the stored one and a tie
                        // keeps the earlier row, so rows starting on day 1 and day 3 leave only
                        // the day 3 row.
                        for (int i = 0; i < infors.Count; i++)
                        {
                            PlayInfor tmp = infors[i];
                            if (tmp.PlayerID == infor.PlayerID
                                && tmp.ProjectName == infor.ProjectName)
                            {
                                if (infor.BeginTime.CompareTo(tmp.BeginTime) > 0)
                                {
                                    infors[i] = infor;
                                }
                                // Clearing infor tells the check below that the row was merged and
                                // must not be appended.
                                infor = null;
                                break;
                            }
                        }
                        if (infor != null)
                        {
                            infors.Add(infor);
                        }
                    }
                }
                SPCMetadata t;
                foreach (PlayInfor tmp in infors)
                {
                    if (tmp != null)
                    {
                        t = new SPCMetadata();
                        // Key is the ProjectID, so entries from different players of one project
                        // share a key.
                        t.Key = tmp.ProjectID;
                        t.Data = tmp;
                        spcs.Add(t);
                    }
                }
            }
            return spcs.ToArray();
        }
        /// <summary>
        /// 获取一个查询时间的查询范围的数据 本查询只升级 存储节目数据
        /// </summary>
        /// <returns>全部数据</returns>
        public override SPCMetadata[] GetAreaDatas()
        {
            int n = UpperLowerCalculate(QueryDate);//计算查询日期 前几天时间
            int y = Groups - 1 - n;//计算查询日期 后几天时间 
            DateTime begin, end;
            DataTable datas;
            // The window runs from n days before to y days after the query day, always Groups days
            // inclusive and with time of day dropped: with Groups 7 and n 2, y is 4 and the range
            // is day -2 to day +4.
            begin = QueryDate.Date.AddDays(
                -1 * n);
            end = QueryDate.Date.AddDays(y);
            datas = PlayCalendar.GetNewestScopeDate(
                begin, end);
            return BindFormDataTable(datas);
        }
        /// <summary>
        /// 获取一个查询时间的查询范围的数据 本查询只升级专区节目数据
        /// </summary>
        /// <param name="id">专区节目id</param>
        /// <returns>指定节目数据</returns>
        public override SPCMetadata[] GetAreaProjectDatas(string id)
        {
            // Same window as GetAreaDatas; only the PlayCalendar query differs, filtered by
            // program id.
            int n = UpperLowerCalculate(QueryDate);//计算查询日期 前几天时间
            int y = Groups - 1 - n;//计算查询日期 后几天时间 
            DateTime begin, end;
            DataTable datas;
            begin = QueryDate.Date.AddDays(
                -1 * n);
            end = QueryDate.Date.AddDays(y);
            datas = PlayCalendar.GetNewestScopeDateByProject(
                begin, end, id);
            return BindFormDataTable(datas);
        }
        /// <summary>
        /// 获取一个查询时间的查询范围的数据 本查询只升级播放器节目数据
        /// </summary>
        /// <param name="id">播放器id</param>
        /// <returns>指定播放器</returns>
        public override SPCMetadata[] GetAreaPlayerDatas(string id)
        {
            // Same window as GetAreaDatas, filtered by player id.
            int n = UpperLowerCalculate(QueryDate);//计算查询日期 前几天时间
            int y = Groups - 1 - n;//计算查询日期 后几天时间 
            DateTime begin, end;
            DataTable datas;
            begin = QueryDate.Date.AddDays(
                -1 * n);
            end = QueryDate.Date.AddDays(y);
            datas = PlayCalendar.GetNewestScopeDateByPlayer(
                begin, end, id);
            return BindFormDataTable(datas);
        }
        /// <summary>
        /// 获取一个查询时间的查询范围的数据 本查询只升级指定播放器播放指定专区节目数据
        /// </summary>
        /// <param name="playerid">播放器id</param>
        /// <param name="projectid">专区id</param>
        /// <returns>指定播放器中指定专区节目</returns>
        public override SPCMetadata[] GetAreaPlayerAndProjectDatas(
            string playerid,
            string projectid)
        {
            // Same window as GetAreaDatas, filtered by both player id and program id.
            int n = UpperLowerCalculate(QueryDate);//计算查询日期 前几天时间
            int y = Groups - 1 - n;//计算查询日期 后几天时间 
            DateTime begin, end;
            DataTable datas;
            begin = QueryDate.Date.AddDays(
                -1 * n);
            end = QueryDate.Date.AddDays(y);
            datas = PlayCalendar.GetNewestScopeDateByPlayerAndProject(
                begin, end,
                playerid, projectid);
            return BindFormDataTable(datas);
        }
        /// <summary>
        /// 查询 时间轴 数据中的某一天的数据
        /// </summary>
        /// <param name="datas">原始数据，由构造方法Get->{XXX}而来 这些方法是原始数据获取方法 而位于 CasingData 抽象类中</param>
        /// <param name="group">想要取的那一天 即从 BeginTime 起算的天数偏移</param>
        /// <returns>播放数据</returns>
        public override SPCMetadata[] GetGroupDate(
            SPCMetadata[] datas,
            int group)
        {
            // A null input gives null, while an input with no matching record gives an empty
            // array.
            if (datas != null)
            {
                List<SPCMetadata> spcs = new List<SPCMetadata>();
                SPCMetadata spc, tmp;
                PlayInfor infor;
                DataTable table;
                PlayDayTime ptime = null;
                // The offset counts whole days from BeginTime, so group 0 is BeginTime itself.
                DateTime target = BeginTime.AddDays(group);
                int i;
                DataRow rs;
                List<PlayDayTime> times;
                TimeSpan begin, end;
                int hour;
                DateTime btime, etime;
                double toend;
                PlayDayTime[] ps; int x;
                for (i = 0; i < datas.Length; i++)
                {
                    tmp = datas[i];
                    infor = tmp.Data as PlayInfor;
                    // A record applies when target lies between its begin and end dates inclusive,
                    // ignoring their times of day.
                    if (infor != null
                        && target.CompareTo(
                        infor.BeginTime.Date) >= 0
                            && target.CompareTo(
                            infor.EndTime.Date) <= 0)
                    {
                        // The weekly cycle rows are looked up by the English day name that
                        // DayOfWeek.ToString returns, such as Wednesday.
                        table = PlayCalendar
                            .GetWeekCycleDate(
                            infor.ProjectID,
                            target.DayOfWeek.ToString());
                        // An empty cycle table means play all day. A non-empty table whose rows
                        // all fail the checks below leaves ptime null, and the record is dropped
                        // for that day.
                        if (table.Rows.Count > 0)
                        {
                            // Reset per record so a chain from the previous record is never
                            // attached to this one.
                            ptime = null;
                            times = new List<PlayDayTime>();
                            for (int j = 0; j < table.Rows.Count; j++)
                            {
                                rs = table.Rows[j];
                                // Rows with PC_Flag 1, and rows whose start or end does not parse
                                // as a TimeSpan, add no slot.
                                if (rs["PC_Flag"].ToString() != "1"
                                    && TimeSpan.TryParse(
                                    rs["PC_TIME_START"].ToString(),
                                    out begin)
                                    && TimeSpan.TryParse(
                                    rs["PC_TIME_END"].ToString(),
                                    out end))
                                {
                                    if (infor.EndTime.Date.CompareTo(target) == 0)//结束日期当天 结束时间不超过节目的结束时间
                                    {
                                        // Takes the earlier of the slot end and the program's end
                                        // time of day: slot end 18:00 with program end 16:30 gives
                                        // 16:30.
                                        end = infor.EndTime.TimeOfDay.CompareTo(end) > 0
                                            ? end : infor.EndTime.TimeOfDay;
                                    }
                                    // After clamping, a slot that is empty or reversed, such as
                                    // 17:00 to 18:00 on an end day that ends at 16:30, fails etime
                                    // > btime and is dropped.
                                    btime = target.Add(begin);
                                    etime = target.Add(end);
                                    if (infor.EndTime.CompareTo(etime) >= 0
                                        && etime.CompareTo(btime) > 0)//判断目标在添加的时间轴上面
                                    {
                                        //End属性 从小时算起向上取整 End是非包含的 例如 10 就是 小于 10:00:00   // 从小时算起向下取整 Begin是包含的 例如 10 就是 大于等于10:00:00
                                        hour = (int)begin.TotalHours;
                                        // Example: 09:30 to 17:10 becomes 09:00 to 18:00. An end
                                        // already on the hour, such as 17:00, stays as it is
                                        // because toend equals its integer part.
                                        begin = TimeSpan.FromHours(hour);
                                        toend = end.TotalHours;
                                        toend = toend > (int)toend ? (int)toend + 1 : toend;
                                        end = TimeSpan.FromHours(toend);
                                        // Rounding an end in hour 23 up gives 24:00, which would
                                        // fall on the next day, so it is capped at 23:59, the same
                                        // end the all-day slot uses.
                                        if (end.TotalHours >= 24d)
                                        {
                                            end = new TimeSpan(23, 59, 0);
                                        }
                                        btime = target.Add(begin);
                                        etime = target.Add(end);
                                        // Slots are not merged, so overlapping table rows give
                                        // overlapping entries in the chain.
                                        times.Add(new PlayDayTime(btime, etime, null));
                                    }
                                }
                            }
                            if (times.Count > 0)
                            {
                                ps = times.ToArray();
                                //排序
                                PlayDayTime psi; int psj;
                                // Insertion sort by BeginTime; it is stable, so slots with the
                                // same start keep the order of the table rows.
                                for (int k = 0; k < ps.Length; k++)
                                {
                                    psi = ps[k];
                                    psj = k - 1;
                                    while (psj > -1 && psi.BeginTime.CompareTo(ps[psj].BeginTime) < 0)
                                    {
                                        ps[psj + 1] = ps[psj];
                                        psj--;
                                    }
                                    ps[psj + 1] = psi;
                                }
                                //链表
                                for (x = ps.Length - 1; x > 0; x--)
                                {
                                    // Linking from the end makes each slot point to its successor,
                                    // and ps[0] becomes the chain head.
                                    ps[x - 1].NextTime = ps[x];
                                }
                                ptime = ps[0];
                            }
                            if (ptime != null)
                            {
                                spc = new SPCMetadata();
                                spc.Key = infor.ProjectID;
                                spc.Data = infor;
                                spc.PlayTime = ptime;
                                spcs.Add(spc);
                            }
                        }
                        else //全天集
                        {
                            spc = new SPCMetadata();
                            // Covers from target to one minute before the same time on the next
                            // day, which is 00:00 to 23:59 when target is a midnight.
                            ptime = new PlayDayTime(target,
                                target.AddDays(1).AddMinutes(-1), null);
                            spc.Key = infor.ProjectID;
                            spc.Data = infor;
                            spc.PlayTime = ptime;
                            spcs.Add(spc);
                        }
                    }
                }
                return spcs.ToArray();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 解析要播放的节目数据为时间轴数据
        /// </summary>
        /// <param name="data">数据元</param>
        /// <param name="date">制定时间</param>
        /// <returns>时间轴24小时的数据</returns>
        public static SPCMetadata[][] DateConvertHour(SPCMetadata[] data, DateTime date)
        {
            // All 24 entries stay null when data is null or empty; otherwise each entry holds a
            // possibly empty array.
            SPCMetadata[][] all = new SPCMetadata[24][];
            SPCMetadata c;//查寻当前数据
            PlayInfor infor;
            // Truncating date makes hour i mean i:00 on that day, whatever time was passed in.
            date = date.Date;
            if (data != null && data.Length > 0)
            {
                List<SPCMetadata> spcs = null;
                // Each hour is tested at its start with InPlayTime, so a program can appear in
                // several hours, and each appearance gets its own copy of the chain from Clone.
                for (int i = 0; i < 24; i++)
                {
                    spcs = new List<SPCMetadata>();
                    for (int j = 0; j < data.Length; j++)
                    {
                        c = data[j];
                        infor = c.Data as PlayInfor;
                        if (infor != null)
                        {
                            if (c.PlayTime != null
                                && c.PlayTime.InPlayTime(date.AddHours(i)))
                            {
                                SPCMetadata tmp;
                                tmp = new SPCMetadata();
                                tmp.Key = infor.ProjectID;
                                tmp.Data = infor;
                                tmp.PlayTime = c.PlayTime.Clone(); //克隆一个时间段
                                spcs.Add(tmp);
                            }
                        }
                    }
                    all[i] = spcs.ToArray();
                }
            }
            return all;
        }
        /// <summary>
        /// 解析要播放的节目数据变为时间片段数据
        /// </summary>
        /// <param name="data">节目数据</param>
        /// <param name="date">时间点</param>
        /// <returns>时间片段数据 如 特定 00:00:00 至 12:00:00 节目A 与 特定 18:00:00 至 00:00:00 节目B</returns>
        public static TimeSliceData[] DateConvertSubsection(SPCMetadata[] data, DateTime date)
        {
            // data must not be null. Each PlayDayTime in each record's chain becomes one slice
            // that holds only that record's PlayInfor.
            List<TimeSliceData> all = new List<TimeSliceData>();
            for (int i = 0; i < data.Length; i++)
            {
                SPCMetadata tmp = data[i];
                // tm is a struct, so reusing it in the inner loop is harmless: Add stores a
                // separate copy each time.
                TimeSliceData tm = new TimeSliceData();
                if (tmp.Data is PlayInfor && tmp.PlayTime != null)
                {
                    PlayDayTime[] times = tmp.PlayTime.ToArray();
                    for (int j = 0; j < times.Length; j++)
                    {
                        PlayDayTime time = times[j];
                        if (time != null)
                        {
                            tm.BeginTime = time.BeginTime;
                            tm.EndTime = time.EndTime;
                            tm.Data = new PlayInfor[] { tmp.Data as PlayInfor };
                            all.Add(tm);
                        }
                    }
                }
            }
            TimeSliceData[] tsds = all.ToArray();
            List<TimeSliceData> rtsds = new List<TimeSliceData>();
            if (tsds != null && tsds.Length > 0)
            {
                //排序 按开始时间 再按结束时间升序排序
                TimeSliceData.QuickSort(tsds, 0, tsds.Length - 1);
                // currDate is the start of the segment not yet emitted, begin indexes the earliest
                // slice that may still cover it, curr is that slice, and index scans forward.
                DateTime currDate = tsds[0].BeginTime;
                int index = 1, begin = 0;
                TimeSliceData curr = tsds[begin];
                while (index < tsds.Length)
                {
                    TimeSliceData now = tsds[index];
                    if (currDate.CompareTo(now.BeginTime) == 0
                        && now.EndTime.CompareTo(curr.EndTime) >= 0)//时间相同 继续添加
                    {
                        index++;
                    }
                    else
                    {
                        // Ends of earlier slices that fall after currDate but no later than the
                        // new slice's start are cut points. Cuts must be made in time order, hence
                        // the sort, and a repeated time does nothing because AddParter then finds
                        // end equal to currDate.
                        List<DateTime> disTime = new List<DateTime>();
                        int i = begin;
                        for (; i < index; i++)
                        {
                            TimeSliceData d = tsds[i];
                            if (d.EndTime.CompareTo(currDate) > 0
                                && now.BeginTime.CompareTo(d.EndTime) >= 0)
                            {
                                disTime.Add(d.EndTime);
                            }
                        }
                        disTime.Sort();
                        for (i = 0; i < disTime.Count; i++)
                        {
                            AddParter(ref rtsds, ref begin, ref curr, ref currDate,
                                disTime[i], tsds, index);
                        }
                        //到curr的EndTime时间为止
                        if (now.BeginTime.CompareTo(curr.EndTime) >= 0)
                        {
                            // If the new slice starts at or after curr's end, the segment closes
                            // at curr's end; otherwise it closes at the new slice's start, so an
                            // overlap begins a fresh segment.
                            AddParter(ref rtsds, ref begin, ref curr, ref currDate,
                                curr.EndTime, tsds, index);
                        }
                        else
                        {
                            AddParter(ref rtsds, ref begin, ref curr, ref currDate,
                                now.BeginTime, tsds, index);
                        }
                        index++;
                    }
                }
                // After the scan, the slices from begin onward are still open, and their ends
                // after currDate are the remaining cut points. Example: A 08:00-12:00 and B
                // 10:00-14:00 give 08-10 A in the loop, then here 10-12 A and B, and 12-14 B.
                List<DateTime> disTime2 = new List<DateTime>();
                int k = begin;
                for (; k < index; k++)
                {
                    TimeSliceData d = tsds[k];
                    if (d.EndTime.CompareTo(currDate) > 0)
                    {
                        disTime2.Add(d.EndTime);
                    }
                }
                disTime2.Sort();
                for (k = 0; k < disTime2.Count; k++)
                {
                    AddParter(ref rtsds, ref begin, ref curr, ref currDate,
                        disTime2[k], tsds, index);
                }
            }
            return rtsds.ToArray();
        }
        /// <summary>
        /// 添加一个分区
        /// </summary>
        /// <param name="r">结果集</param>
        /// <param name="index">当前数据的索引</param>
        /// <param name="curr">当前数据</param>
        /// <param name="begin">分区开始点</param>
        /// <param name="end">分区结束点</param>
        /// <param name="source">原数据</param>
        /// <param name="num">比较数据</param>
        private static void AddParter(ref List<TimeSliceData> r, ref int index, ref TimeSliceData curr, ref DateTime begin, DateTime end,
            TimeSliceData[] source, int num)
        {
            // Here index is the caller's begin pointer and begin is the caller's currDate, and
            // both move forward through the refs. An end that is not after the current start
            // produces nothing and changes nothing.
            if (end.CompareTo(begin) > 0)
            {
                List<PlayInfor> infors = new List<PlayInfor>();
                TimeSliceData tsd = new TimeSliceData();
                tsd.BeginTime = begin;
                tsd.EndTime = begin = end;
                // Only slices from index up to num, the caller's scan position, are checked, and
                // only those covering the whole segment label it. A gap covered by none is not
                // added, but currDate still moves past it.
                for (int i = index; i < num; i++)
                {
                    TimeSliceData tsdx = source[i];
                    if (tsd.BeginTime.CompareTo(tsdx.BeginTime) >= 0
                        && tsdx.EndTime.CompareTo(tsd.EndTime) >= 0)
                    {
                        if (tsdx.Data != null && tsdx.Data.Length > 0)
                        {
                            infors.AddRange(tsdx.Data);
                        }
                    }
                }
                if (infors.Count > 0)
                {
                    infors.Sort(PlayInforComparer);
                    tsd.Data = infors.ToArray();
                    r.Add(tsd);
                }
                // Moves the pointer past every slice that ended by the new start. index can end at
                // source.Length while curr stays the last slice.
                while (begin.CompareTo(curr.EndTime) >= 0)
                {
                    if ((index = index + 1) < source.Length)
                    {
                        curr = source[index];
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 比较播放器
        /// </summary>
        /// <param name="a">比较数据a</param>
        /// <param name="b">比较数据b</param>
        /// <returns></returns>
        private static int PlayInforComparer(PlayInfor a, PlayInfor b)
        {
            // string.CompareTo is culture-sensitive, so the labels within one segment follow the
            // current culture's order.
            return a.ProjectName.CompareTo(b.ProjectName);
        }
        /// <summary>
        /// 转JSON
        /// </summary>
        /// <param name="data">数据元</param>
        /// <returns>字符串</returns>
        public static string ProjectJSON(SPCMetadata data)
        {
            // Same outer shape as ToJSON for arrays, but every slot's ProjectName and the Note are
            // left empty.
            string jsontemplate = "\"Date\":\"{0}\",\"WeekDay\":\"{1}\",\"Note\":\"{2}\",\"ScheduleStruct\":[{3}]";
            string timetemp = "\"StartTime\":\"{0}\", \"EndTime\":\"{1}\", \"ProjectName\":\"\"";
            string date = string.Empty;
            string weekday = string.Empty;
            string not = string.Empty;
            string time = string.Empty;
            PlayDayTime[] times;
            if (data.Data != null && data.PlayTime != null)
            {
                // Date and weekday come from the head of the chain only. If Data or PlayTime is
                // null, every field and the schedule array are empty.
                date = data.PlayTime.BeginTime.ToString("yyyy-MM-dd");
                weekday = data.PlayTime.BeginTime.DayOfWeek.ToString();
                times = data.PlayTime.ToArray();
                for (int i = 0; i < times.Length; i++)
                {
                    if (!string.IsNullOrEmpty(time)) time += ",";
                    time += "{" + string.Format(timetemp, times[i].BeginTime.ToString("yyyy-MM-dd HH:mm:ss"), times[i].EndTime.ToString("yyyy-MM-dd HH:mm:ss")) + "}";
                }
            }
            jsontemplate = "{" + string.Format(jsontemplate, date, weekday, not, time) + "}";
            return jsontemplate;
        }
        /// <summary>
        /// 节目的时间点 和 节目名称解析为JSON字符串的数据
        /// </summary>
        /// <param name="data">数据元</param>
        /// <returns>字符串</returns>
        public static string ToJSON(TimeSliceData data)
        {
            string jsontemplatel = "\"StartTime\":\"{0}\", \"EndTime\":\"{1}\", \"ProjectName\":\"{2}\"";
            string name = string.Empty;
            if (data.Data != null)
            {
                for (int i = 0; i < data.Data.Length; i++)
                {
                    // The names of all programs sharing the slice are joined with | and passed
                    // through PlayCalendarHandle.JsonEscape.
                    if (!string.IsNullOrEmpty(name)) name += "|";
                    name += data.Data[i].ProjectName;
                }
            }
            jsontemplatel = "{" + string.Format(jsontemplatel, 
                data.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"), 
                data.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                PlayCalendarHandle.JsonEscape(name)) + "}";
            return jsontemplatel;
        }
        /// <summary>
        /// 节目的时间点 和 节目名称解析为JSON字符串的数据
        /// </summary>
        /// <param name="datas">数据元组</param>
        /// <returns>字符串</returns>
        public static string ToJSON(TimeSliceData[] datas)
        {
            string jsontemplate = "\"Date\":\"{0}\",\"WeekDay\":\"{1}\",\"Note\":\"{2}\",\"ScheduleStruct\":[{3}]";
            string date = string.Empty;
            string weekday = string.Empty;
            string not = string.Empty;
            string time = string.Empty;
            int i;
            if (datas != null && datas.Length > 0)
            {
                // Date and weekday come from the first slice only. Null or empty input gives empty
                // fields and an empty schedule.
                date = datas[0].BeginTime.ToString("yyyy-MM-dd");
                weekday = datas[0].BeginTime.DayOfWeek.ToString();
                for (i = 0; i < datas.Length; i++)
                {
                    if (!string.IsNullOrEmpty(time)) time += ",";
                    time += ToJSON(datas[i]);
                }
            }
            jsontemplate = "{" + string.Format(jsontemplate, date, weekday, not, time) + "}";
            return jsontemplate;
        }
    }
    /// <summary>
    /// A value type, so a copy duplicates the times, but the Data array reference is shared between
    /// copies.
    /// </summary>
    public struct TimeSliceData
    {
        private DateTime _begin;
        private DateTime _end;
        private PlayInfor[] _datas;

        public DateTime BeginTime
        {
            get { return _begin; }
            set { _begin = value; }
        }
        public DateTime EndTime
        {
            get { return _end; }
            set { _end = value; }
        }
        public PlayInfor[] Data
        {
            get { return _datas; }
            set { _datas = value; }
        }
        /// <summary>
        /// Sorts the range b to e inclusive in place, by BeginTime and then EndTime, ascending;
        /// callers pass 0 and Length - 1.
        /// </summary>
        public static void QuickSort(TimeSliceData[] tsd, int b, int e)
        {
            if (b < e)
            {
                int m = Partition
                    (tsd, b, e);
                QuickSort(tsd, b, m - 1);
                QuickSort(tsd, m + 1, e);
            }
        }
        private static int Partition(TimeSliceData[] tsd, int b, int e)
        {
            // Partitions around the last element: entries ordered at or before the pivot are
            // swapped into the left part, then the pivot is placed right after them and its final
            // index is returned.
            TimeSliceData v = tsd[e];
            TimeSliceData tmp;
            int rn = b - 1;
            for (int i = b; i < e; i++)
            {
                if (tsd[i].BeginTime.CompareTo(v.BeginTime) < 0
                    || (tsd[i].BeginTime.CompareTo(v.BeginTime) == 0
                    && tsd[i].EndTime.CompareTo(v.EndTime) <= 0))
                {
                    rn += 1;
                    tmp = tsd[i];
                    tsd[i] = tsd[rn];
                    tsd[rn] = tmp;
                }
            }
            rn += 1;
            tsd[e] = tsd[rn];
            tsd[rn] = v;
            return rn;
        }
    }
}
