/*
 * Looks up controller types by registered name and creates them. TypeSearch holds the search
 * settings and a sorted name-to-type table. ControllerFactory is the single shared instance, set
 * up to look for BaseController types marked with ControllerAttribute. Acquire only succeeds for
 * names already added to Types.
 */
using System;
using System.Collections.Generic;
using Elderel.ResourceLib;

namespace Elderel.Controller
{
    public class TypeSearch
    {
        private string _searchPath;
        private Type _searchAttribute;
        private Type _searchType;
        private SortedDictionary<string, Type> _types;

        public TypeSearch()
        {
            _types = new SortedDictionary<string, Type>();
        }

        public string SearchPath
        {
            get { return _searchPath; }
            set { _searchPath = value; }
        }

        public Type SearchAttribute
        {
            get { return _searchAttribute; }
            set { _searchAttribute = value; }
        }

        public Type SearchType
        {
            get { return _searchType; }
            set { _searchType = value; }
        }

        public SortedDictionary<string, Type> Types
        {
            get { return _types; }
        }
    }
    //选择操作组件工厂
    public class ControllerFactory : TypeSearch
    {
        private static ControllerFactory _instance;
        /// <summary>
        /// The static constructor creates the one instance before Instance is first read, and the
        /// private constructor keeps other code from making more.
        /// </summary>
        static ControllerFactory()
        {
            _instance = new ControllerFactory();
        }


        public static ControllerFactory Instance
        {
            get { return _instance; }
        }

        private ControllerFactory()
        {
            this.SearchPath = "\\controller\\";
            this.SearchAttribute = typeof(ControllerAttribute);
            this.SearchType = typeof(BaseController);
        }

        /// <summary>
        /// Returns null when the name is not registered, when the stored type is null, or when the
        /// created object is not a BaseController. Otherwise it builds a new object each call
        /// through the type's public parameterless constructor. A null name makes ContainsKey
        /// throw.
        /// </summary>
        public BaseController Acquire(string regName)
        {
            if (this.Types.ContainsKey(regName))
            {
                Type type = this.Types[regName];
                if (type != null)
                {
                    BaseController cItem = Activator.CreateInstance(type) as BaseController;
                    return cItem;
                }
            }
            return null;
        }
    }
}
