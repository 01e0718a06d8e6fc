/*
 * Loads every DLL in a configured folder under the application base directory. It registers each
 * concrete type that derives from the search type and carries the search attribute, keyed by the
 * attribute's RegName. SearchAttributes runs the search for ControllerFactory.Instance.
 */
using System;
using System.IO;
using System.Reflection;

namespace Elderel.Controller
{
    /// <summary>
    /// 控制器全局入口：从程序的 controller 目录加载插件程序集，登记控制器类型
    /// </summary>
    public class ControllerGlobal
    {
        /// <summary>
        /// Created eagerly by the static initializer, and the private constructor prevents any
        /// other instance.
        /// </summary>
        private static ControllerGlobal _instance = new ControllerGlobal();

        private ControllerGlobal() { }

        /// <summary>
        /// 全局唯一引用对象
        /// </summary>
        public static ControllerGlobal Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 搜索控制器：把 controller 目录下各程序集中带 ControllerAttribute 且派生自 BaseController 的类型
        /// 按注册名登记到 ControllerFactory.Instance.Types（非公开类型也登记）
        /// </summary>
        public void SearchAttributes()
        {
            Search(ControllerFactory.Instance);
        }

        /// <summary>
        /// 在 search.SearchPath（相对程序目录）下的 dll 中搜索类型。无法加载的程序集和类型跳过
        /// </summary>
        private void Search(TypeSearch search)
        {
            // Trimming slashes keeps a value such as "\controller\" from being treated as rooted
            // by Path.Combine, which would otherwise drop BaseDirectory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, search.SearchPath.Trim('\\', '/'));
            if (!Directory.Exists(path)) return;
            foreach (string file in Directory.GetFiles(path, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // When some types fail to load, e.Types keeps the loadable ones and holds null
                    // in place of the rest, which the null check below skips.
                    types = e.Types;
                }
                catch
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    // GetCustomAttributes with false ignores attributes declared only on base
                    // classes.
                    if (type == null || type.IsAbstract || !search.SearchType.IsAssignableFrom(type)) continue;
                    object[] attributes = type.GetCustomAttributes(search.SearchAttribute, false);
                    if (attributes.Length > 0)
                    {
                        ControllerAttribute attribute = attributes[0] as ControllerAttribute;
                        if (attribute != null && !string.IsNullOrEmpty(attribute.RegName))
                        {
                            // Because this assigns by indexer, a later type with the same RegName
                            // replaces the earlier one, in Directory.GetFiles and GetTypes order.
                            search.Types[attribute.RegName] = type;
                        }
                    }
                }
            }
        }
    }
}
