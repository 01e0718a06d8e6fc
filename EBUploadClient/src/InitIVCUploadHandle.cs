/*
 * Prepares an upload handler. Subclasses supply the client ID, key secrets and callback methods,
 * and the virtual defaults read base URLs, the crypto IV and a key secret from the ConfigHandle
 * upload member. Init copies these values onto the handler and attaches the callbacks and any
 * stored event subscribers to its events. Subscribers must be added before Init runs, because Init
 * passes on the delegate values held at that moment.
 */
using System;
using EBUploadCommon.EncryptDecrypt;
using EBUploadCommon.Network;
using EBUploadCommon.Usual;
using EBUploadCommon.Handle;
using EBUploadCommon.Interface;
using EBUploadClient;

namespace EBUploadClient
{
	//初始化的抽象类、我们并不知道具体的实现，
	//实现类必须实现所有的方法
	public abstract class InitIVCUploadHandle : IInitIVCUploadHandle
	{
		/// <summary>
		/// Subscribers are kept here until Init forwards them. The add accessors ignore null
		/// handlers, so a field stays null until a real handler is added.
		/// </summary>
		private DResetOperation _ResetOperation = null;
		private DStateChanged _OnStateChanged = null;
		private DOnClearing _OnClearing = null;
		private DOnCleared _OnCleared = null;

		public event DResetOperation ResetOperation
		{
			add { if (value != null) { _ResetOperation += value; } }
			remove { if (value != null && _ResetOperation != null) { _ResetOperation  -= value; } }
		}
		public event DStateChanged OnStateChanged
		{
			add { if (value != null) { _OnStateChanged += value; } }
			remove { if (value != null && _OnStateChanged != null) {	_OnStateChanged -= value; } }
		}
		public event DOnClearing OnClearing
		{
			add { if (value != null) { _OnClearing += value; } }
			remove { if (value != null && _OnClearing != null) { _OnClearing -= value; } }
		}
		public event DOnCleared OnCleared
		{
			add { if (value != null) { _OnCleared += value; } }
			remove { if (value != null && _OnCleared != null) { _OnCleared -= value; } }
		}

		public abstract object InitEvent(IIVCUploadHandle handler, bool reset, Delegate callback, params object[] paras);
		public abstract bool ValidateUserSucceed(IIVCUploadHandle handler, KeySecretUnit keySecret, string uid);
		public abstract object UserLoginEvent(IIVCUploadHandle handler, Delegate callback, params object[] paras);
		public abstract object RegisterClientEvent(IIVCUploadHandle handler, Delegate callback, params object[] paras);
		public abstract string GetClientID();
		//得到默认的用户的 KeySecret
		public abstract KeySecretUnit GetUserKeySecret();
		//得到默认的客户端的 KeySecret
		public abstract KeySecretUnit GetClientKeySecret();
		public void Init(IVCUploadHandle handler)
		{
			handler.Client = GetClientKeySecret();
			handler.User = GetUserKeySecret();
			handler.EncryptDecrypt = GetCrypt();
			handler.InitClientID(GetClientID());
			handler.Parser = new ParseIVCUploadUnit();
			handler.BasicURLs = GetBasicUrls();
			handler.RegisterClientEvent += RegisterClientEvent;
			handler.UserLoginEvent += UserLoginEvent;
			handler.ValidateUserSucceed += ValidateUserSucceed;
			handler.InitEvent += InitEvent;
			handler.ResetOperation += _ResetOperation;
			handler.OnStateChanged += _OnStateChanged;
			handler.OnClearing += _OnClearing;
			handler.OnCleared += _OnCleared;
		}

		/// <summary>
		/// 得到默认的基础网络地址
		/// </summary>
		public virtual UploadBasicURLControl GetBasicUrls()
		{
			return ConfigHandle.Instance().GetUnzipUploadMember(false).BasicURLs;
		}

		/// <summary>
		/// 得到默认的加密/解密模块
		/// </summary>
		public virtual IEncryptDecrypt GetCrypt()
		{
			Sha1TdesRsaEncryptDecrypt crypt = new Sha1TdesRsaEncryptDecrypt();

			// The IV comes from the same config member used by GetBasicUrls and
			// GetDefaultKeySecret.
			crypt.IV = ConfigHandle.Instance().GetUnzipUploadMember(false).ChannelsIV;
			return crypt;
		}

		/// <summary>
		/// 得到默认密钥
		/// </summary>
		public virtual KeySecretUnit GetDefaultKeySecret()
		{
			return ConfigHandle.Instance().GetUnzipUploadMember(false).KeySecret;
		}
	}
}
