/*
 * Keeps one process-wide cache of plugin assemblies keyed by file path and turns a type name
 * inside such an assembly into a ready ABasicOption. Callers first load an assembly with
 * GetAssembly, then pass it with a full type name to GetBasicOption. That method creates the
 * object through its parameterless constructor, checks that it derives from ABasicOption and calls
 * Effective on it. A failure at any of these steps yields null rather than an exception.
 */
using System.Collections.Generic;
using System.Reflection;

namespace BasicEditTemplate
{
    /// <summary>
    /// 用以管理“BasicEdit自定义基础选项”的程序集对象
    /// </summary>
    public class BasicOptionAssemblyManager
    {
        #region 单实例

        /// <summary>
        /// Guards the first creation of _Single.
        /// </summary>
        private static volatile object _LockSingler = new object();
        private static BasicOptionAssemblyManager _Single = null;

        private BasicOptionAssemblyManager()
        {
        }

        /// <summary>
        /// 获取唯一的单实例
        /// </summary>
        public static BasicOptionAssemblyManager Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once the instance exists, and the
                // inner test stops two threads that both saw null from creating two instances.
                if (_Single == null)
                {
                    lock (_LockSingler)
                    {
                        if (_Single == null)
                        {
                            _Single = new BasicOptionAssemblyManager();
                        }
                    }
                }
                return _Single;
            }
        }

        #endregion

        /// <summary>
        /// Keyed by the exact path string as given, so a different spelling of the same file's path
        /// is a separate key.
        /// </summary>
        private Dictionary<string, Assembly> _Assemblys = new Dictionary<string, Assembly>();
        private object _LockAssemblys = new object();

        /// <summary>
        /// 以指定的文件路径来加载程序集
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>所有加载成功的程序集对象</returns>
        public Assembly GetAssembly(string path)
        {
            // A cache hit returns without taking the lock.
            if (_Assemblys.ContainsKey(path))
            {
                return _Assemblys[path];
            }
            lock (_LockAssemblys)
            {
                Assembly dll = null;
                try
                {
                    // LoadFile expects an absolute path; a failed load is caught, nothing is
                    // cached, and a later call with the same path tries again.
                    dll = Assembly.LoadFile(path);
                }
                catch
                {
                    dll = null;
                }
                if (dll != null)
                {
                    _Assemblys.Add(path, dll);
                }
                return dll;
            }
        }

        /// <summary>
        /// 以指定的类型全名，获取一个基础选项的实例化
        /// </summary>
        /// <param name="ass">程序集类</param>
        /// <param name="type">要加载的命名空间类型</param>
        /// <returns>如果类型存在则返回目标基础选项类型实例化对象，否则返回 null</returns>
        public ABasicOption GetBasicOption(Assembly ass, string type)
        {
            object o = null;
            try
            {
                // CreateInstance returns null when the assembly has no such type and throws if the
                // constructor fails; both cases end in null.
                o = ass.CreateInstance(type);
            }
            catch
            {
                o = null;
            }
            if (o != null && o is ABasicOption)
            {
                ABasicOption basic = o as ABasicOption;
                if (basic != null)
                {
                    try
                    {
                        // Effective runs before the option is returned; if it throws, the option
                        // is discarded and null is returned.
                        basic.Effective();
                    }
                    catch
                    {
                        basic = null;
                    }
                }
                return basic;
            }
            return null;
        }
    }
}
