namespace UpdateLibrary
{
    /// <summary>
    /// 下载状态
    /// </summary>
    public enum DownStatus
    {
        //开始连接
        start,
        //下载中
        downing,
        //解压中
        unziping,
        //下载并解压完成
        finished,
        //结束
        over,
        //失败
        failure
    }
}
