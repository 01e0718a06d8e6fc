/*
 * The Message is the status and URL joined by a colon; for example, a 401 reply gives
 * "Unauthorized:" followed by the URL. The response body is kept apart in MessageContent, and
 * every property is set only by the constructor.
 */
namespace Elderel.ControllerLibrary.WeiboControl.WeiboException
{
    using System;
    using System.Net;

    /// <summary>
    /// 微博API以错误状态应答
    /// </summary>
    public class ResponseException : Exception
    {
        public ResponseException(string messageContent, HttpStatusCode status, string responseUrl)
            : base(status + ":" + responseUrl)
        {
            MessageContent = messageContent;
            Status = status;
            ResponseUrl = responseUrl;
        }

        /// <summary>
        /// 应答的内容
        /// </summary>
        public string MessageContent { get; private set; }

        public HttpStatusCode Status { get; private set; }

        public string ResponseUrl { get; private set; }
    }
}
