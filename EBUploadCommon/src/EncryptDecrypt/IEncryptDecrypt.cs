/*
 * Declares the contract for encryption modules: one-way, key-based symmetric and public/private
 * asymmetric operations, each taking and returning strings, plus a settable text encoding and IV.
 * PubPriKey holds a key pair as strings. EncryptDecryptException carries an
 * EncryptDecryptExceptionType that tells whether encoding, encryption, decryption or the key
 * failed, and it keeps the underlying exception as its inner exception.
 */
using System;

namespace EBUploadCommon.EncryptDecrypt
{
    /// <summary>
    /// 加解密接口
    /// </summary>
    public interface IEncryptDecrypt
    {
        /// <summary>
        /// 编码方式
        /// </summary>
        System.Text.Encoding Encoding { get; set; }

        /// <summary>
        /// 向量IV
        /// </summary>
        byte[] IV { get; set; }

        string IrreveEncrypt(string data);

        string SymmetryEncrypt(string data, string key);

        string SymmetryDecrypt(string data, string key);

        string AsymmetryEncrypt(string data, string pubKey);

        string AsymmetryDecrypt(string data, string priKey);
    }

    /// <summary>
    /// 公钥与私钥对
    /// </summary>
    public class PubPriKey
    {
        public string PriKey { get; set; }

        public string PubKey { get; set; }
    }

    /// <summary>
    /// 加解密异常类型
    /// </summary>
    public enum EncryptDecryptExceptionType
    {
        CODING,
        ENCRYPT,
        DECRYPT,
        KEY
    }

    /// <summary>
    /// 加解密异常
    /// </summary>
    [Serializable]
    public class EncryptDecryptException : Exception
    {
        public EncryptDecryptExceptionType ExceptionType { get; private set; }

        public EncryptDecryptException(string message, EncryptDecryptExceptionType type, Exception inner)
            : base(message, inner)
        {
            // ExceptionType has a private setter, so the failure kind is fixed once the exception
            // is constructed.
            this.ExceptionType = type;
        }
    }
}
