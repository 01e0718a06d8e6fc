using EBUploadCommon.Handle;

namespace EBUploadCommon.Interface
{
    /// <summary>
    /// 上传句柄的初始化接口：为 IVCUploadHandle 设置密钥、加解密模块、客户端ID、解析器、基础网络地址与事件
    /// </summary>
    public interface IInitIVCUploadHandle
    {
        /// <summary>
        /// 初始化上传句柄
        /// </summary>
        /// <param name="handler">上传句柄</param>
        void Init(IVCUploadHandle handler);
    }
}
