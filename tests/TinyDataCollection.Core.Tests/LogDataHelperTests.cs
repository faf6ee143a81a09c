/*
 * Pins the StackTraceDigest that LogDataHelper.AddCommonInfo writes, each case run on a fresh
 * LogData.
 */
using TinyDataCollection.Core.ElasticSearch;
using TinyDataCollection.Core.ElasticSearch.Model;
using Xunit;

namespace TinyDataCollection.Core.Tests
{
    public class LogDataHelperTests
    {
        private static string DigestOf(string stackTrace, string description)
        {
            var data = new LogData { StackTrace = stackTrace, Description = description };
            LogDataHelper.AddCommonInfo(data);
            return data.StackTraceDigest;
        }

        [Fact]
        public void AddCommonInfo_DigestRules()
        {
            // SHA-256 of "0123456789" begins 84d89877.
            Assert.Equal("0123456789-84d89877", DigestOf("0123456789", "description"));
            // A trace like "short" is expected back unchanged, with no hash suffix.
            Assert.Equal("short", DigestOf("short", "description"));
            // A blank trace falls back to the description, giving the first case's digest.
            Assert.Equal("0123456789-84d89877", DigestOf(" ", "0123456789"));
            // With neither a usable trace nor description, the NULL_DIGEST marker is expected.
            Assert.Equal("NULL_DIGEST", DigestOf(null, "  "));
        }
    }
}
