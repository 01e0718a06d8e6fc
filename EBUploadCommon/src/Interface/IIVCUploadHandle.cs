namespace EBUploadCommon.Interface
{
    /// <summary>
    /// 上传句柄接口，句柄在回调与事件中把自己作为此接口传出
    /// </summary>
    public interface IIVCUploadHandle
    {
    }

    /// <summary>
    /// 重置操作
    /// </summary>
    public delegate void DResetOperation(IIVCUploadHandle handler);

    /// <summary>
    /// 状态已改变
    /// </summary>
    public delegate void DStateChanged(IIVCUploadHandle handler);

    /// <summary>
    /// 正在清理
    /// </summary>
    public delegate void DOnClearing(IIVCUploadHandle handler);

    /// <summary>
    /// 清理完成
    /// </summary>
    public delegate void DOnCleared(IIVCUploadHandle handler);
}
