/*
 * Loads upload settings from a GZip-compressed XML file in the program's base directory and serves
 * them through one shared ConfigHandle. Instance creates that handle lazily; GetUnzipUploadMember
 * reads the file on first use or when reload is true, and otherwise returns the cached
 * UploadMember. Both use one static lock.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using EBUploadCommon.Network;
using EBUploadCommon.Usual;

namespace EBUploadCommon.Handle
{
    /// <summary>
    /// 上传配置成员：基础网络地址、通道向量IV与默认密钥
    /// </summary>
    public class UploadMember
    {
        public UploadBasicURLControl BasicURLs { get; set; } = new UploadBasicURLControl();

        public byte[] ChannelsIV { get; set; }

        public KeySecretUnit KeySecret { get; set; }
    }

    /// <summary>
    /// 上传配置（单例）。配置以 GZip 压缩的 XML 存于程序目录的 UploadMember.gz，
    /// 文件不存在时为空配置
    /// </summary>
    public class ConfigHandle
    {
        private const string _UploadMemberFile = "UploadMember.gz";

        private static readonly object _Lock = new object();

        private static ConfigHandle _Handle = null;

        private UploadMember _UploadMember = null;

        public static ConfigHandle Instance()
        {
            lock (_Lock)
            {
                if (_Handle == null)
                {
                    _Handle = new ConfigHandle();
                }
                return _Handle;
            }
        }

        /// <summary>
        /// 得到解压后的上传配置
        /// </summary>
        /// <param name="reload">true 时重新读取配置文件，否则用已读取的配置</param>
        public UploadMember GetUnzipUploadMember(bool reload)
        {
            lock (_Lock)
            {
                // A reload replaces the cached reference, so callers keep any object they already
                // got.
                if (_UploadMember == null || reload)
                {
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _UploadMemberFile);
                    // A missing file gives an empty UploadMember rather than an error.
                    if (!File.Exists(path))
                    {
                        _UploadMember = new UploadMember();
                    }
                    else
                    {
                        // Disposing the GZipStream also closes the file stream it wraps.
                        using (GZipStream zip = new GZipStream(File.OpenRead(path), CompressionMode.Decompress))
                        {
                            _UploadMember = (UploadMember)new XmlSerializer(typeof(UploadMember)).Deserialize(zip);
                        }
                    }
                }
                return _UploadMember;
            }
        }
    }
}
