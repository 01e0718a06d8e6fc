/*
 * Holds one user's token pair and sends authorized GET requests to the weibo API. Get joins
 * BaseUrl, the API path and the query, adds an OAuth header and returns the body as UTF-8 text. An
 * error status becomes a ResponseException carrying the body, the status and the URL. A failure
 * with no response rethrows the original WebException.
 */
namespace Elderel.ControllerLibrary.WeiboControl.SinaWeibo
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Text;
    using Elderel.ControllerLibrary.WeiboControl.WeiboException;

    /// <summary>
    /// 新浪微博用户的授权（token key 与 token secret），以此请求微博API。
    /// API的地址取自程序配置 appSettings 的 SinaWeiboApiUrl，没有时为 http://api.t.sina.com.cn/
    /// </summary>
    public class SinaWeiboHandle
    {
        private readonly string _Key;
        private readonly string _KeyValue;

        public SinaWeiboHandle(string key, string keyValue)
        {
            _Key = key;
            _KeyValue = keyValue;
        }

        public static string BaseUrl
        {
            get
            {
                string url = ConfigurationManager.AppSettings["SinaWeiboApiUrl"];
                return string.IsNullOrEmpty(url) ? "http://api.t.sina.com.cn/" : url;
            }
        }

        /// <summary>
        /// GET 请求 api?param，带用户的 token（OAuth 1.0 头，PLAINTEXT 签名）；
        /// 服务器以错误状态应答时抛出 ResponseException
        /// </summary>
        internal string Get(string api, string param)
        {
            string url = BaseUrl + api + "?" + param;
            WebRequest rqst = WebRequest.Create(url);
            // The PLAINTEXT signature is "&" followed by the escaped token secret, with nothing
            // before the "&", and the whole signature is escaped again inside the header.
            rqst.Headers[HttpRequestHeader.Authorization] = string.Format("OAuth oauth_token=\"{0}\", oauth_signature_method=\"PLAINTEXT\", oauth_signature=\"{1}\"",
                Uri.EscapeDataString(_Key), Uri.EscapeDataString("&" + Uri.EscapeDataString(_KeyValue)));
            try
            {
                using (WebResponse resp = rqst.GetResponse())
                {
                    return Read(resp);
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse resp = ex.Response as HttpWebResponse;
                // No response object (refused, unresolved or timed out) rethrows the WebException
                // with its stack intact.
                if (resp == null) throw;
                // The error response is read for its body and then disposed.
                using (resp)
                {
                    throw new ResponseException(Read(resp), resp.StatusCode, url);
                }
            }
        }

        /// <summary>
        /// The body is decoded as UTF-8 whatever charset the server declares.
        /// </summary>
        private static string Read(WebResponse resp)
        {
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
