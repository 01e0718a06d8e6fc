namespace EBUploadCommon.Network
{
    /// <summary>
    /// 上传的基础网络地址
    /// </summary>
    public class UploadBasicURLControl
    {
    }
}
