/*
 * Checks how the parameters of a signed request are gathered. Query parameters parsed from a URL
 * are joined by the token, signature method, timestamp and nonce, then ordered by name and then
 * value. An empty timestamp must be refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyAuthorization;
using Xunit;

namespace Elderel.Tests.ThirdPartyAuthorization
{
    public class ParameterTests
    {
        [Fact]
        public void BasalParametersJoinTheQueryAndSortByNameThenValue()
        {
            var handle = new AssemblyHandle { Token = "t1", SignatureMethod = "HMAC-SHA1", Timestamp = "100", Nonce = "n" };
            // The bare "bad" entry has no value, and the expected list below shows it must be left
            // out.
            List<Parameter> parameters = HttpUtil.GetQueryParameters("?b=2&a=9&a=1&bad");
            handle.InitBasalParameters(ref parameters);
            // The two "a" entries share a name, so the comparer falls back to the value and puts 1
            // before 9.
            parameters.Sort(new ParameterComparer());

            Assert.Equal(new[] { "a=1", "a=9", "b=2", "nonce=n", "signature_method=HMAC-SHA1", "timestamp=100", "token=t1" },
                parameters.Select(p => p.Name + "=" + p.Value).ToArray());
            Assert.Equal("a%3D1%26b", StringCoding.Instance.StringEncode("a=1&b"));
        }

        [Fact]
        public void MissingValuesAreRefusedBeforeAnyParameterIsAdded()
        {
            List<Parameter> parameters = null;
            var handle = new AssemblyHandle { Token = "t1", SignatureMethod = "HMAC-SHA1", Timestamp = "" , Nonce = "n" };
            Assert.Throws<ArgumentException>(() => handle.InitBasalParameters(ref parameters));
            // The list was passed in as null but must come back empty, not null, so the method has
            // to set it before it rejects the empty timestamp.
            Assert.Empty(parameters);
        }
    }
}
