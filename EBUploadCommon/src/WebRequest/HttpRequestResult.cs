namespace EBUploadCommon.WebRequest
{
    /// <summary>
    /// 网络请求结果
    /// </summary>
    public struct HttpRequestResult
    {
        /// <summary>
        /// 返回结果
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 请求提示信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 请求回馈内容
        /// </summary>
        public string RequestContent { get; set; }

        /// <summary>
        /// 请求状态
        /// </summary>
        public HttpRequestState Status { get; set; }

        /// <summary>
        /// null
        /// </summary>
        private static HttpRequestResult _Null;

        /// <summary>
        /// null
        /// </summary>
        public static HttpRequestResult Null
        {
            get { return _Null; }
        }

        /// <summary>
        /// Runs once before first use. Because this is a struct, Null hands each caller a copy, so
        /// changing that copy never alters the shared value.
        /// </summary>
        static HttpRequestResult()
        {
            _Null = new HttpRequestResult();
            _Null.Result = false;
            _Null.Message = null;
            _Null.RequestContent = null;
            _Null.Status = HttpRequestState.None;
        }
    }
}
