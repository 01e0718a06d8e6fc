/*
 * Keeps a collector's settings in one XML file: a Data root whose ip, pwd and date attributes hold
 * single values, a Topics list of topic entries (content plus weibo type) and a Users list of
 * account entries. A single ConfigHandle, handed out by Initializer, owns the file path and two
 * default records. Each query or update of the stored data loads the whole file from disk and
 * works on that in-memory XmlDocument; updates then save it back while holding lockWrite. When a
 * load throws, InitConfig rebuilds the file from the defaults and the method loads it again. The
 * nested SUser and STopic structs are the record types and route their saves and lookups back
 * through the singleton, and a few helpers test network reachability for the weibo types found in
 * the file.
 */
namespace Elderel.ControllerLibrary.WeiboCollect
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Xml;
    using System.Runtime.InteropServices;
    using System.Net;
    using System.Security.Cryptography;

    #endregion using

    /// <summary>
    /// The constructor has no access modifier, so it is private and instances come only from
    /// Initializer. The state is the path, the two default records and lockWrite; nothing read from
    /// the file is cached between calls.
    /// </summary>
    public class ConfigHandle
    {
        #region const

        const string ROOT = "Data";
        const string IP = "ip";
        const string PWD = "pwd";
        //当前日期
        const string Date = "date";

        const string CSTopics = "Topics";
        const string CSUsers = "Users";
        const string CSTopic = "topic";
        const string TContent = "Content";
        const string TWeibo = "weibo";

        const string CSUser = "user";
        const string UUserFlag = "userFlag";
        const string UWeibo = "weibo";
        const string UScreenName = "screenName";
        const string UUserID = "userID";
        const string UUserName = "userName";
        const string UUserpwd = "userpwd";
        const string UKey = "key";
        const string UKeyValue = "keyValue";

        /// <summary>
        /// XPath union used by WeiboTypes; it selects the weibo child of every topic and of every
        /// user in a single node list.
        /// </summary>
        const string XMLWeiboTypes = "Data/Topics/topic/weibo|Data/Users/user/weibo";

        #endregion const

        #region sign

        /// <summary>
        /// _Handle is the shared instance returned by Initializer; lockHandle guards its creation.
        /// </summary>
        static ConfigHandle _Handle = null;
        static object lockHandle = new object();

        /// <summary>
        /// Default records that InitConfig writes into a new file; the static DefaultSinaUser and
        /// DefaultSinaTopic properties of the nested structs read and replace them.
        /// </summary>
        private SUser defaultSinaUser;
        private STopic defaultSinaTopic;

        /// <summary>
        /// Windows wininet import used by ConnectedToInternet; it reports whether the machine has a
        /// connection at all, not whether any particular site answers.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// 初始化
        /// 只用这个方法来初始化类
        /// </summary>
        /// <param name="config_path">xml配置文件存放位置，默认exe目录下 dataConfig.xml</param>
        /// <returns>类的对象</returns>
        public static ConfigHandle Initializer(string config_path)
        {
            // Only the first call creates the handle, so config_path matters only then; later
            // calls return the same instance whatever path they pass, and ChangeConfigPath is the
            // way to point it elsewhere.
            if (_Handle == null)
            {
                lock (lockHandle)
                {
                    _Handle = new ConfigHandle(config_path);
                }
            }
            // Checked on every call, so a file deleted after construction is regenerated with
            // defaults the next time anything asks for the handle; the nested structs call
            // Initializer for each operation and so trigger this check too.
            if (!_Handle.ExistConfig())
            {
                _Handle.InitConfig(null, null);
            }
            return _Handle;
        }
        /// <summary>
        /// 默认config路径  </summary>
        /// <returns></returns>
        public static ConfigHandle Initializer()
        {
            // A null path keeps the field default, dataConfig.xml in the application base
            // directory.
            return Initializer(null);
        }

        #endregion sign

        #region member

        /// <summary>
        /// Default location; the constructor replaces it when given a non-empty path, and
        /// ChangeConfigPath replaces it later.
        /// </summary>
        private string _ConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dataConfig.xml");
        //线程
        private object lockWrite = new object();
        //是否加密
        private bool isencode = false;
        #region key & iv
        private string KEY_64 = "<des-key>";
        private string IV_64 = "<des-iv>";
        #endregion

        /// <summary>
        /// 当前程序docs下的xml路径 </summary>
        /// <param name="path">自定义路径</param>
        ConfigHandle(string path)
        {
            // A null or empty path leaves the default file name in place.
            if (!string.IsNullOrEmpty(path))
            {
                _ConfigPath = path;
            }
            // UserName and UserPWD are both non-empty, so InitConfig writes this user into a fresh
            // file, setting its Weibo to sina there.
            defaultSinaUser = new SUser
            {
                UserFlag = "",
                UserName = "collector@mail.example",
                UserPWD = "<password>",
                Weibo = "",
            };
            defaultSinaTopic = new STopic
            {
                Content = "elbelor.Online",
                Weibo = "sina",
            };

            // Creates the file on first use so later loads have something to read.
            if (!ExistConfig())
            {
                InitConfig(null, null);
            }
        }

        /// <summary>
        /// 初始化配置文件 </summary>
        /// <param name="pwd">密码</param>
        /// <param name="ip">IP</param>
        public void InitConfig(string pwd, string ip)
        {
            // C# locks are re-entrant for the same thread, so the setters can call InitConfig from
            // their catch blocks while already holding lockWrite.
            lock (lockWrite)
            {
                #region val 
                // Every call in this class passes nulls, so a rebuilt file gets the default pwd
                // and an empty ip attribute.
                pwd = pwd ?? "<default-password>";
                ip = ip ?? string.Empty;

                #endregion val

                #region FileInfo

                // Creates the parent folder so the Save below does not fail for a path in a new
                // directory.
                var fi = new FileInfo(_ConfigPath);
                string p = fi.DirectoryName;
                if (!Directory.Exists(p))
                {
                    Directory.CreateDirectory(p);
                }

                #endregion FileInfo

                #region xml
                // A brand-new document is built, so Save replaces the whole file; when InitConfig
                // runs from a catch block after a failed load, every topic and user in the old
                // file is replaced by the defaults.
                XmlDocument doc = new XmlDocument();
                //先添加声明文件
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(dec);
                //创建根节点
                XmlElement root = doc.CreateElement(ROOT);
                //根节点设置属性  pwd,ip
                root.SetAttribute(PWD, pwd);
                root.SetAttribute(IP, ip);
                // Stored as plain text; SetDate can later overwrite it with any string, and
                // GetDate returns it unparsed.
                root.SetAttribute(Date, DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));

                #region topics
                //topics
                XmlNode topics = doc.CreateNode(XmlNodeType.Element, CSTopics, null);
                // The default topic is written only when its Content is non-empty. Setting Weibo
                // here changes the stored default field itself, while the trimming in InnerInsert
                // acts on a copy because STopic is passed by value.
                if (!string.IsNullOrEmpty(defaultSinaTopic.Content))
                {
                    defaultSinaTopic.Weibo = "sina";
                    InnerInsert(doc, ref topics, defaultSinaTopic);
                }
                //root添加topics
                root.AppendChild(topics);
                #endregion topics

                #region users
                XmlNode users = doc.CreateNode(XmlNodeType.Element, CSUsers, null);
                // The default user is written only when it has both a name and a password.
                if (!string.IsNullOrEmpty(defaultSinaUser.UserName) && !string.IsNullOrEmpty(defaultSinaUser.UserPWD))
                {
                    defaultSinaUser.Weibo = "sina";
                    InnerInsert(doc, ref users, defaultSinaUser);
                }
                //root添加users
                root.AppendChild(users);
                #endregion topics

                doc.AppendChild(root);
                doc.Save(_ConfigPath);
                #endregion xml
            }
        }

        /// <summary>
        /// 检查xml文件是否存在 </summary>
        /// <returns>存在返回true否则返回false</returns>
        public bool ExistConfig()
        {
            // Checks only that the file exists; a file that exists but cannot be parsed passes
            // this check and is rebuilt later by the catch block of the first method that fails to
            // load it.
            return File.Exists(_ConfigPath);
        }
        /// <summary>
        /// 更改xml配置文件路径以及文件名 </summary>
        /// <param name="path">新路径</param>
        public void ChangeConfigPath(string path)
        {
            // Changes only the path; no file is created or moved. The next load of a missing file
            // at the new path throws, and the catch block then runs InitConfig there.
            _ConfigPath = path;
        }

        #endregion member

        #region base operate

        #region IP

        /// <summary>
        /// 设置xml中ip属性 </summary>
        /// <param name="ip">IP</param>
        public void SetIP(string ip)
        {
            // Load, modify and save all happen under the lock; if the load fails, the defaults are
            // written first, so the new ip lands on a fresh file.
            lock (lockWrite)
            {

                #region xml
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }
                // Absolute /Data path. If the root element has another name, nothing is changed or
                // saved, and no error is raised.
                XmlNode root = doc.SelectSingleNode(_CutRoot);
                if (root != null)
                {
                    // Updates the attribute in place, or adds it when the file has no ip
                    // attribute.
                    if (root.Attributes[IP] != null)
                    {
                        root.Attributes[IP].Value = ip;
                    }
                    else
                    {
                        XmlAttribute attr = doc.CreateAttribute(IP);
                        attr.Value = ip;
                        root.Attributes.Append(attr);
                    }
                    doc.Save(_ConfigPath);
                }
                #endregion xml
            }
        }
        /// <summary>
        /// Absolute XPath for the root element; the record methods below use the relative Data,
        /// which, searched from the document node, finds the same element.
        /// </summary>
        const string _CutRoot = "/" + ROOT;
        /// <summary>
        /// 获取xml中ip属性 </summary>
        /// <returns>这个业务逻辑的配置文件中存储的ip</returns>
        public string GetIP()
        {
            // Returns an empty string when there is no root or no ip attribute. Reads load under
            // the write lock, so they never see a file that a save has only half written.
            string ip = string.Empty;

            #region xml 
            // If loading fails, the file is rebuilt and reloaded outside the lock, and the result
            // is the empty ip that InitConfig writes.
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }
            XmlNode root = doc.SelectSingleNode(_CutRoot);
            if (root != null)
            {
                if (root.Attributes[IP] != null)
                {
                    ip = (root.Attributes[IP].Value);
                }
            }
            #endregion xml 

            return ip;
        }

        #endregion IP

        #region PWD

        /// <summary>
        /// 设置xml中pwd属性 </summary>
        /// <param name="pwd">密码</param>
        public void SetPWD(string pwd)
        {
            // Same pattern as SetIP, for the pwd attribute; the value is stored exactly as given,
            // with no encryption applied here.
            lock (lockWrite)
            {
                #region xml
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }
                XmlNode root = doc.SelectSingleNode(_CutRoot);
                if (root != null)
                {
                    if (root.Attributes[PWD] != null)
                    {
                        root.Attributes[PWD].Value = pwd;
                    }
                    else
                    {
                        XmlAttribute attr = doc.CreateAttribute(PWD);
                        attr.Value = pwd;
                        root.Attributes.Append(attr);
                    }
                    doc.Save(_ConfigPath);
                }
                #endregion xml
            }
        }

        /// <summary>
        /// 获取xml中pwd属性 </summary>
        /// <returns>这个业务逻辑的配置文件中存储的pwd</returns>
        public string GetPWD()
        {
            string pwd = string.Empty;

            #region xml 
            // After a failed load the rebuilt file holds the default pwd, so that default comes
            // back rather than an empty string.
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }
            XmlNode root = doc.SelectSingleNode(_CutRoot);
            if (root != null)
            {
                if (root.Attributes[PWD] != null)
                {
                    pwd = (root.Attributes[PWD].Value);
                }
            }
            #endregion xml 

            return pwd;
        }

        #endregion PWD

        #region Date
        /// <summary>
        /// Same pattern as SetIP, for the date attribute; the string is not checked against the
        /// format InitConfig writes.
        /// </summary>
        public void SetDate(string date)
        {
            lock (lockWrite)
            {
                #region xml
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }
                XmlNode root = doc.SelectSingleNode(_CutRoot);
                if (root != null)
                {
                    if (root.Attributes[Date] != null)
                    {
                        root.Attributes[Date].Value = date;
                    }
                    else
                    {
                        XmlAttribute attr = doc.CreateAttribute(Date);
                        attr.Value = date;
                        root.Attributes.Append(attr);
                    }
                    doc.Save(_ConfigPath);
                }
                #endregion xml
            }
        }
        /// <summary>
        /// Returns the raw attribute text, or an empty string when the root or the attribute is
        /// missing.
        /// </summary>
        public string GetDate()
        {
            string date = string.Empty;

            #region xml 
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }
            XmlNode root = doc.SelectSingleNode(_CutRoot);
            if (root != null)
            {
                if (root.Attributes[Date] != null)
                {
                    date = (root.Attributes[Date].Value);
                }
            }
            #endregion xml 

            return date;
        }
        #endregion Date

        #endregion base operate

        #region 配置文件配置
        #region tools

        /// <summary>
        /// Returns a default STopic, whose properties are null, when the node is null or is not a
        /// topic element. For a topic element, missing children become empty strings through
        /// XMLNodeValue, so callers can tell not found (null) from found but blank (empty).
        /// </summary>
        private STopic LoadSTopic(XmlNode rootTopic)
        {
            STopic t = new STopic();

            if (rootTopic != null && rootTopic.Name == CSTopic)
            {
                t.Content = XMLNodeValue(rootTopic, TContent);
                t.Weibo = XMLNodeValue(rootTopic, TWeibo);
            }

            return t;
        }

        /// <summary>
        /// Same rules as LoadSTopic: a null or non-user node gives a struct of nulls, and a user
        /// element gives empty strings for absent children.
        /// </summary>
        private SUser LoadSUser(XmlNode rootUser)
        {
            SUser t = new SUser();

            if (rootUser != null && rootUser.Name == CSUser)
            {
                t.UserFlag = XMLNodeValue(rootUser, UUserFlag);
                t.Weibo = XMLNodeValue(rootUser, UWeibo);
                t.ScreenName = XMLNodeValue(rootUser, UScreenName);
                t.UserID = XMLNodeValue(rootUser, UUserID);
                t.UserName = XMLNodeValue(rootUser, UUserName);
                t.UserPWD = XMLNodeValue(rootUser, UUserpwd);
                t.Key = XMLNodeValue(rootUser, UKey);
                t.keyValue = XMLNodeValue(rootUser, UKeyValue);
            }

            return t;
        }

        /// <summary>
        /// Liquidate runs on the by-value copy, so only the written text is trimmed and free of
        /// nulls; the caller's struct keeps its values. A null doc or list node makes the call do
        /// nothing.
        /// </summary>
        private void InnerInsert(XmlDocument doc, ref XmlNode topics, STopic topic)
        {
            if (doc != null && topics != null )
            {
                topic.Liquidate();

                XmlElement s = doc.CreateElement(CSTopic);
                XmlElement content = doc.CreateElement(TContent);
                content.InnerText = topic.Content;
                XmlElement weibo = doc.CreateElement(TWeibo);
                weibo.InnerText = topic.Weibo;

                s.AppendChild(content);
                s.AppendChild(weibo);

                topics.AppendChild(s);
                // After the append, the node that was first in the list moves to sit just before
                // the new one: children [A,B] become [A,B,s] and then [B,A,s]; a single child [A]
                // ends as [A,s].
                topics.InsertBefore(topics.FirstChild, s);
            }
        }

        /// <summary>
        /// Every child element is written even when its value is empty, so later lookups of
        /// userFlag, key or keyValue find a node; reading goes by element name, so child order does
        /// not matter.
        /// </summary>
        private void InnerInsert(XmlDocument doc, ref XmlNode users, SUser user)
        {
            if (doc != null && users != null)
            {
                user.Liquidate();

                XmlElement u = doc.CreateElement(CSUser);
                XmlElement userFlag = doc.CreateElement(UUserFlag);
                userFlag.InnerText = user.UserFlag;
                XmlElement weibo = doc.CreateElement(UWeibo);
                weibo.InnerText = user.Weibo;
                XmlElement screenName = doc.CreateElement(UScreenName);
                screenName.InnerText = user.ScreenName;
                XmlElement userID = doc.CreateElement(UUserID);
                userID.InnerText = user.UserID;
                XmlElement userName = doc.CreateElement(UUserName);
                userName.InnerText = user.UserName;
                XmlElement userpwd = doc.CreateElement(UUserpwd);
                userpwd.InnerText = user.UserPWD;
                XmlElement key = doc.CreateElement(UKey);
                key.InnerText = user.Key;
                XmlElement keyValue = doc.CreateElement(UKeyValue);
                keyValue.InnerText = user.keyValue;


                u.AppendChild(userFlag);
                u.AppendChild(weibo);
                u.AppendChild(screenName);
                u.AppendChild(userID);
                u.AppendChild(userName);
                u.AppendChild(userpwd);
                u.AppendChild(key);
                u.AppendChild(keyValue);

                users.AppendChild(u);
                // Same reordering as the topic overload: the previous first user moves to just
                // before the new entry.
                users.InsertBefore(users.FirstChild, u);
            }
        }

        /// <summary>
        /// Returns the first direct topic child whose stored Content and weibo equal the arguments
        /// exactly, using ordinal, case-sensitive comparison. Stored text was trimmed on write but
        /// the arguments are compared as given, so ' sina' finds nothing, and a null argument never
        /// matches because stored values read back as strings. A null root gives null.
        /// </summary>
        private XmlNode CheckTopic(XmlNode root, string content, string weibo)
        {
            if (root != null)
            {
                var ts = root.SelectNodes("./topic");
                if (ts != null)
                {
                    foreach (XmlNode xn in ts)
                    {
                        var c = XMLNodeValue(xn, TContent);
                        var w = XMLNodeValue(xn, TWeibo);

                        if (c == content && w == weibo)
                        {
                            return xn;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on userName and weibo only; password, tokens and flag are ignored, so entries
        /// that differ only in those count as the same user. A null argument never matches.
        /// </summary>
        private XmlNode CheckUser(XmlNode root, string user, string weibo)
        {
            if (root != null)
            {
                var us = root.SelectNodes("./user");
                if (us != null)
                {
                    foreach (XmlNode xn in us)
                    {
                        var u = XMLNodeValue(xn, UUserName);
                        var w = XMLNodeValue(xn, UWeibo);

                        if (u == user && w == weibo)
                        {
                            return xn;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty array, when there is no Topics element or it has no topic
        /// children, so callers of ExistSTopics must check for null.
        /// </summary>
        private STopic[] ConfigTopics()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            var ts = doc.SelectSingleNode("Data/Topics");
            if (ts != null)
            {
                var n = ts.SelectNodes("./topic");
                if (n != null)
                {
                    List<STopic> topics = new List<STopic>();
                    foreach (XmlNode m in n)
                    {
                        topics.Add(LoadSTopic(m));
                    }
                    if (topics.Count > 0)
                    {
                        return topics.ToArray();
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Like ConfigTopics, this returns null rather than an empty array when no user entries
        /// exist.
        /// </summary>
        private SUser[] ConfigUsers()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            var ts = doc.SelectSingleNode("Data/Users");
            if (ts != null)
            {
                var n = ts.SelectNodes("./user");
                if (n != null)
                {
                    List<SUser> users = new List<SUser>();
                    foreach (XmlNode m in n)
                    {
                        users.Add(LoadSUser(m));
                    }
                    if (users.Count > 0)
                    {
                        return users.ToArray();
                    }
                }
            }

            return null;

        }

        #endregion tools

        #region method

        /// <summary>
        /// Works as an upsert keyed on Content and Weibo: an existing match is removed and the new
        /// entry appended, so repeated Update calls do not pile up copies. The match uses the
        /// untrimmed values while the write trims them, so a padded Content adds a second entry.
        /// </summary>
        public void Insert(STopic topic)
        {
            XmlDocument doc;
            XmlNode root, topics, sameOne, parent;

            lock (lockWrite)
            {
                doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }

                //根节点
                root = doc.SelectSingleNode(ROOT);
                if (root == null)
                {
                    root = doc.CreateNode(XmlNodeType.Document, ROOT, null);
                    doc.AppendChild(root);
                }

                //topics
                topics = doc.SelectSingleNode("Data/Topics");
                sameOne = null;
                if (topics != null)
                {
                    sameOne = CheckTopic(topics, topic.Content, topic.Weibo);
                }
                else
                {
                    topics = doc.CreateNode(XmlNodeType.Element, CSTopics, null);
                    root.AppendChild(topics);
                }

                if (sameOne != null)
                {
                    parent = sameOne.ParentNode;
                    parent.RemoveChild(sameOne);
                }

                InnerInsert(doc, ref topics, topic);

                // Saved inside the lock, so no other method of this instance writes between this
                // load and this save.
                doc.Save(_ConfigPath);
            }
        }

        /// <summary>
        /// Upsert keyed on UserName and Weibo: the old entry's key, keyValue and flag are all
        /// replaced by the new struct's values, empty ones included.
        /// </summary>
        public void Insert(SUser user)
        {
            XmlDocument doc;
            XmlNode root, users, sameOne, parent;

            lock (lockWrite)
            {
                doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }

                //根节点
                root = doc.SelectSingleNode(ROOT);
                if (root == null)
                {
                    root = doc.CreateNode(XmlNodeType.Document, ROOT, null);
                    doc.AppendChild(root);
                }

                //users
                users = doc.SelectSingleNode("Data/Users");
                sameOne = null;
                if (users != null)
                {

                    sameOne = CheckUser(users, user.UserName, user.Weibo);
                }
                else
                {
                    users = doc.CreateNode(XmlNodeType.Element, CSUsers, null);
                    root.AppendChild(users);
                }

                if (sameOne != null)
                {
                    parent = sameOne.ParentNode;
                    parent.RemoveChild(sameOne);
                }

                InnerInsert(doc, ref users, user);

                doc.Save(_ConfigPath);
            }
        }

        /// <summary>
        /// Removes only the first exact match, and saves only when something was removed; with no
        /// match the file is left untouched.
        /// </summary>
        public void DeleteTopic(string content, string weibo)
        {
            XmlDocument doc;
            XmlNode topics, delOne;

            lock (lockWrite)
            {
                doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }

                topics = doc.SelectSingleNode("Data/Topics");
                delOne = null;
                if (topics != null)
                {
                    delOne = CheckTopic(topics, content, weibo);
                }

                if (delOne != null)
                {
                    var p = delOne.ParentNode;
                    if (p != null)
                    {
                        p.RemoveChild(delOne);
                    }
                    else
                    {
                        doc.RemoveChild(delOne);
                    }

                    doc.Save(_ConfigPath);
                }
            }
        }

        /// <summary>
        /// The local named topics holds the Users element here. Removes the first entry with that
        /// userName and weibo; any further entries with the same pair stay.
        /// </summary>
        public void DeleteUser(string username, string weibo)
        {
            XmlDocument doc;
            XmlNode topics, delOne;

            lock (lockWrite)
            {
                doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }

                topics = doc.SelectSingleNode("Data/Users");
                delOne = null;
                if (topics != null)
                {
                    delOne = CheckUser(topics, username, weibo);
                }

                if (delOne != null)
                {
                    var p = delOne.ParentNode;
                    if (p != null)
                    {
                        p.RemoveChild(delOne);
                    }
                    else
                    {
                        doc.RemoveChild(delOne);
                    }

                    doc.Save(_ConfigPath);
                }
            }
        }

        #endregion base

        #region excut UI

        /// <summary>
        /// Gives a STopic with null properties when nothing matches, and empty strings for missing
        /// children when a match is found; it writes to the file only through the rebuild after a
        /// failed load.
        /// </summary>
        public STopic SelectTopic(string content, string weibo)
        {
            STopic t = new STopic();

            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            var ts = doc.SelectSingleNode("Data/Topics");
            XmlNode xn = null;
            if (ts != null)
            {
                xn = CheckTopic(ts, content, weibo);
            }
            if (xn != null)
            {
                t = LoadSTopic(xn);
            }

            return t;
        }

        /// <summary>
        /// Same contract as SelectTopic, for a user matched by userName and weibo.
        /// </summary>
        public SUser SelectUser(string username, string weibo)
        {
            SUser t = new SUser();

            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            var ts = doc.SelectSingleNode("Data/Users");
            XmlNode xn = null;
            if (ts != null)
            {
                xn = CheckUser(ts, username, weibo);
            }
            if (xn != null)
            {
                t = LoadSUser(xn);
            }

            return t;
        }

        /// <summary>
        /// Makes one account of a weibo type the flagged one by rewriting userFlag on every user of
        /// that type: users whose name matches get 1 and the others get 0, so duplicate names all
        /// get 1. With users (a,sina), (b,sina) and (c,qq), ChangeFlag("b","sina") gives a=0 and
        /// b=1 and leaves c as it was.
        /// </summary>
        public void ChangeFlag(string name, string weibo)
        {
            lock (lockWrite)
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(_ConfigPath);
                }
                catch (Exception)
                {
                    InitConfig(null, null);
                    doc.Load(_ConfigPath);
                }

                //根节点
                XmlNode root = doc.SelectSingleNode(ROOT);
                if (root == null)
                {
                    root = doc.CreateNode(XmlNodeType.Document, ROOT, null);
                    doc.AppendChild(root);
                }

                //users
                XmlNode users = doc.SelectSingleNode("Data/Users");
                if (users != null)
                {

                    var us = users.SelectNodes("./user");
                    XmlNode xn1 = null, xn2, xn3 = null;
                    string name1, weibo1;
                    bool fflag = true;
                    for (int i = 0; i < us.Count; i++)
                    {
                        xn1 = us[i];
                        name1 = XMLNodeValue(xn1, "./userName");
                        weibo1 = XMLNodeValue(xn1, "./weibo");
                        // A missing userFlag element is added to every user visited, whatever its
                        // weibo, so the saved file gains the element on entries of other types
                        // too.
                        xn2 = xn1.SelectSingleNode("./userFlag");
                        if (xn2 == null)
                        {
                            xn2 = doc.CreateNode(XmlNodeType.Element, UUserFlag, null);
                            xn1.AppendChild(xn2);
                        }

                        // A user whose name matches but whose weibo differs falls through both
                        // branches and keeps its flag.
                        if (name1 != name && weibo1 == weibo)
                        {
                            xn2.InnerXml = "0";
                            if (xn3 == null)
                            {
                                xn3 = xn2;
                            }
                        }
                        else if (name1 == name && weibo1 == weibo)
                        {
                            xn2.InnerXml = "1";
                            fflag = false;
                        }


                    }
                    //如果没有找到对应的weiboname那么选择第一个做flag
                    if (fflag && xn3 != null)
                    {
                        // With (a,sina), (b,sina) and ChangeFlag("x","sina"), no name matches, so
                        // a, the first of that type, ends with 1 and b with 0; if no user has that
                        // type, nothing is flagged.
                        xn3.InnerXml = "1";
                    }
                }
                else
                {
                    users = doc.CreateNode(XmlNodeType.Element, CSUsers, null);
                    root.AppendChild(users);
                }

                // Saves even when nothing matched; when Users was absent, the file gains an empty
                // Users element.
                doc.Save(_ConfigPath);
            }
        }

        /// <summary>
        /// Returns the first user of the given type whose key and keyValue are both non-empty, the
        /// same test IsLoaded uses; otherwise it returns a struct of nulls. It never saves, so the
        /// root and Users nodes it may create exist only in this in-memory copy.
        /// </summary>
        public SUser WeiboUser(string weibo)
        {
            var us = new SUser();

            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            //根节点
            XmlNode root = doc.SelectSingleNode(ROOT);
            if (root == null)
            {
                root = doc.CreateNode(XmlNodeType.Document, ROOT, null);
                doc.AppendChild(root);
            }

            //users
            XmlNode users = doc.SelectSingleNode("Data/Users");
            if (users != null)
            {

                var wbus = users.SelectNodes("./user");
                string key, keyValue, wb;

                foreach (XmlNode wbu in wbus)
                {
                    key = XMLNodeValue(wbu, "./key");
                    keyValue = XMLNodeValue(wbu, "./keyValue");
                    wb = XMLNodeValue(wbu, "./weibo");

                    if (!string.IsNullOrEmpty(key) &&
                        !string.IsNullOrEmpty(keyValue) &&
                        wb == weibo)
                    {
                        us = this.LoadSUser(wbu);
                        break;
                    }
                }
            }
            else
            {
                users = doc.CreateNode(XmlNodeType.Element, CSUsers, null);
                root.AppendChild(users);
            }

            return us;
        }

        /// <summary>
        /// Returns the first user of the given type whose userFlag text is exactly 1, as ChangeFlag
        /// writes it, so a stored ' 1' does not match; like WeiboUser, it does not save.
        /// </summary>
        public SUser FlagUser(string weibo)
        {
            var us = new SUser();

            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            //根节点
            XmlNode root = doc.SelectSingleNode(ROOT);
            if (root == null)
            {
                root = doc.CreateNode(XmlNodeType.Document, ROOT, null);
                doc.AppendChild(root);
            }

            //users
            XmlNode users = doc.SelectSingleNode("Data/Users");
            if (users != null)
            {

                var wbus = users.SelectNodes("./user");
                string userFlag, wb;

                foreach (XmlNode wbu in wbus)
                {
                    userFlag = XMLNodeValue(wbu, "./userFlag");
                    wb = XMLNodeValue(wbu, "./weibo");

                    if (userFlag == "1" &&
                        wb == weibo)
                    {
                        us = this.LoadSUser(wbu);
                        break;
                    }
                }
            }
            else
            {
                users = doc.CreateNode(XmlNodeType.Element, CSUsers, null);
                root.AppendChild(users);
            }

            return us;
        }

        /// <summary>
        /// Collects the distinct trimmed weibo values of topics and users in first-seen order.
        /// Blanks are skipped, and duplicates are dropped by exact, case-sensitive comparison, so
        /// sina and Sina are both kept; a fresh default file yields just sina.
        /// </summary>
        public string[] WeiboTypes()
        {
            List<string> ws = new List<string>();

            XmlDocument doc = new XmlDocument();
            try
            {
                lock (lockWrite) doc.Load(_ConfigPath);
            }
            catch (Exception)
            {
                InitConfig(null, null);
                doc.Load(_ConfigPath);
            }

            var wbs = doc.SelectNodes(XMLWeiboTypes);

            if (wbs != null)
            {
                string wb = string.Empty;
                foreach (XmlNode x in wbs)
                {
                    wb = x.InnerXml.Trim();
                    if (!string.IsNullOrEmpty(wb))
                    {
                        if (!ws.Contains(wb))
                        {
                            ws.Add(wb);
                        }
                    }
                }
            }

            return ws.ToArray();
        }

        /// <summary>
        /// Maps types case-insensitively, and only sina has a URL. If both sina and Sina are
        /// stored, the same URL is added twice; unknown types add nothing.
        /// </summary>
        private string[] WeiboBasicURLs()
        {
            List<string> baseURL = new List<string>();

            #region
            string[] wbtypes = this.WeiboTypes();
            foreach (var wb in wbtypes)
            {
                if (wb != null)
                {
                    switch (wb.Trim().ToLower())
                    {
                        case "sina":
                            baseURL.Add(WeiboControl.SinaWeibo.SinaWeiboHandle.BaseUrl);
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion

            return baseURL.ToArray();
        }

        /// <summary>
        /// 返回网络是否连接。
        /// </summary>
        /// <returns>网络是否连接。true:连接/false:不连接</returns>
        public bool ConnectedToInternet()
        {
            // The connection flags written to n are discarded; only the boolean result is
            // returned.
            int n;
            return InternetGetConnectedState(out n, 0);
        }
        /// <summary>
        /// Any HTTP answer counts as connected, error statuses included, because a WebException
        /// that carries a Response leaves the flag true; only failures with no response, such as a
        /// timeout or an unresolved host, return false. Exceptions other than WebException,
        /// including those from WebRequest.Create for a malformed url, reach the caller.
        /// </summary>
        public bool ConnectedToWeb(string url)
        {
            bool isConnected = true;
            WebRequest rqst = WebRequest.Create(url);
            // 1000 * 60 * 3 ms is three minutes per URL.
            rqst.Timeout = 1000 * 60 * 3;

            try
            {
                using (WebResponse resp = rqst.GetResponse())
                {
                    resp.Close();
                }
            }
            catch (WebException exc)
            {
                if (exc.Response == null)
                {
                    isConnected = false;
                }
            }
            return isConnected;
        }
        /// <summary>
        /// Checks each base URL in turn and stops at the first that fails; when no stored type maps
        /// to a URL, the list is empty and the result is true.
        /// </summary>
        public bool ConnectedToWeb()
        {
            bool isConnected = true;
            string[] urls = WeiboBasicURLs();

            for (int i = 0; i < urls.Length && isConnected; )
            {
                isConnected &= ConnectedToWeb(urls[i++]);
            }

            return isConnected;
        }

        #endregion excut UI

        #endregion 配置文件配置

        #region tool XML

        /// <summary>
        /// element is an XPath relative to node, so both plain names and ./name work. InnerXml is
        /// returned rather than InnerText, so text written through InnerText comes back
        /// XML-escaped: a value a&amp;b is read as a&amp;amp;b.
        /// </summary>
        private string XMLNodeValue(XmlNode node, string element)
        {
            XmlNode nd = node.SelectSingleNode(element);
            return nd == null ? string.Empty : nd.InnerXml;
        }

        /// <summary>
        /// 加密  
        /// 可逆  
        /// key必须大于等于8位  字母 / 数字  
        /// 推荐 16位随机8字母8数字  
        /// 更改之后所有历史加密内容解密都会出现问题  慎用  
        /// </summary>  
        /// <param name="data">需要加密的内容</param>  
        /// <param name="KEY_64">密钥  必须是字母 / 数字 /  字母 + 数字 且大于等于 8 位  </param>  
        /// <returns></returns>  
        private string Encrypt(string data, string KEY_64, string IV_64)
        {
            // The ASCII bytes of the key and IV strings go to DES as they are; DES works with
            // 8-byte keys and 8-byte blocks.
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            int i = cryptoProvider.KeySize;
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);

            // The writer encodes the text into the crypto stream, and FlushFinalBlock adds the
            // final padded block; only the first ms.Length bytes of the buffer returned by
            // GetBuffer, which may be larger, are Base64-encoded.
            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            sw.Flush();
            cst.FlushFinalBlock();
            sw.Flush();
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);

        }

        /// <summary>  
        /// 解密  
        /// 可逆  
        /// key必须大于等于8位  字母 / 数字  
        /// 推荐 16位随机8字母8数字  
        /// 更改之后所有历史加密内容解密都会出现问题  慎用  
        /// </summary>  
        /// <param name="secret">需要解密的内容</param>  
        /// <param name="KEY_64">密钥  必须是字母 / 数字 /  字母 + 数字 且大于等于 8 位</param>  
        /// <returns></returns>  
        private string Deciphering(string secret, string KEY_64, string IV_64)
        {

            // Must use the same key and IV that produced the text in Encrypt.
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);
            byte[] byEnc = null;

            try
            {
                // Text that is not valid Base64 is returned unchanged, so plain values pass
                // straight through; valid Base64 that does not decrypt with this key and IV fails
                // in the reader below, which is not guarded, so its exception reaches the caller.
                byEnc = Convert.FromBase64String(secret);
            }
            catch
            {
                return secret;
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            return sr.ReadToEnd();
        }

        #endregion tool xml

        #region 实例基本类型
        /// <summary>
        /// A value type, so records returned by lookups are independent copies, and a change
        /// reaches the file only through Update, SetFlag or the DefaultSinaUser setter.
        /// </summary>
        public struct SUser
        {
            //XML二级分支 两个都不为空的时候表示使用的用户，优先userFlag。
            public string UserFlag { get; set; }//标记符
            public string Weibo { get; set; }//微博类型
            public string ScreenName { get; set; }//用户姓名
            public string UserID { get; set; }//用户ID
            public string UserName { get; set; }//用户名
            public string UserPWD { get; set; }//用户密码
            public string Key { get; set; }//sina token key
            public string keyValue { get; set; }//sina token,value

            /// <summary>
            /// Turns every field into a trimmed, non-null string; InnerInsert runs this on its own
            /// copy before writing.
            /// </summary>
            public void Liquidate()
            {
                UserFlag = UserFlag ?? string.Empty;
                Weibo = Weibo ?? string.Empty;
                ScreenName = ScreenName ?? string.Empty;
                UserID = UserID ?? string.Empty;
                UserName = UserName ?? string.Empty;
                UserPWD = UserPWD ?? string.Empty;
                Key = Key ?? string.Empty;
                keyValue = keyValue ?? string.Empty;

                UserFlag = UserFlag.Trim();
                Weibo = Weibo.Trim();
                ScreenName = ScreenName.Trim();
                UserID = UserID.Trim();
                UserName = UserName.Trim();
                UserPWD = UserPWD.Trim();
                Key = Key.Trim();
                keyValue = keyValue.Trim();
            }

            /// <summary>
            /// 更新sina的授权密钥
            /// </summary>
            public void Update()
            {
                // Saves this struct through the singleton as an upsert keyed on UserName and
                // Weibo, so a changed UserName adds a new entry and leaves the old one in place.
                ConfigHandle.Initializer().Insert(this);
            }

            public void SetFlag()
            {
                // Flags this user among the accounts of its Weibo type; if no stored user has this
                // UserName, the first other user of the type is flagged instead.
                ConfigHandle.Initializer().ChangeFlag(this.UserName, this.Weibo);
            }

            public bool IsLoaded()
            {
                // True only when both token strings are non-empty; whitespace-only values count as
                // present here.
                if (!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(keyValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Two structs are the same account when UserID or UserName agree and Weibo agrees;
            /// null equals null, so two structs with null UserID and the same Weibo match even when
            /// their names differ.
            /// </summary>
            public bool SameWeiboName(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (!(obj is SUser))
                {
                    return false;
                }
                SUser u = (SUser)obj;
                return (UserID == u.UserID ||
                        UserName == u.UserName) &&
                        Weibo == u.Weibo;
            }

            /// <summary>
            /// Compares all eight fields ordinally; null and empty differ, so a struct of nulls
            /// from a failed lookup never equals one loaded with empty fields.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (!(obj is SUser))
                {
                    return false;
                }
                SUser u = (SUser)obj;
                return UserFlag == u.UserFlag &&
                        Weibo == u.Weibo &&
                        ScreenName == u.ScreenName &&
                        UserID == u.UserID &&
                        UserName == u.UserName &&
                        UserPWD == u.UserPWD &&
                        Key == u.Key &&
                        keyValue == u.keyValue;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Null when no users are stored.
            /// </summary>
            public static SUser[] ExistSUser()
            {
                return ConfigHandle.Initializer().ConfigUsers();
            }

            /// <summary>
            /// The setter replaces the default kept in the singleton and writes it to the file at
            /// once through Update; InitConfig also writes this value, with Weibo set to sina, if
            /// it rebuilds the file later.
            /// </summary>
            public static SUser DefaultSinaUser
            {
                get
                {
                    return ConfigHandle.Initializer().defaultSinaUser;
                }
                set
                {
                    ConfigHandle.Initializer().defaultSinaUser = value;
                    ConfigHandle.Initializer().defaultSinaUser.Update();
                }
            }

            /// <summary>
            /// Static shortcuts to the singleton's lookups of the same names.
            /// </summary>
            public static SUser WeiboUser(string weibo)
            {
                return ConfigHandle.Initializer().WeiboUser(weibo);
            }

            public static SUser FlagUser(string weibo)
            {
                return ConfigHandle.Initializer().FlagUser(weibo);
            }
        }
        /// <summary>
        /// Value type for one topic entry; its Update is an upsert keyed on Content and Weibo.
        /// </summary>
        public struct STopic
        {
            //XML二级分支
            public string Content { get; set; }
            public string Weibo { get; set; }

            public void Liquidate()
            {
                Content = Content ?? string.Empty;
                Weibo = Weibo ?? string.Empty;

                Content = Content.Trim();
                Weibo = Weibo.Trim();
            }

            public void Update()
            {
                ConfigHandle.Initializer().Insert(this);
            }

            /// <summary>
            /// Null when no topics are stored.
            /// </summary>
            public static STopic[] ExistSTopics()
            {
                return ConfigHandle.Initializer().ConfigTopics();
            }

            /// <summary>
            /// The setter stores the new default and writes it to the file at once; InitConfig
            /// writes it again when rebuilding the file, provided Content is non-empty.
            /// </summary>
            public static STopic DefaultSinaTopic
            {
                get
                {
                    return ConfigHandle.Initializer().defaultSinaTopic;
                }
                set
                {
                    ConfigHandle.Initializer().defaultSinaTopic=value;
                    ConfigHandle.Initializer().defaultSinaTopic.Update();
                }
            }
        }
        #endregion 实例基本类型
    }
}
