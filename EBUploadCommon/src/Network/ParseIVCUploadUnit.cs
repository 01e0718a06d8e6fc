namespace EBUploadCommon.Network
{
    /// <summary>
    /// 上传返回数据的解析器
    /// </summary>
    public class ParseIVCUploadUnit
    {
    }
}
