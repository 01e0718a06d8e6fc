/*
 * Wraps three primitives behind IEncryptDecrypt: a SHA-1 digest returned as Base64, Triple DES
 * encryption and decryption of strings with a caller's key string and the instance IV, and RSA
 * encryption with an XML public key and decryption with an XML private key. Each operation turns
 * text into bytes with the Encoding property, gets a fresh provider from one of the static
 * algorithm properties, and disposes it with using. It returns Base64 when encrypting and text
 * when decrypting. Most failures are wrapped in EncryptDecryptException tagged CODING, KEY,
 * ENCRYPT or DECRYPT. IV must be set to 8 bytes before either symmetric call, and both sides must
 * use the same Encoding for text to round-trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace EBUploadCommon.EncryptDecrypt
{
    /// <summary>
    /// Sha1+Tdes+Rsa加解密类
    /// 1,Sha1,不可逆
    /// 2,Tdes,可逆
    /// 3,Rsa,可逆
    /// </summary>
    [Serializable()]
    public class Sha1TdesRsaEncryptDecrypt : IEncryptDecrypt, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// 默认Key
        /// </summary>
        private const string _DefualtKey = "DEFAULT_KEY_PLACEHOLDER_0000";

        /// <summary>
        /// Key长度
        /// </summary>
        private const int _KeyLength = 24;

        /// <summary>
        /// 向量IV长度
        /// </summary>
        private const int _IVLength = 8;

        /// <summary>
        /// 编码方式
        /// </summary>
        public System.Text.Encoding Encoding
        {
            get
            {
                System.Text.Encoding temp;
                lock (_LockEncoding)
                {
                    // Reads under the same lock the setter takes and hands back a clone, so a
                    // caller never holds the object stored in the field.
                    temp = this._Encoding.Clone() as System.Text.Encoding;
                }

                // If the clone does not cast to Encoding, UTF-8 is used instead.
                if (temp == null)
                {
                    temp = System.Text.Encoding.UTF8;
                }
                return temp;
            }
            set
            {
                lock (_LockEncoding)
                {
                    this._Encoding = value;
                }
            }
        }

        /// <summary>
        /// Guards _Encoding; both the getter and the setter lock on it.
        /// </summary>
        private volatile Object _LockEncoding = new Object();

        /// <summary>
        /// UTF-8 until a caller assigns another encoding.
        /// </summary>
        private System.Text.Encoding _Encoding = System.Text.Encoding.UTF8;

        /// <summary>
        /// 向量IV
        /// </summary>
        public byte[] IV
        {
            get
            {
                return this._IV;
            }
            set
            {
                lock (_LockSymmetricIV)
                {
                    // Stored as given, with no length check; SymmetryEncrypt and SymmetryDecrypt
                    // reject any IV that is not exactly 8 bytes, the Triple DES block size.
                    this._IV = value;
                }
            }
        }

        private volatile Object _LockSymmetricIV = new Object();

        /// <summary>
        /// Null until set, so a new instance cannot run the symmetric methods until IV is assigned.
        /// </summary>
        private byte[] _IV = null;

        /// <summary>
        /// 构造
        /// </summary>
        public Sha1TdesRsaEncryptDecrypt()
        {
        }

        /// <summary>
        /// 序列化构造
        /// </summary>
        /// <param name="info">序列化</param>
        /// <param name="context">序列化上下文</param>
        public Sha1TdesRsaEncryptDecrypt(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        /// <summary>
        /// Hash算法
        /// </summary>
        public static HashAlgorithm HashAlgorithm
        {
            get
            {
                // Each read builds a new provider, so every caller owns and disposes its own
                // instance and none is shared between calls.
                return new SHA1CryptoServiceProvider();
            }
        }

        /// <summary>
        /// 对称加/解密算法
        /// </summary>
        public static SymmetricAlgorithm SymmetricAlgorithm
        {
            get
            {
                // A new Triple DES provider each time; callers set its Key and IV before use, and
                // its default CBC mode with PKCS7 padding applies.
                return new TripleDESCryptoServiceProvider();
            }
        }

        /// <summary>
        /// 非对称加/解密算法
        /// </summary>
        public static AsymmetricAlgorithm AsymmetricAlgorithm
        {
            get
            {
                // A new RSA provider each time; until FromXmlString is called it holds its own
                // newly generated key pair.
                return new RSACryptoServiceProvider();
            }
        }

        /// <summary>
        /// 创建公钥与私钥对
        /// </summary>
        public static PubPriKey CreatePubPriKeys()
        {
            PubPriKey data = new PubPriKey();

            // Because the property creates a new provider, each call yields a new, unrelated key
            // pair.
            using (AsymmetricAlgorithm algorithm = AsymmetricAlgorithm)
            {
                // ToXmlString(true) adds the private parameters to the modulus and exponent; this
                // is the form AsymmetryDecrypt needs.
                data.PriKey = algorithm.ToXmlString(true);
                // Only modulus and exponent, the form AsymmetryEncrypt takes.
                data.PubKey = algorithm.ToXmlString(false);
            }
            return data;
        }

        /// <summary>
        /// <para>不可逆加密</para>
        /// </summary>
        /// <param name="data">加密数据</param>
        /// <returns>加密后的数据</returns>
        public string IrreveEncrypt(string data)
        {
            string dstring = string.Empty;

            // Null and empty input come back unchanged, so null stays null rather than becoming a
            // hash.
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            byte[] dbytes = null;
            try
            {
                // The digest depends on the Encoding property: the same text can hash differently
                // under UTF-8 and under another encoding.
                dbytes = Encoding.GetBytes(data);
            }
            catch (Exception e)
            {
                // An encoding that cannot represent a character and is set to throw is reported
                // here as CODING.
                throw new EncryptDecryptException("Coding Error",
                    EncryptDecryptExceptionType.CODING, e);
            }

            //加密
            if (dbytes != null && dbytes.Length > 0)
            {
                byte[] encdbytes = null;
                try
                {
                    // SHA-1 yields 20 bytes, which Base64 turns into 28 characters ending in one
                    // '='. The same text and encoding always give the same string, and it cannot
                    // be turned back into the input.
                    using (HashAlgorithm hash = HashAlgorithm)
                    {
                        try
                        {
                            //加密
                            encdbytes = hash.ComputeHash(dbytes);
                        }
                        catch (Exception ex)
                        {
                            throw new EncryptDecryptException("IrreveEncrypt Error",
                                EncryptDecryptExceptionType.ENCRYPT, ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                if (encdbytes != null)
                {
                    dstring = Convert.ToBase64String(encdbytes);
                }
            }

            // Empty only when the encoding produced no bytes for non-empty text.
            return dstring;
        }

        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// <para>对称加密</para>
        /// <para>这里针对IV的生成问题，未对IV做随机生成。现状是所有String都使用固定IV</para>
        /// </summary>
        /// <param name="data">需要加密的数据</param>
        /// <param name="key">加密使用的Key</param>
        /// <returns>加密后的数据</returns>
        public string SymmetryEncrypt(string data, string key)
        {
            string dstring = string.Empty;
            // Null or empty data is returned as is, before the IV is even checked.
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            // A null key is treated as empty, so GetKey builds the whole key from the default key.
            if (key == null)
            {
                key = string.Empty;
            }

            // Decryption must be given this same 8-byte IV along with the same key string.
            if (this.IV == null || this.IV.Length != _IVLength)
            {
                throw new ArgumentException("IV could not be null and Length of IV must is " + _IVLength);
            }

            byte[] dbytes = null;
            try
            {
                dbytes = Encoding.GetBytes(data);
            }
            catch (Exception ex)
            {
                throw new EncryptDecryptException("Coding Error",
                    EncryptDecryptExceptionType.CODING, ex);
            }

            //加密
            if (dbytes != null && dbytes.Length > 0)
            {
                // Any key string maps to exactly 24 bytes, which gives three-key Triple DES; see
                // GetKey for padding and truncation.
                byte[] keByte = GetKey(key);
                byte[] encdbytes = null;//加密后的数据
                try
                {
                    using (SymmetricAlgorithm algorithm = SymmetricAlgorithm)
                    {
                        algorithm.Key = keByte;
                        // Key and IV must both be set before CreateEncryptor below, which builds
                        // the transform from their values at that point.
                        algorithm.IV = this.IV;

                        using (MemoryStream ms = new MemoryStream())
                        {
                            try
                            {
                                using (CryptoStream cs = new CryptoStream(ms, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                                {
                                    try
                                    {
                                        //加密
                                        cs.Write(dbytes, 0, dbytes.Length);
                                        // FlushFinalBlock writes the padded last block; without it
                                        // the last block would be missing. Example: 5 bytes of
                                        // text become one 8-byte block, which is 12 Base64
                                        // characters. 16 bytes gain a whole padding block and
                                        // become 24.
                                        cs.FlushFinalBlock();
                                        // Taken after the flush, so it holds every ciphertext
                                        // block.
                                        encdbytes = ms.ToArray();
                                    }
                                    catch (Exception ex)
                                    {
                                        encdbytes = null;
                                        throw new EncryptDecryptException("SymmetryEncrypt Error",
                                            EncryptDecryptExceptionType.ENCRYPT, ex);
                                    }
                                }
                            }
                            catch (EncryptDecryptException ex)
                            {
                                // Exceptions that are already wrapped pass outward unchanged, so
                                // the outer handlers do not wrap them again as creation errors.
                                throw ex;
                            }
                            catch (Exception ex)
                            {
                                throw new EncryptDecryptException("Create CryptoStream Error",
                                    EncryptDecryptExceptionType.ENCRYPT, ex);
                            }
                        }
                    }
                }
                catch (EncryptDecryptException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // Anything else, such as a key value the provider refuses when Key is set, is
                    // reported as a creation failure of type ENCRYPT.
                    throw new EncryptDecryptException("Create SymmetricAlgorithm Error",
                        EncryptDecryptExceptionType.ENCRYPT, ex);
                }

                if (encdbytes != null)
                {
                    try
                    {
                        // Base64 lets the binary ciphertext travel as a string; SymmetryDecrypt
                        // expects exactly this form.
                        dstring = Convert.ToBase64String(encdbytes);
                    }
                    catch (Exception ex)
                    {
                        throw new EncryptDecryptException("Coding Error",
                            EncryptDecryptExceptionType.CODING, ex);
                    }
                }
            }

            return dstring;
        }

        /// <summary>
        /// <para>对称解密</para>
        /// <para>这里针对IV的生成问题，未对IV做随机生成。现状是所有String都使用固定IV</para>
        /// </summary>
        /// <param name="data">需要解密的数据</param>
        /// <param name="key">解密使用的Key</param>
        /// <returns>解密后的数据</returns>
        public string SymmetryDecrypt(string data, string key)
        {
            string dstring = string.Empty;
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            if (this.IV == null || this.IV.Length != _IVLength)
            {
                throw new ArgumentException("IV could'nt Length of IV must is " + _IVLength);
            }

            byte[] dbytes = null;
            try
            {
                // Input must be the Base64 text that SymmetryEncrypt returns; anything else fails
                // here as a CODING error.
                dbytes = System.Convert.FromBase64String(data);
            }
            catch (Exception ex)
            {
                throw new EncryptDecryptException("Coding Error",
                    EncryptDecryptExceptionType.CODING, ex);
            }

            if (dbytes != null && dbytes.Length > 0)
            {
                // Here key is not replaced when null, but GetKey does that itself, so both methods
                // derive the same 24 bytes from the same string.
                byte[] keByte = GetKey(key);
                byte[] decdbytes = null;
                try
                {
                    using (SymmetricAlgorithm algorithm = SymmetricAlgorithm)
                    {
                        algorithm.Key = keByte;
                        algorithm.IV = this.IV;

                        using (MemoryStream ms = new MemoryStream())
                        {
                            try
                            {
                                using (CryptoStream cs = new CryptoStream(ms, algorithm.CreateDecryptor(), CryptoStreamMode.Write))
                                {
                                    try
                                    {
                                        //解密
                                        cs.Write(dbytes, 0, dbytes.Length);
                                        // Padding is checked and removed here. A wrong key or IV
                                        // usually fails this check and is reported as DECRYPT,
                                        // though it can occasionally pass and yield wrong text.
                                        cs.FlushFinalBlock();
                                        decdbytes = ms.ToArray();
                                    }
                                    catch (Exception ex)
                                    {
                                        decdbytes = null;
                                        throw new EncryptDecryptException("SymmetryDecrypt Error",
                                            EncryptDecryptExceptionType.DECRYPT, ex);
                                    }
                                }
                            }
                            catch (EncryptDecryptException ex)
                            {
                                throw ex;
                            }
                            catch (Exception ex)
                            {
                                throw new EncryptDecryptException("Create CryptoStream Error",
                                    EncryptDecryptExceptionType.ENCRYPT, ex);
                            }
                        }
                    }
                }
                catch (EncryptDecryptException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new EncryptDecryptException("Create SymmetricAlgorithm Error",
                        EncryptDecryptExceptionType.ENCRYPT, ex);
                }

                if (decdbytes != null)
                {
                    try
                    {
                        // Must be the encoding used when encrypting, or the text will not match
                        // the original.
                        dstring = Encoding.GetString(decdbytes);
                    }
                    catch (Exception ex)
                    {
                        throw new EncryptDecryptException("Coding Error",
                            EncryptDecryptExceptionType.CODING, ex);
                    }
                }
            }

            return dstring;
        }

        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 根据Key获得固定长度Key(不能大于24字节)
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>固定长度Key(24个字节)</returns>
        private byte[] GetKey(string key)
        {
            if (key == null)
            {
                key = string.Empty;
            }
            // Example: key "abc" has 3 characters, so PadString puts the first 21 characters of
            // the default key in front of it, giving 24. A 30-character key passes PadString
            // unchanged, and SubString then keeps its first 24.
            key = PadString(key); //如果长度不足Length个在头部添加默认Key 补足Key长度为Length
            // The 24 characters are always encoded as UTF-8, whatever the Encoding property holds,
            // so key derivation does not change when Encoding does. Non-ASCII characters take
            // several bytes each: 24 Chinese characters give 72 bytes.
            byte[] keyByte = System.Text.Encoding.UTF8.GetBytes(SubString(key));
            // SubByte keeps the first 24 bytes, for example those of the first 8 of those Chinese
            // characters. It fills with zeros only when handed fewer than 24 bytes.
            keyByte = SubByte(keyByte); //如果长度大于Length个字节,则截断
            return keyByte;
        }

        /// <summary>
        /// 字符串填充(如果长度不足Length个在头部添加默认字符串)
        /// </summary>
        /// <returns>填充后的字符串</returns>
        private string PadString(string str)
        {
            if (str == null) str = string.Empty;
            if (str.Length < _KeyLength)
            {
                // The default key is cut to exactly the missing length and placed in front, so the
                // caller's characters come last. An empty key uses the first 24 characters of the
                // default key.
                return _DefualtKey.Substring(0, _KeyLength - str.Length) + str;
            }
            return str;
        }

        /// <summary>
        /// 截取字符串(如果超过Length个舍弃)
        /// </summary>
        /// <returns>截取的字符串</returns>
        private string SubString(string str)
        {
            // Throws if str is shorter than 24, so it relies on PadString having run first.
            return str.Substring(0, _KeyLength);
        }

        /// <summary>
        /// 截取byte(如果len长度比Length小，补0 ,如果大则舍弃)
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <returns>截取后的字节数组</returns>
        private byte[] SubByte(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            // Returns a new 24-byte array: bytes past 24 are dropped, and positions with no input
            // byte are set to zero.
            byte[] tmp = new byte[_KeyLength];
            for (int i = 0; i < _KeyLength; i++)
            {
                if (i < bytes.Length)
                {
                    tmp[i] = bytes[i];
                }
                else
                {
                    tmp[i] = 0;
                }
            }
            return tmp;
        }

        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 非对称公钥加密
        /// </summary>
        /// <param name="data">待加密数据</param>
        /// <param name="pubKey">公钥</param>
        /// <returns>加密后的数据</returns>
        public string AsymmetryEncrypt(string data, string pubKey)
        {
            string dstring = string.Empty;
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            // An empty key is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(pubKey))
            {
                throw new ArgumentNullException("pubKey");
            }

            // Read once into a local, since each read of the property makes a new clone.
            System.Text.Encoding encoding = Encoding;

            using (AsymmetricAlgorithm algorithm = AsymmetricAlgorithm)
            {
                //Key
                try
                {
                    // XML that FromXmlString cannot parse becomes a KEY error. A private-key XML
                    // also loads here, because it carries the public parts.
                    algorithm.FromXmlString(pubKey);
                }
                catch (Exception e)
                {
                    throw new EncryptDecryptException("pubKey is Error",
                        EncryptDecryptExceptionType.KEY, e);
                }

                //待加密数据
                byte[] dbytes = null;
                try
                {
                    dbytes = encoding.GetBytes(data);
                }
                catch (Exception e)
                {
                    throw new EncryptDecryptException("Coding Error",
                        EncryptDecryptExceptionType.CODING, e);
                }

                byte[] encBytes = null;
                try
                {
                    // The AsymmetricAlgorithm property returns an RSACryptoServiceProvider, so
                    // this cast succeeds and the branch below runs.
                    RSACryptoServiceProvider rsa = algorithm as RSACryptoServiceProvider;
                    if (rsa != null)
                    {
                        // The false argument selects PKCS#1 v1.5 padding, which limits the encoded
                        // text to the key size in bytes minus 11. With a 1024-bit key that is 117
                        // bytes, and longer text fails as ENCRYPT. The output is key-size bytes:
                        // 128 here, or 172 Base64 characters.
                        try
                        {
                            //加密
                            encBytes = rsa.Encrypt(dbytes, false);
                        }
                        catch (Exception ex)
                        {
                            throw new EncryptDecryptException("AsymmetryEncrypt Error",
                                EncryptDecryptExceptionType.ENCRYPT, ex);
                        }

                        try
                        {
                            dstring = Convert.ToBase64String(encBytes);
                        }
                        catch (Exception ex)
                        {
                            throw new EncryptDecryptException("Coding Error",
                                EncryptDecryptExceptionType.CODING, ex);
                        }
                    }
                } catch(Exception e){
                    throw e;
                }

            }
            return dstring;

        }

        /// <summary>
        /// 非对称私钥解密
        /// </summary>
        /// <param name="data">待解密数据</param>
        /// <param name="priKey">私钥</param>
        /// <returns>解密后的数据</returns>
        public string AsymmetryDecrypt(string data, string priKey)
        {
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            if (string.IsNullOrEmpty(priKey))
            {
                throw new ArgumentNullException("priKey");
            }

            byte[] bytes = null;
            try
            {
                // Expects the Base64 output of AsymmetryEncrypt.
                bytes = System.Convert.FromBase64String(data);
            }
            catch (Exception e)
            {
                throw new EncryptDecryptException("Coding Error", EncryptDecryptExceptionType.CODING, e);
            }

            string dstring = string.Empty;

            if (bytes != null && bytes.Length > 0)
            {
                using (AsymmetricAlgorithm ascAlgorithm = AsymmetricAlgorithm)
                {
                    try
                    {
                        // Needs the XML from ToXmlString(true); a public-only key loads here but
                        // then fails in Decrypt.
                        ascAlgorithm.FromXmlString(priKey);
                    }
                    catch (Exception e)
                    {
                        throw new EncryptDecryptException("priKey is Error",
                            EncryptDecryptExceptionType.KEY, e);
                    }

                    byte[] dbytes = null;
                    System.Text.Encoding encoding = Encoding;

                    try
                    {
                        RSACryptoServiceProvider rsa = ascAlgorithm as RSACryptoServiceProvider;

                        if (rsa != null)
                        {
                            try
                            {
                                // The padding flag must match the false used in AsymmetryEncrypt;
                                // a ciphertext made with another key pair fails here as DECRYPT.
                                dbytes = rsa.Decrypt(bytes, false);
                            }
                            catch (Exception ex)
                            {
                                throw new EncryptDecryptException("AsymmetryDecrypt Error",
                                    EncryptDecryptExceptionType.DECRYPT, ex);
                            }

                            try
                            {
                                // Must be the same encoding the encrypting side used.
                                dstring = encoding.GetString(dbytes);
                            }
                            catch (Exception ex)
                            {
                                throw new EncryptDecryptException("Coding Error",
                                    EncryptDecryptExceptionType.CODING, ex);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        throw exp;
                    }
                }
            }
            return dstring;
        }

        /// <summary>
        /// Writes nothing, and the serialization constructor reads nothing. A deserialized instance
        /// therefore starts with UTF-8 and a null IV, and IV must be set again before any symmetric
        /// call.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            
        }
    }
}
