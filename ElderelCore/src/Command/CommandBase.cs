using Elderel.Core.AOP;
using System;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 命令模式基类
    /// </summary>
    [Aop]
    public abstract class CommandBase : ContextBoundObject
    {
        /// <summary>
        /// 命令执行，实现请求的处理
        /// </summary>
        /// <param name="args">请求参数集合</param>
        public abstract object Execute(params object[] args);

        /// <summary>
        /// 执行查询1
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public virtual object ExecuteSelect(params object[] args)
        {
            // Defaults let a subclass implement only Execute; each action it does not override
            // returns this value without error.
            return null;
        }

        /// <summary>
        /// 执行插入
        /// </summary>
        /// <param name="args"></param>
        public virtual object ExecuteInsert(params object[] args)
        {
            return "";
        }

        /// <summary>
        /// 执行移除
        /// </summary>
        /// <param name="args"></param>
        public virtual object ExecuteDelete(params object[] args)
        {
            return null;
        }

        /// <summary>
        /// 执行修改1
        /// </summary>
        /// <param name="args"></param>
        public virtual object ExecuteUpdate(params object[] args)
        {
            return null;
        }

        /// <summary>
        /// 快速查询1
        /// </summary>
        /// <param name="args"></param>
        public virtual object ExecuteEasy(params object[] args)
        {
            return null;
        }
        /// <summary>
        /// Static, so this value is shared by every command instance in the AppDomain.
        /// </summary>
        public static string source;
        public static string KeyID;
    }
}
