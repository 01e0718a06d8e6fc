namespace Elderel.ControllerLibrary.WeiboControl.SinaWeibo
{
    using System.Net;
    using Elderel.ControllerLibrary.WeiboControl.IWeiboModel;
    using Elderel.ControllerLibrary.WeiboControl.SinaWeibo.ISinaModel;

    /// <summary>
    /// 新浪微博
    /// </summary>
    public class SinaWeibo : Weibo
    {
        private readonly SinaWeiboHandle _Handle;

        public SinaWeibo(SinaWeiboHandle handle)
        {
            _Handle = handle;
        }

        /// <summary>
        /// Any answer from the API address, an error status included, counts as connected; only a
        /// request that gets no response (refused, unresolved, timed out) does not.
        /// </summary>
        public override bool ConnectedToWeb()
        {
            WebRequest rqst = WebRequest.Create(SinaWeiboHandle.BaseUrl);
            try
            {
                rqst.GetResponse().Close();
            }
            catch (WebException exc)
            {
                if (exc.Response == null)
                {
                    return false;
                }
                exc.Response.Close();
            }
            return true;
        }

        public override void ShowMentionsStatuses(IBindControl bind)
        {
            bind.BindInfo(new SinaStatuses(_Handle.Get("statuses/mentions.xml", bind.Param)));
        }

        public override void TrendsStatuses(IBindControl bind)
        {
            bind.BindInfo(new SinaStatuses(_Handle.Get("trends/statuses.xml", bind.Param)));
        }
    }
}
