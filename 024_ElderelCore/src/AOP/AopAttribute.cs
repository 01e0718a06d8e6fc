using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Proxies;

namespace Elderel.Core.AOP
{
    /// <summary>
    /// 额外的为对象构造添加代理属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AopAttribute : ProxyAttribute
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            // The base creates the real object in its context; the proxy wraps it so every call
            // passes through Aop.Invoke.
            MarshalByRefObject target = base.CreateInstance(serverType);
            Aop server = new Aop(serverType, target);
            // Inherited is true, so every CommandBase subclass is created through this path and
            // returned as a traced proxy.
            return (MarshalByRefObject)server.GetTransparentProxy();
        }
    }
}
