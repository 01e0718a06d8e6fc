/*
 * Marks a controller class with its registration name and with optional description, author and
 * creation-date text. The name is fixed at construction; the other values default to empty
 * strings. AllowMultiple false limits a class to one such attribute, and Inherited false means a
 * subclass does not carry its base class's attribute.
 */
using System;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器注册特性。标记在 BaseController 的子类上，ControllerGlobal 按注册名把类型登记到 ControllerFactory
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ControllerAttribute : Attribute
    {
        private string _regName;
        private string _description = string.Empty;
        private string _author = string.Empty;
        private string _createDate = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="regName">注册名，ControllerFactory.Types 的键</param>
        public ControllerAttribute(string regName)
        {
            // A null or empty name is stored as given; nothing here checks it.
            _regName = regName;
        }

        /// <summary>
        /// 注册名
        /// </summary>
        public string RegName
        {
            get { return _regName; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
