/*
 * Collects microblog data for configured users and topics and stores each result as an XML file
 * under weiboData\Users or weiboData\Topics beneath a base directory. Collect reads the
 * configuration through ConfigHandle into an SCollectList. For each item it builds a
 * DefualtSaveXML sink that carries the API parameter string and the current subscriber delegate,
 * and passes it to a Weibo client. The client calls back BindInfo with the fetched statuses.
 * Topics are fetched only with credentials taken from a "sina" user, so they depend on the user
 * loop running first. CirculateCollect repeats Collect on a timer without overlapping runs, and
 * API errors are written to Log instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Threading;
using Elderel.ControllerLibrary.WeiboControl;
using Elderel.ControllerLibrary.WeiboControl.IWeiboModel;
using Elderel.ControllerLibrary.WeiboControl.WeiboException;
using Elderel.ControllerLibrary.WeiboControl.SinaWeibo;
using Elderel.ControllerLibrary.WeiboControl.SinaWeibo.ISinaModel;

namespace Elderel.ControllerLibrary.WeiboCollect
{
    /// <summary>
    /// 采集的核心
    /// </summary>
    public class WeiboCollectHandle
    {
        private readonly string _TopicsDirPath = string.Empty;
        private readonly string _UsersDirPath = string.Empty;
        /// <summary>
        /// Relative to the base directory passed to the constructor.
        /// </summary>
        private const string _TopicsBasicDirPath = "weiboData\\Topics";
        private const string _UsersBasicDirPath = "weiboData\\Users";
        /// <summary>
        /// Sent as the "count" API parameter; topics and users both request 3 items.
        /// </summary>
        private readonly int _TopicNum = 3;
        private readonly int _UserNum = 3;
        private DSaving _TopicSaving;
        private DSaving _UserSaving;

        /// <summary>
        /// 当topic采集后发生
        /// </summary>
        public event DSaving TopicSaving
        {
            add
            {
                if (value != null)
                {
                    // Snapshot of current subscribers, used to reject a handler that is already
                    // attached.
                    Delegate[] arr = (_TopicSaving == null) ? null : _TopicSaving.GetInvocationList();
                    if (arr != null)
                    {
                        bool exists = false;
                        foreach (Delegate d in arr)
                        {
                            // A duplicate means the same method on the same target object, so the
                            // same method on another instance is still accepted.
                            if (d.Method == value.Method && d.Target == value.Target) { exists = true; break; }
                        }
                        // Uniqueness gives each handler at most one call per saved file.
                        if (!exists) _TopicSaving += value;
                    }
                    else _TopicSaving += value;
                }
            }
            remove
            {
                if (value != null)
                {
                    // Removes one matching handler; removing one never added has no effect.
                    _TopicSaving -= value;
                }
            }
        }
        /// <summary>
        /// 当User采集后发生
        /// </summary>
        public event DSaving UserSaving
        {
            add
            {
                if (value != null)
                {
                    Delegate[] arr = (_UserSaving == null) ? null : _UserSaving.GetInvocationList();
                    if (arr != null)
                    {
                        bool exists = false;
                        foreach (Delegate d in arr)
                        {
                            if (d.Method == value.Method && d.Target == value.Target) { exists = true; break; }
                        }
                        if (!exists) _UserSaving += value;
                    }
                    else _UserSaving += value;
                }
            }
            remove
            {
                if (value != null)
                {
                    _UserSaving -= value;
                }
            }
        }
        public WeiboCollectHandle()
            : this(AppDomain.CurrentDomain.BaseDirectory)
        {

        }
        /// <summary>
        /// Creates both data directories up front, so later file writes only need the file itself.
        /// </summary>
        public WeiboCollectHandle(string basic)
        {
            _TopicsDirPath = Path.Combine(basic, _TopicsBasicDirPath);
            _UsersDirPath = Path.Combine(basic, _UsersBasicDirPath);
            InitDirectory(_TopicsDirPath);
            InitDirectory(_UsersDirPath);
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        private void InitDirectory(string path)
        {
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 创建采集文件
        /// </summary>
        private SCollectList CreateList()
        {
            SCollectList list;
            // Either array may be null, which the loops below turn into empty arrays.
            ConfigHandle.STopic[] st = ConfigHandle.STopic.ExistSTopics();
            ConfigHandle.SUser[] su = ConfigHandle.SUser.ExistSUser();
            List<ConfigHandle.STopic> topics = new List<ConfigHandle.STopic>();
            List<ConfigHandle.SUser> users = new List<ConfigHandle.SUser>();
            foreach (var item in st ?? new ConfigHandle.STopic[0])
            {
                // Keeps topics with both Content and Weibo set, which is why item.Weibo can be
                // trimmed without a null check later.
                if (!(string.IsNullOrEmpty(item.Content) || string.IsNullOrEmpty(item.Weibo)))
                    topics.Add(item);
            }
            foreach (var item in su ?? new ConfigHandle.SUser[0])
            {
                // Users need both credential values, but Weibo may still be null, hence the null
                // guard in the switch.
                if (!(string.IsNullOrEmpty(item.Key) || string.IsNullOrEmpty(item.keyValue)))
                    users.Add(item);
            }
            // Empty results become null, so consumers must check null and length alike.
            list = new SCollectList(topics.Count > 0 ? topics.ToArray() : null, users.Count > 0 ? users.ToArray() : null);
            return list;
        }

        /// <summary>
        /// 采集数据
        /// </summary>
        public void Collect()
        {
            SCollectList l = CreateList();
            // Credentials shared with the topic loop, taken from the first "sina" user.
            string key=null;
            string keyValue=null;
            string nline = Environment.NewLine;
            if (l.Users != null && l.Users.Length > 0)
            {
                DefualtSaveXML saving = null;
                Weibo weibo = null;
                for (int i = 0; i < l.Users.Length; i++)
                {
                    ConfigHandle.SUser item = l.Users[i];
                    // Screen names become file names, e.g. "a:b" is stored as "a%3Ab.xml".
                    string file_name = CharFilter.FileName(item.ScreenName);
                    string path = Path.Combine(_UsersDirPath, file_name + ".xml");
                    string param = "count=" + _UserNum;
                    // The sink captures _UserSaving as it is now, so handlers added after this
                    // line are not called for this item.
                    saving = new DefualtSaveXML("Users", file_name, path, param, _UserSaving);
                    switch ((item.Weibo ?? string.Empty).Trim().ToLower())
                    {
                        case "sina":
                            // Only the first sina user's credentials are recorded; later users
                            // keep their own client.
                            if (!(key != null && keyValue != null))
                            {
                                key = item.Key;
                                keyValue = item.keyValue;
                            }
                            SinaWeiboHandle s = new SinaWeiboHandle(item.Key, item.keyValue);
                            weibo = new SinaWeibo(s);
                            break;
                        default:
                            break;
                    }
                    // weibo lives outside the loop, so an item whose platform matches no case
                    // reuses the previous item's client.
                    if (weibo != null)
                    {
                        // Items whose client reports no connection are skipped without a log
                        // entry.
                        if (weibo.ConnectedToWeb())
                        {
                            try
                            {
                                weibo.ShowMentionsStatuses(saving);
                            }
                            catch (ResponseException ex)
                            {
                                // The more specific ResponseException is caught first so its
                                // status and URL are logged; a new Log per failure also runs its
                                // size check.
                                new Log().WriteLog("ResponseException(Users):" + ex.Source + "->" + nline + ex.TargetSite + ":" + nline + "\t" + ex.MessageContent + nline + "\t\t" + ex.Status + ":" + ex.ResponseUrl);
                            }
                            catch (Exception ex)
                            {
                                new Log().WriteLog("Exception(Users):" + ex.Source + "->" + nline + ex.TargetSite + ":" + nline + "\t" + ex.Message);
                            }
                        }
                    }
                }
            }

            if (l.Topics != null && l.Topics.Length > 0)
            {
                Weibo weibo = null;
                for (int i = 0; i < l.Topics.Length; i++)
                {
                    ConfigHandle.STopic item = l.Topics[i];
                    string file_name = CharFilter.FileName(item.Content);
                    string path = Path.Combine(_TopicsDirPath, file_name + ".xml");
                    // For topic "abc" this gives "trend_name=abc&count=3".
                    string param = "trend_name=" + item.Content + "&count=" + _TopicNum;
                    DefualtSaveXML saving = new DefualtSaveXML("Topics", file_name, path, param, _TopicSaving);
                    switch (item.Weibo.Trim().ToLower())
                    {
                        case "sina":
                            // Without a sina user from the first loop, weibo stays null and topics
                            // are skipped.
                            if (key != null && keyValue != null)
                            {
                                SinaWeiboHandle s = new SinaWeiboHandle(key, keyValue);
                                weibo = new SinaWeibo(s);
                            }
                            break;
                        default:
                            break;
                    }
                    if (weibo != null)
                    {
                        if (weibo.ConnectedToWeb())
                        {
                            try
                            {
                                weibo.TrendsStatuses(saving);
                            }
                            catch (ResponseException ex)
                            {
                                new Log().WriteLog("ResponseException(Topics):" + ex.Source + "->" + nline + ex.TargetSite + ":" + nline + "\t" + ex.MessageContent + nline + "\t\t" + ex.Status + ":" + ex.ResponseUrl);
                            }
                            catch (Exception ex)
                            {
                                new Log().WriteLog("Exception(Topics):" + ex.Source + "->" + nline + ex.TargetSite + ":" + nline + "\t" + ex.Message);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serialises Collect runs started by timer ticks.
        /// </summary>
        private object lockCollect = new object();
        private object lockStop = new object();
        /// <summary>
        /// Volatile so timer threads see updates; it starts true until CirculateCollect clears it.
        /// </summary>
        private volatile bool _Stop = true;

        /// <summary>
        /// Sink handed to the Weibo client: Param supplies the request parameters and BindInfo
        /// receives the result. It writes one file and then notifies the subscribers.
        /// </summary>
        private class DefualtSaveXML : IBindControl
        {
            private string _FilePath;
            private string _Param;
            private DSaving _Saving;
            private string _Type;
            private string _FileName;
            public DefualtSaveXML(string type, string file_name, string path, string param, DSaving saving)
            {
                _Type = type;
                _FileName = file_name;
                // An unusable path leaves _FilePath empty, and the later write then fails inside
                // BindInfo's silent catch.
                try
                {
                    FileInfo fi = new FileInfo(path);
                    if (!Directory.Exists(fi.DirectoryName)) Directory.CreateDirectory(fi.DirectoryName);
                    _FilePath = path;
                }
                catch { _FilePath = string.Empty; }
                _Param = param;
                _Saving = saving;
            }
            /// <summary>
            /// 传递到WeiboAPI的参数
            /// </summary>
            #region IBindControl 成员

            public string Param
            {
                get
                {
                    return _Param;
                }
                set
                {
                    _Param = value;
                }
            }

            public void BindInfo<T>(T o)
            {
                // Results that are not IStatuses are ignored.
                if (o is IStatuses)
                {
                    string xml = ((IStatuses)o).XMLCommon;
                    if (File.Exists(_FilePath))
                    {
                        XmlDocument doc = new XmlDocument();
                        // A null resolver stops DTDs and other external resources from being
                        // fetched while the XML loads.
                        doc.XmlResolver = null;
                        try
                        {
                            doc.Load(_FilePath);
                            XmlDocument temp = new XmlDocument();
                            temp.XmlResolver = null;
                            temp.LoadXml(xml);
                            // Unchanged data returns early, so the file is not rewritten and no
                            // event is raised.
                            if (temp.OuterXml == doc.DocumentElement.OuterXml)
                                return;
                        }
                        catch
                        {
                        }
                    }
                    // A missing or unreadable stored file reaches here and is overwritten.
                    try
                    {
                        // Create truncates any existing file; WriteRaw inserts the XML text
                        // unchecked after the declaration.
                        XmlWriter writer = XmlWriter.Create(_FilePath);
                        writer.WriteStartDocument();
                        writer.WriteRaw(xml);
                        writer.Flush();
                        writer.Close();
                        // Subscribers receive three values: the XML with a utf-8 declaration
                        // prepended, the type ("Users" or "Topics") and the file name.
                        if (_Saving != null)
                            _Saving("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml, _Type, _FileName);
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Writes are taken under lockStop; reads rely on the volatile field.
        /// </summary>
        public bool Stop
        {
            get
            {
                return _Stop;
            }
            set
            {
                lock (lockStop)
                {
                    _Stop = value;
                }
            }
        }
        /// <summary>
        /// Created by CirculateCollect and disposed by TimerCallBack once Stop is set.
        /// </summary>
        private Timer _Timer;
        /// <summary>
        /// 多线程条件下循环采集
        /// </summary>
        /// <param name="period">间隔时间(单位为毫秒)</param>
        public void CirculateCollect(long period)
        {
            // The timer of an earlier start ends, so only the new period collects.
            if (_Timer != null)
                _Timer.Dispose();
            Stop = false;
            // Due time 0 runs the first collection at once, then every period milliseconds on
            // thread-pool threads.
            _Timer = new Timer(new TimerCallback(TimerCallBack), null, 0, period);
        }
        /// <summary>
        /// 线程回调函数
        /// </summary>
        private void TimerCallBack(object state)
        {
            if (!Stop)
            {
                // A tick waits up to 5 seconds for a running collection and is skipped if it is
                // still busy. With period 1000 and a 20-second Collect, the waiting ticks give up
                // without collecting.
                if (Monitor.TryEnter(lockCollect, 5 * 1000))
                {
                    try
                    {
                        Collect();
                    }
                    finally
                    {
                        Monitor.Exit(lockCollect);
                    }
                }
            }
            else if (_Timer != null)
            {
                // Stops further ticks before disposal, so setting Stop ends the cycle on the next
                // tick.
                _Timer.Change(-1, -1);
                _Timer.Dispose();
                _Timer = null;
            }
        }
    }
    /// <summary>
    /// Holds the filtered topics and users for one Collect run; a null array means none.
    /// </summary>
    internal struct SCollectList
    {
        public SCollectList(ConfigHandle.STopic[] topic, ConfigHandle.SUser[] user)
        {
            _Topics = topic;
            _Users = user;
        }
        private ConfigHandle.STopic[] _Topics;
        public ConfigHandle.STopic[] Topics
        {
            get
            {
                return _Topics;
            }
        }

        private ConfigHandle.SUser[] _Users;
        public ConfigHandle.SUser[] Users
        {
            get
            {
                return _Users;
            }
        }

        public static SCollectList Empty
        {
            get
            {
                // Same state as a list built with no valid topics or users.
                return new SCollectList(null, null);
            }
        }
    }
}
