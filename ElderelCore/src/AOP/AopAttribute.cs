using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Elderel.Core.AOP
{
    /// <summary>
    /// 额外的为对象构造添加代理属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AopAttribute : ProxyAttribute, IContextAttribute, IContextProperty, IContributeObjectSink
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            // The base proxy builds the real object with the constructor and arguments the caller
            // named (a custom proxy does not receive them under Mono). Inherited is true, so every
            // CommandBase subclass lives in a context of its own, whose object sink below passes
            // every call through Aop.Invoke.
            return base.CreateInstance(serverType);
        }

        bool IContextAttribute.IsContextOK(Context ctx, IConstructionCallMessage msg)
        {
            return false;
        }

        void IContextAttribute.GetPropertiesForNewContext(IConstructionCallMessage msg)
        {
            msg.ContextProperties.Add(this);
        }

        public string Name
        {
            get { return "Aop"; }
        }

        public bool IsNewContextOK(Context newCtx)
        {
            return true;
        }

        public void Freeze(Context newContext)
        {
        }

        public IMessageSink GetObjectSink(MarshalByRefObject obj, IMessageSink nextSink)
        {
            return new AopSink(new Aop(obj.GetType(), obj), nextSink);
        }

        /// <summary>
        /// 对象接收器：调用交给切面，构造仍由运行时完成
        /// </summary>
        private sealed class AopSink : IMessageSink
        {
            private readonly Aop _aop;
            private readonly IMessageSink _next;

            public AopSink(Aop aop, IMessageSink next)
            {
                this._aop = aop;
                this._next = next;
            }

            public IMessageSink NextSink
            {
                get { return this._next; }
            }

            public IMessage SyncProcessMessage(IMessage msg)
            {
                return msg is IConstructionCallMessage ? this._next.SyncProcessMessage(msg) : this._aop.Invoke(msg);
            }

            public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
            {
                return this._next.AsyncProcessMessage(msg, replySink);
            }
        }
    }
}
