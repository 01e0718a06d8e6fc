/*
 * Tests Sha1TdesRsaEncryptDecrypt and StringCoding. They cover a symmetric round trip with a fixed
 * eight-byte IV and a key string, a round trip on a freshly generated public/private key pair, and
 * the typed exceptions raised on bad input. The last test checks StringCoding's percent-encoding
 * and its decode back.
 */
using EBUploadCommon.EncryptDecrypt;
using EBUploadCommon.Usual;
using Xunit;

namespace Elderel.Tests.EBUploadCommon
{
    public class EncryptDecryptTests
    {
        [Fact]
        public void SymmetricAndAsymmetricRoundTrip()
        {
            // The IV is set before any symmetric call. The last assertion of the next test shows
            // that an instance without one throws ArgumentException.
            var crypt = new Sha1TdesRsaEncryptDecrypt { IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 } };
            string secret = crypt.SymmetryEncrypt("播放 data", "key");
            // Non-ASCII text shows that the round trip keeps multibyte characters, not only ASCII.
            Assert.NotEqual("播放 data", secret);
            Assert.Equal("播放 data", crypt.SymmetryDecrypt(secret, "key"));

            PubPriKey keys = Sha1TdesRsaEncryptDecrypt.CreatePubPriKeys();
            Assert.Equal("hello", crypt.AsymmetryDecrypt(crypt.AsymmetryEncrypt("hello", keys.PubKey), keys.PriKey));
        }

        [Fact]
        public void BadInputRaisesTypedErrors()
        {
            var crypt = new Sha1TdesRsaEncryptDecrypt { IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 } };
            // Text that is not Base64 is reported as CODING and a malformed key document as KEY,
            // so the two failures carry different ExceptionType values.
            var coding = Assert.Throws<EncryptDecryptException>(() => crypt.SymmetryDecrypt("not base64!", "key"));
            Assert.Equal(EncryptDecryptExceptionType.CODING, coding.ExceptionType);
            var key = Assert.Throws<EncryptDecryptException>(() => crypt.AsymmetryEncrypt("x", "<bad/>"));
            Assert.Equal(EncryptDecryptExceptionType.KEY, key.ExceptionType);
            Assert.Throws<System.ArgumentException>(() => new Sha1TdesRsaEncryptDecrypt().SymmetryEncrypt("x", "key"));
        }

        [Fact]
        public void StringCodingEncodesUnsafeBytesAndDecodesBack()
        {
            // Only unsafe bytes change: '?' becomes %3F and the space becomes %20, while letters
            // stay as they are. The round trip on the next line keeps multibyte text.
            Assert.Equal("abc%3F%20x", StringCoding.Instance.StringEncode("abc? x"));
            Assert.Equal("abc? 播放", StringCoding.Instance.StringDecode(StringCoding.Instance.StringEncode("abc? 播放")));
        }
    }
}
