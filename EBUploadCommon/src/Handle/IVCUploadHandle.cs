/*
 * Holds the state that one upload session shares: the client and user KeySecret units, the
 * encryption module, the client ID, the response parser and the base URLs. An IInitIVCUploadHandle
 * implementation receives this concrete handle in Init, so it can fill these properties and
 * subscribe to the events. ClientID has a private setter, so outside code can change it only
 * through InitClientID.
 */
using System;
using EBUploadCommon.EncryptDecrypt;
using EBUploadCommon.Interface;
using EBUploadCommon.Network;
using EBUploadCommon.Usual;

namespace EBUploadCommon.Handle
{
    /// <summary>
    /// 上传句柄：保存客户端与用户的 KeySecret、加解密模块、客户端ID、解析器与基础网络地址，
    /// 并提供由 IInitIVCUploadHandle 挂接的事件
    /// </summary>
    public class IVCUploadHandle : IIVCUploadHandle
    {
        /// <summary>
        /// 客户端的 KeySecret
        /// </summary>
        public KeySecretUnit Client { get; set; }

        /// <summary>
        /// 用户的 KeySecret
        /// </summary>
        public KeySecretUnit User { get; set; }

        /// <summary>
        /// 加密/解密模块
        /// </summary>
        public IEncryptDecrypt EncryptDecrypt { get; set; }

        /// <summary>
        /// 客户端ID，由 InitClientID 设置
        /// </summary>
        public string ClientID { get; private set; }

        /// <summary>
        /// 返回数据的解析器
        /// </summary>
        public ParseIVCUploadUnit Parser { get; set; }

        /// <summary>
        /// 基础网络地址
        /// </summary>
        public UploadBasicURLControl BasicURLs { get; set; }

        /// <summary>
        /// These Func events take an IIVCUploadHandle, a Delegate and an object array and return an
        /// object. ValidateUserSucceed instead takes a KeySecretUnit and a string and returns a
        /// bool, and InitEvent adds a bool before the Delegate.
        /// </summary>
        public event Func<IIVCUploadHandle, Delegate, object[], object> RegisterClientEvent;
        public event Func<IIVCUploadHandle, Delegate, object[], object> UserLoginEvent;
        public event Func<IIVCUploadHandle, KeySecretUnit, string, bool> ValidateUserSucceed;
        public event Func<IIVCUploadHandle, bool, Delegate, object[], object> InitEvent;
        public event DResetOperation ResetOperation;
        public event DStateChanged OnStateChanged;
        public event DOnClearing OnClearing;
        public event DOnCleared OnCleared;

        /// <summary>
        /// 初始化客户端ID
        /// </summary>
        public void InitClientID(string clientID)
        {
            this.ClientID = clientID;
        }
    }
}
