namespace EBUploadCommon.WebRequest
{
    /// <summary>
    /// 网络请求状态
    /// </summary>
    public enum HttpRequestState
    {
        None
    }
}
