/*
 * Reads and writes key/value entries in the appSettings section of the running executable's
 * .config file. Values are stored encrypted through Tools and returned decrypted. Callers get the
 * shared instance from Instance() and then call GetValue or SetValue directly, or call Execute
 * with a method name and its arguments. Each call loads the file afresh, and SetValue saves it
 * back, so no XML is kept between calls. SetValue runs under a lock and GetValue does not.
 */
using System.Windows.Forms;
using System.Xml;

namespace Elderel.Core.Command
{
    /// <summary>
    /// app节点key-value键值对操作
    /// </summary>
    public class AppSetUtility : CommandBase
    {
        /// <summary>
        /// Single instance, created lazily by Instance(); the constructor is private, so this is
        /// the only way to get one.
        /// </summary>
        private static AppSetUtility _appSetUtility = null;
        /// <summary>
        /// Guards SetValue's load, modify and save sequence, so two writers through the same
        /// instance don't save over each other's change.
        /// </summary>
        private object fLock = new object();

        private AppSetUtility()
        {
            
        }

        public static AppSetUtility Instance()
        {
            if (_appSetUtility == null)
            {
                _appSetUtility = new AppSetUtility();
            }

            return _appSetUtility;
        }


        public override object Execute(params object[] args)
        {
            object retObj = null;

            // args[0] names the method: "GetValue" reads the key from args[1], and "SetValue"
            // reads the key from args[1] and the value from args[2]. Any other name does nothing
            // and returns null.
            string method = args[0].ToString();
            switch (method)
            {
                case "GetValue":
                    // The value that is read is returned. Other methods return null.
                    retObj = GetValue(args[1].ToString());
                    break;
                case "SetValue":
                    // Because args[2] goes through ToString(), a null value can't be passed here,
                    // so a key can only be removed by calling SetValue directly with null.
                    SetValue(args[1].ToString(), args[2].ToString());
                    break;
                default:
                    break;
            }
            return retObj;
        }

        
        /// <summary>
        /// 获取app节点对象
        /// </summary>
        /// <param name="key">节点</param>
        /// <returns></returns>
        public string GetValue(string key)
        {
            // The config path is the executable path with ".config" appended, so App.exe gives
            // App.exe.config.
            string configFile = Application.ExecutablePath + ".config";

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the file are not fetched
            // while it loads.
            doc.XmlResolver = null;

            doc.Load(configFile);

            // The key is placed in the XPath as a quoted literal, so this matches the first add
            // element whose key attribute equals it exactly.
            XmlNode thisNode = doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");

            // A missing entry and an entry without a value attribute both give null, so callers
            // can't tell the two apart.
            if (thisNode == null) { return null; }

            XmlAttribute valueAttr = thisNode.Attributes["value"];

            if (valueAttr == null) { return null; }

            // The file holds ciphertext; callers only ever see the decrypted text.
            string decValue = Tools.Instance().Decrypt(valueAttr.Value);

            return decValue;
        }

        /// <summary>
        /// 设置文件节点
        /// </summary>
        /// <param name="key">节点</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public void SetValue(string key, string value)
        {
            lock (fLock)
            {
                string configFile = Application.ExecutablePath + ".config";
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(configFile);

                XmlNode thisNode = doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");
                if (thisNode == null)
                {
                    // Removing a key that isn't there is a no-op, and the file is not saved.
                    if (value == null) { return; }

                    thisNode = doc.SelectSingleNode("/configuration/appSettings");
                    // If there is no appSettings section, one is created under the configuration
                    // root, which must already exist.
                    if (thisNode == null)
                    {
                        XmlNode configNode = doc.SelectSingleNode("/configuration");
                        XmlElement newNode = doc.CreateElement("appSettings");
                        configNode.AppendChild(newNode);
                        thisNode = newNode;
                    }

                    XmlElement element = doc.CreateElement("add");
                    XmlAttribute keyAttr = doc.CreateAttribute("key");
                    keyAttr.Value = key;
                    // The value attribute is created empty here and filled in below, so new and
                    // existing entries share the same encrypt-and-assign step.
                    XmlAttribute valueAttr = doc.CreateAttribute("value");
                    element.Attributes.Append(keyAttr);
                    element.Attributes.Append(valueAttr);
                    thisNode.AppendChild(element);
                    thisNode = element;
                }
                else
                {
                    //remove node
                    if (value == null)
                    {
                        // A null value removes the node and saves; there is nothing to encrypt.
                        thisNode.ParentNode.RemoveChild(thisNode);
                        doc.Save(configFile);
                        return;
                    }
                }

                // Reached for both a newly created element and an existing one; the value is
                // always encrypted before it is written.
                string encValue = Tools.Instance().Encrypt(value);

                thisNode.Attributes["value"].Value = encValue;

                // Writes the whole document back to the same path while still inside the lock.
                doc.Save(configFile);

            }
        }
    }
}
