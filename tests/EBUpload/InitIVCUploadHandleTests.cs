/*
 * Writes an UploadMember as gzip-compressed XML to UploadMember.gz in the test folder, loads it
 * through ConfigHandle, and runs Init of a TestInit on a new IVCUploadHandle. The keys and client
 * id must come from TestInit's overrides. The URLs and IV must come from the loaded config, and
 * the crypto must round-trip. After the file is deleted, the cached config must stay until a
 * reload is asked for.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using EBUploadClient;
using EBUploadCommon.EncryptDecrypt;
using EBUploadCommon.Handle;
using EBUploadCommon.Interface;
using EBUploadCommon.Usual;
using Xunit;

namespace Elderel.Tests.EBUpload
{
    public class InitIVCUploadHandleTests
    {
        /// <summary>
        /// Fixed, distinct values let each field of the handle be traced to the override that set
        /// it.
        /// </summary>
        class TestInit : InitIVCUploadHandle
        {
            public override object InitEvent(IIVCUploadHandle handler, bool reset, Delegate callback, params object[] paras) => null;
            public override bool ValidateUserSucceed(IIVCUploadHandle handler, KeySecretUnit keySecret, string uid) => true;
            public override object UserLoginEvent(IIVCUploadHandle handler, Delegate callback, params object[] paras) => null;
            public override object RegisterClientEvent(IIVCUploadHandle handler, Delegate callback, params object[] paras) => null;
            public override string GetClientID() => "client-1";
            public override KeySecretUnit GetUserKeySecret() => new KeySecretUnit("user", "userSecret");
            public override KeySecretUnit GetClientKeySecret() => new KeySecretUnit("client", "clientSecret");
        }

        [Fact]
        public void InitWiresKeysCryptoAndAddressesFromTheUploadConfig()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadMember.gz");
            var stored = new UploadMember { ChannelsIV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, KeySecret = new KeySecretUnit("k", "s") };
            // Disposing the GZipStream flushes and closes the file before it is read back.
            using (var zip = new GZipStream(File.Create(path), CompressionMode.Compress))
                new XmlSerializer(typeof(UploadMember)).Serialize(zip, stored);
            try
            {
                // Passing true forces a fresh read of the file just written.
                UploadMember member = ConfigHandle.Instance().GetUnzipUploadMember(true);
                var init = new TestInit();
                var handle = new IVCUploadHandle();
                init.Init(handle);

                Assert.Equal(new KeySecretUnit("client", "clientSecret"), handle.Client);
                Assert.Equal(new KeySecretUnit("user", "userSecret"), handle.User);
                Assert.Equal("client-1", handle.ClientID);
                Assert.NotNull(handle.Parser);
                // The handle must hold the very BasicURLs object of the loaded config, not an
                // equal one.
                Assert.Same(member.BasicURLs, handle.BasicURLs);
                var crypt = Assert.IsType<Sha1TdesRsaEncryptDecrypt>(handle.EncryptDecrypt);
                Assert.Equal(stored.ChannelsIV, crypt.IV);
                // A text encrypted and decrypted with the same key must come back unchanged.
                Assert.Equal("x", crypt.SymmetryDecrypt(crypt.SymmetryEncrypt("x", "key"), "key"));
                Assert.Equal(stored.KeySecret, init.GetDefaultKeySecret());
            }
            finally
            {
                File.Delete(path);
            }
            // The config read stays until a reload; without its file the reload gives an empty config.
            Assert.NotNull(ConfigHandle.Instance().GetUnzipUploadMember(false).ChannelsIV);
            // Passing true reads again, and with no file the member has a null IV.
            Assert.Null(ConfigHandle.Instance().GetUnzipUploadMember(true).ChannelsIV);
        }
    }
}
