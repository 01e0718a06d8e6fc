/*
 * Routes commands by name: command instances are registered once into a shared static dictionary,
 * and each Execute method checks the name, looks up the instance and forwards the argument array
 * to the matching virtual method. A name must be registered before it is executed, otherwise the
 * dictionary indexer throws KeyNotFoundException. Separately, SendNotifaction raises the
 * Notifaction event to whatever handlers are attached.
 */
using Elderel.Core.Command;
using Elderel.ResourceLib;
using System;
using System.Collections.Generic;

namespace Elderel.Core.Facade
{
    /// <summary>
    /// 门面类
    /// </summary>
    public static class EbFacade
    {
        //内部命令集合
        private static Dictionary<string, CommandBase> dics = new Dictionary<string, CommandBase>();

        //消息处理
        public static event NotifactionHandler Notifaction;

        /// <summary>
        /// 注册命令
        /// </summary>
        /// <param name="cmd">命令名称</param>
        public static void RegisterCommand<T>(string cmd) where T : CommandBase
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            // A duplicate name is ignored without error, so the first registration wins and the
            // generic overload creates no new instance.
            if (!dics.ContainsKey(cmd))
            {
                // Requires a public parameterless constructor; because CommandBase carries the
                // inherited Aop attribute, the created instance routes its calls through
                // Aop.Invoke, and this one instance serves every later call made under the name.
                dics.Add(cmd, Activator.CreateInstance<T>());
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        /// <param name="cmd">命令名称</param>
        /// <param name="cmdBase">命令实例</param>
        public static void RegisterCommand(string cmd, CommandBase cmdBase)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            if (cmdBase == null)
            {
                throw new ArgumentException(Resource.tipsNotNullInstance);
            }
            // As in the generic overload, the first instance registered under a name is kept and
            // later ones are dropped silently.
            if (!dics.ContainsKey(cmd))
            {
                dics.Add(cmd, cmdBase);
            }
        }

        #region 接口部分
        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="args">命令参数</param>
        public static object ExecuteCommand(string cmd, params object[] args)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            // The args array is forwarded as is: ExecuteCommand("x", 1, 2) passes object[] {1, 2}
            // to Execute.
            return dics[cmd].Execute(args);
        }
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static object ExecuteSelect(string cmd, params object[] args)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            // CommandBase's default returns null unless the registered command overrides it;
            // ExecuteInsert's default returns an empty string instead.
            return dics[cmd].ExecuteSelect(args);
        }
        /// <summary>
        /// 执行插入
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static object ExecuteInsert(string cmd, params object[] args)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            return dics[cmd].ExecuteInsert(args);
        }
        /// <summary>
        /// 执行删除
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static object ExecuteDelete(string cmd, params object[] args)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            return dics[cmd].ExecuteDelete(args);
        }
        /// <summary>
        /// 执行更新
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static object ExecuteUpdate(string cmd, params object[] args)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            return dics[cmd].ExecuteUpdate(args);
        }

        /// <summary>
        /// 执行快速查询
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static object ExecuteEasy(string cmd, params object[] args)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            return dics[cmd].ExecuteEasy(args);
        }
        #endregion

        /// <summary>
        /// 消息通知
        /// </summary>
        /// <param name="id"></param>
        /// <param name="args"></param>
        public static void SendNotifaction(string id, params object[] args)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException(Resource.tipsNotNullString);
            }
            // Without subscribers the event is null, and invoking it would throw
            // NullReferenceException.
            if (Notifaction != null)
            {
                // Handlers run synchronously in subscription order; an exception in one skips the
                // rest and reaches the caller.
                Notifaction(id, args);
            }
        }
    }

    /// <summary>
    /// Every subscriber receives the same args array that SendNotifaction was given.
    /// </summary>
    public delegate void NotifactionHandler(string id, params object[] args);
}
