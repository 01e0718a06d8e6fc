/*
 * Builds a JSON calendar of scheduled playback for one project or one player, spanning the days a
 * CasingData window covers. ToJSON asks a DBDataConvert for grouped data. Each GetConvert* call
 * writes the query date into the shared CasingData, fetches a flat SPCMetadata array from one of
 * its abstract GetArea*Datas methods, then DatasGrouping splits it into Groups arrays through
 * GetGroupDate. BeginTime comes from that QueryDate together with Index and Groups, and day i of
 * the output is dated BeginTime plus i days.
 */
using System;

namespace Elderel.Core.Command.Codes
{
    /// <summary>
    /// 播放日历 JSON 生成
    /// </summary>
    public class PlayCalendarHandle
    {
        /// <summary>
        /// 生成一周播放日历
        /// </summary>
        /// <param name="date">查询时间</param>
        /// <param name="stype">0:按项目 1:按播放器</param>
        /// <param name="sid">项目或播放器编号</param>
        /// <returns></returns>
        public static string ToJSON(DateTime date, string stype, string sid)
        {
            // The type, id and name are escaped before being inserted into the JSON, so quotes in a
            // project or player name keep the JSON valid.
            string format = "\"Type\":\"{0}\",\"ID\":\"{1}\",\"Name\":\"{2}\",\"item\":[{3}]";
            // name stays empty until the first item that carries one, and is then kept. For any
            // stype other than "0" or "1" neither branch runs, and the result is a heading with an
            // empty item array.
            string name = string.Empty;
            string items = string.Empty;
            // convert.BeginTime is read below only after GetConvertBy* has set the query date to
            // date. Read earlier, it would use whatever date the casing held before.
            DBDataConvert convert = new NewestPlayCalendar();
            SPCMetadata[][] groups = null;
            switch (stype)
            {
                case "0":
                    groups = convert.GetConvertByProject(date, sid);
                    if (groups != null && groups.Length > 0)
                    {
                        for (int i = 0; i < groups.Length; i++)
                        {
                            SPCMetadata[] day = groups[i];
                            if (day != null && day.Length > 0)
                            {
                                for (int j = 0; j < day.Length; j++)
                                {
                                    // Here Data is expected to be a PlayInfor. An item of another
                                    // type gives null and supplies no name, but its JSON is still
                                    // appended.
                                    PlayInfor info = day[j].Data as PlayInfor;
                                    if (string.IsNullOrEmpty(name) && info != null)
                                    {
                                        name = info.ProjectName;
                                    }
                                    AppendItem(ref items, NewestCasingData.ProjectJSON(day[j]));
                                }
                            }
                            else
                            {
                                // A null or empty group still gets a placeholder, dated
                                // BeginTime.Date plus i days; for example group 2 is dated two
                                // days after BeginTime.
                                AppendItem(ref items, EmptyDayJSON(convert.BeginTime.Date.AddDays(i)));
                            }
                        }
                    }
                    break;
                case "1":
                    groups = convert.GetConvertByPlayer(date, sid);
                    if (groups != null && groups.Length > 0)
                    {
                        for (int i = 0; i < groups.Length; i++)
                        {
                            SPCMetadata[] day = groups[i];
                            if (day != null && day.Length > 0)
                            {
                                // Player data is cut into time slices for the day starting at
                                // BeginTime plus i. When that yields nothing, the day is skipped
                                // with no placeholder, unlike an empty group.
                                TimeSliceData[] slices = NewestCasingData.DateConvertSubsection(day, convert.BeginTime.AddDays(i));
                                if (slices != null && slices.Length > 0)
                                {
                                    if (string.IsNullOrEmpty(name) && slices[0].Data != null && slices[0].Data[0] != null)
                                    {
                                        name = slices[0].Data[0].PlayerName;
                                    }
                                    AppendItem(ref items, NewestCasingData.ToJSON(slices));
                                }
                            }
                            else
                            {
                                AppendItem(ref items, EmptyDayJSON(convert.BeginTime.Date.AddDays(i)));
                            }
                        }
                    }
                    break;
            }
            // items already holds JSON objects and goes in unescaped. The outer braces are
            // concatenated outside the format string, where literal braces would have to be
            // doubled for string.Format.
            return "{" + string.Format(format, JsonEscape(stype), JsonEscape(sid), JsonEscape(name), items) + "}";
        }

        /// <summary>
        /// JSON 字符串转义
        /// </summary>
        internal static string JsonEscape(string value)
        {
            // null is returned unchanged, and string.Format then renders it as an empty string.
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled before quotes are escaped; in the other order, the backslash
            // added for each quote would itself be doubled. Example: a"b\c becomes a\"b\\c.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// 无播放安排的日期
        /// </summary>
        private static string EmptyDayJSON(DateTime day)
        {
            // Entry for a day with nothing scheduled: Date as yyyy-MM-dd, WeekDay as the DayOfWeek
            // enum name such as Monday, an empty Note and an empty ScheduleStruct array.
            string format = "\"Date\":\"{0}\",\"WeekDay\":\"{1}\",\"Note\":\"{2}\",\"ScheduleStruct\":[]";
            return "{" + string.Format(format, day.ToString("yyyy-MM-dd"), day.DayOfWeek.ToString(), string.Empty) + "}";
        }

        /// <summary>
        /// 以逗号追加一项
        /// </summary>
        private static void AppendItem(ref string items, string item)
        {
            // Null, empty or whitespace-only items are dropped, so no empty element or double
            // comma appears.
            if (item == null || string.IsNullOrEmpty(item.Trim()))
            {
                return;
            }
            // A comma is added only when something is already present: appending {a} and then {b}
            // to an empty list gives {a},{b}.
            if (!string.IsNullOrEmpty(items))
            {
                items += ",";
            }
            items += item;
        }
    }

    //回传数据结构，根据不同的控件 采取不同的数据提取
    public struct SPCMetadata
    {
        /// <summary>
        /// Key and Data are untyped, and what they hold depends on the CasingData that produced the
        /// entry. ToJSON's project branch reads Data as PlayInfor.
        /// </summary>
        object _Key;
        object _Data;
        public object Key { get { return _Key; } set { _Key = value; } }
        public object Data { get { return _Data; } set { _Data = value; } }
        PlayDayTime _PlayTime;
        public PlayDayTime PlayTime { get { return _PlayTime; } set { _PlayTime = value; } }

    }
    //时间控制 
    public abstract class CasingData
    {
        /// <summary>
        /// Query date plus a 1-based Index. Together they place the query inside a window of Groups
        /// consecutive days whose first day is BeginTime.
        /// </summary>
        DateTime _QueryDate;
        int _Index;
        public CasingData()
        {
            _QueryDate = DateTime.Now;
        }
        /// <param name="query">默认值为当前时间</param>
        public CasingData(DateTime query)
        {
            _QueryDate = query;
        }
        /// <summary>
        /// 查询时间
        /// </summary>
        public DateTime QueryDate
        {
            get { return _QueryDate; }
            set { _QueryDate = value; }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime
        {
            get
            {
                // Example: with Groups 7, Index 3 and a query on a Wednesday afternoon, upper is
                // 2, so BeginTime is the preceding Monday at midnight.
                int weekdayofday = UpperLowerCalculate(QueryDate);
                DateTime todaydate = QueryDate.Date;
                return todaydate.AddDays(-1 * weekdayofday);
            }
        }
        public int Index
        {
            get
            {
                // Clamping repeats on read because Groups is read fresh each time and may differ
                // from when the value was set. The result stays in 1..Groups whenever Groups is at
                // least 1.
                if (_Index < 1)
                {
                    _Index = 1;
                }
                if (_Index > Groups)
                {
                    _Index = Groups;
                }
                return _Index;
            }
            set
            {
                if (value < 1)
                {
                    _Index = 1;
                }
                else
                {
                    if (value > Groups)
                    {
                        _Index = Groups;
                    }
                    else
                    {
                        _Index = value;
                    }
                }
            }
        }
        /// <returns>以0为起</returns>
        public virtual int UpperLowerCalculate(DateTime date)
        {
            // Whole days available before and after date within DateTime's range. The upper days
            // before and the lower days after must fit in them.
            int leftspan = date.Subtract(DateTime.MinValue).Days;
            int rightspan = DateTime.MaxValue.Subtract(date).Days;
            int groupsfree = Groups - 1;
            int upper = Index - 1;
            int lower = groupsfree - upper;

            // Normally upper stays Index-1. Near DateTime.MaxValue the window shifts back: with
            // Groups 7, Index 1 and rightspan 2, lower becomes 2 and upper becomes 4.
            if (upper <= leftspan)
            {
                if (lower > rightspan)
                {
                    //假定最后一段不需要调整
                    lower = rightspan;
                    upper = groupsfree - lower;
                    if (upper > leftspan)
                    {
                        //不用计算了可以直接停止程序执行，抛出异常
                        //提示使用者 Groups 或者Index计算数据过大
                        //不能满足计算 
                        throw new ArgumentException("Groups too large");
                    }
                }
            }
            else
            {
                //倒推计算
                upper = leftspan;
                // Near MinValue the window shifts forward: with Groups 7 and leftspan 1, upper is
                // 1 and lower is 5. An exception arises only when Groups-1 exceeds leftspan plus
                // rightspan.
                lower = groupsfree - upper;
                if (lower > rightspan)
                {
                    //不用计算了可以直接停止程序执行，抛出异常
                    //提示使用者 Groups 或者Index计算数据过大
                    //不能满足计算 
                    throw new ArgumentException("Groups too large");
                }
            }
            // How many days BeginTime lies before date.
            return upper;
        }

        /// <summary>
        /// 获取与本 轮数据 本合第一轮 差；
        /// </summary>
        /// <param name="datas">是 GetAreaDatas 返回的数据</param>
        /// <param name="group">所在的分组 以 0为起始参数</param>
        /// <returns></returns>
        public abstract SPCMetadata[] GetGroupDate(SPCMetadata[] datas, int group);

        public abstract SPCMetadata[] GetAreaDatas();
        public abstract SPCMetadata[] GetAreaProjectDatas(string id);
        public abstract SPCMetadata[] GetAreaPlayerDatas(string id);
        public abstract SPCMetadata[] GetAreaPlayerAndProjectDatas(string playerid,string projectid);
        public abstract int Groups
        {
            get;
        }

    }
    /// <summary>
    /// 该类是 DBDataConvert的客户端
    /// 使用代搬工方式 实现对CasingData的BeginTime访问
    /// </summary>
    public class DBDataConvert
    {
        /// <summary>
        /// The casing is shared state: every GetConvert* overwrites its QueryDate, so BeginTime
        /// read afterwards reflects the most recent call.
        /// </summary>
        protected CasingData _Casor;
        public DBDataConvert(CasingData casor)
        {
            if (casor == null)
            {
                throw new ArgumentNullException("casor");
            }
            _Casor = casor;
        }
        /// <summary>
        /// 对数据进行分组
        /// </summary>
        /// <param name="datas">数据总和</param>
        /// <returns>返回二维数据用于分析</returns>
        protected SPCMetadata[][] DatasGrouping(SPCMetadata[] datas)
        {
            // One array per group index 0..Groups-1. Whatever GetGroupDate returns, including
            // null, is stored as-is; ToJSON treats a null group as an empty day.
            SPCMetadata[][] result = new SPCMetadata[_Casor.Groups][];
            for (int i = 0; i < _Casor.Groups; i++)
            {
                result[i] = _Casor.GetGroupDate(datas, i);
            }
            return result;
        }
        /// <summary>
        /// 公共调用方法
        /// </summary>
        /// <param name="cur">需要查询的时间默认为当前时间</param>
        /// <returns>返回的数据是基于 星期日为起始开始的七天</returns>
        public virtual SPCMetadata[][] GetConvert(DateTime cur)
        {
            _Casor.QueryDate = cur;
            SPCMetadata[] datas = _Casor.GetAreaDatas();
            return DatasGrouping(datas);
        }
        /// <summary>
        /// 根据播放器计算数据
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual SPCMetadata[][] GetConvertByPlayer(DateTime cur, string id)
        {
            _Casor.QueryDate = cur;
            SPCMetadata[] datas = _Casor.GetAreaPlayerDatas(id);
            return DatasGrouping(datas);
        }
        /// <summary>
        /// 根据项目计算数据
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual SPCMetadata[][] GetConvertByProject(DateTime cur, string id)
        {
            _Casor.QueryDate = cur;
            SPCMetadata[] datas = _Casor.GetAreaProjectDatas(id);
            return DatasGrouping(datas);
        }
        /// <summary>
        /// 根据播放器+项目  计算数据
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="playerid"></param>
        /// <param name="projectid"></param>
        /// <returns></returns>
        public virtual SPCMetadata[][] GetConvertByPlayerProject(DateTime cur, string playerid, string projectid)
        {
            _Casor.QueryDate = cur;
            SPCMetadata[] datas = _Casor.GetAreaPlayerAndProjectDatas(playerid, projectid);
            return DatasGrouping(datas);
        }

        public int Groups
        {
            get
            {
                return _Casor.Groups;
            }
        }

        public DateTime BeginTime
        {
            get
            {
                return _Casor.BeginTime;
            }
        }
    }
}
