namespace Elderel.ControllerLibrary.WeiboControl
{
    using Elderel.ControllerLibrary.WeiboControl.IWeiboModel;

    /// <summary>
    /// 微博客户端：每种微博一个子类
    /// </summary>
    public abstract class Weibo
    {
        /// <summary>
        /// 微博API的服务器能否连接
        /// </summary>
        public abstract bool ConnectedToWeb();

        /// <summary>
        /// 提到当前用户的最新微博，bind.Param 为请求参数，结果交给 bind.BindInfo
        /// </summary>
        public abstract void ShowMentionsStatuses(IBindControl bind);

        /// <summary>
        /// 某话题下的最新微博，bind.Param 为请求参数，结果交给 bind.BindInfo
        /// </summary>
        public abstract void TrendsStatuses(IBindControl bind);
    }
}
