/*
 * Intercepts calls on a wrapped MarshalByRefObject: each ordinary method call is logged with the
 * target's type and method name, then run on the target by reflection and turned back into a
 * return message. A construction call is instead completed through the target's own real proxy and
 * answered with this proxy's transparent proxy. An exception from the target is logged, preferring
 * the inner exception's message, and replaced by a reply that carries no exception object.
 */
using Elderel.ResourceLib;
using Elderel.Core.Util;
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;

namespace Elderel.Core.AOP
{
    /// <summary>
    /// 切面类，织入命令
    /// </summary>
    internal sealed class Aop : RealProxy
    {
        /// <summary>
        /// 目标对象
        /// </summary>
        private MarshalByRefObject _target;

        /// <summary>
        /// type is the proxied type handed to RealProxy; obj is the object every intercepted call
        /// is forwarded to.
        /// </summary>
        public Aop(Type type, MarshalByRefObject obj)
            : base(type)
        {
            this._target = obj;
        }

        /// <summary>
        /// 重写方法，返回代理转换消息，切面的实现，可对执行起到跟踪，计时等作用
        /// 本例作为命令执行跟踪
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage methodCall = (IMethodCallMessage)msg;
            IConstructionCallMessage constructCall = methodCall as IConstructionCallMessage;
            IMethodReturnMessage ret = null;
            if (constructCall != null)
            {
                RealProxy defaultProxy = RemotingServices.GetRealProxy(this._target);
                defaultProxy.InitializeServerObject(constructCall);
                ret = EnterpriseServicesHelper.CreateConstructionReturnMessage(constructCall,
                       (MarshalByRefObject)this.GetTransparentProxy());
            }
            else
            {
                Log.WriteInfo(Resource.wdCall +
                    _target.GetType().Name + Resource.tipsMemberMethod + methodCall.MethodName);
                try
                {
                    // MethodBase.Invoke wraps an exception thrown by the target in a
                    // TargetInvocationException, hence the InnerException check in the catch
                    // block.
                    object o = methodCall.MethodBase.Invoke(this._target, methodCall.Args);
                    // Invoke writes ref and out values back into the Args array, so passing that
                    // array as the out arguments returns them to the caller.
                    ret = new ReturnMessage(o, methodCall.Args, methodCall.Args.Length, methodCall.LogicalCallContext, methodCall);
                }
                catch (Exception e)
                {
                    if (null != e.InnerException)
                    {
                        Log.WriteException(Resource.tipsAbnormalLists + _target.GetType().Name,
                           Resource.wdPromptInfo + e.InnerException.Message,
                           e.ToString());
                    }
                    else
                    {
                        Log.WriteException(Resource.tipsAbnormalLists + _target.GetType().Name,
                           Resource.wdPromptInfo + e.Message,
                           e.ToString());
                    }
                    ret = new ReturnMessage(null, methodCall);
                }
            }
            return ret;
        }
    }
}
