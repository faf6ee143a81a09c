/*
 * Fills the fields that every log record shares: local time with offset, OS and .NET runtime
 * versions, and a short digest. It also turns a tag list into one string. The digest comes from
 * the stack trace when that has non-whitespace text, otherwise from the description. If both are
 * blank, StackTraceDigest keeps the value it already held. Hashing is SHA-256 over the UTF-8
 * bytes, written as lowercase hex.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using TinyDataCollection.Core.ElasticSearch.Model;

namespace TinyDataCollection.Core.ElasticSearch
{
    internal static class LogDataHelper
    {
        public static void AddCommonInfo(LogData data)
        {
            // The invariant culture keeps the date pattern fixed whatever the user's regional
            // settings are.
            data.DateTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzzz", DateTimeFormatInfo.InvariantInfo);
            data.OsVersion = Environment.OSVersion.VersionString;
            data.DotnetVersion = Environment.Version.ToString();

            if (!string.IsNullOrWhiteSpace(data.StackTrace))
            {
                // Text shorter than 10 characters is used as-is. For a 40-character trace the
                // digest is its first 10 characters, a hyphen, and the first 8 hex digits of its
                // hash: 19 characters in all.
                if (data.StackTrace.Length < 10)
                {
                    data.StackTraceDigest = data.StackTrace;
                }
                else
                {
                    // 摘要应该不太干扰主体信息
                    data.StackTraceDigest = data.StackTrace.Substring(0, 10) + "-" +
                                            ComputeSha256Hash(data.StackTrace).Substring(0,
                                                8);
                }
            }
            else if (!string.IsNullOrWhiteSpace(data.Description))
            {
                // Same rule as for the stack trace: short text is kept whole, longer text becomes
                // a 10-character prefix plus a hash fragment.
                if (data.Description.Length < 10)
                {
                    data.StackTraceDigest = data.Description;
                }
                else
                {
                    data.StackTraceDigest = data.Description.Substring(0, 10) + "-" +
                                            ComputeSha256Hash(data.Description).Substring(0,
                                                8);
                }
            }
        }

        public static string ComputeSha256Hash(string rawData)
        {
            // Blank input yields an empty string instead of a hash. AddCommonInfo only calls this
            // with non-blank text, so its Substring(0, 8) always gets a full 64-character hash.
            if (string.IsNullOrWhiteSpace(rawData))
            {
                return string.Empty;
            }

            using (SHA256 sha256Hash = SHA256.Create())
            {
                byte[] data = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));
                var builder = new StringBuilder();
                foreach (byte i in data)
                {
                    // Each byte becomes two lowercase hex digits, so the 32-byte hash gives 64
                    // characters.
                    builder.Append(i.ToString("x2"));
                }
                return builder.ToString();
            }
        }

        private static int GetProcessId()
        {
            return Process.GetCurrentProcess().Id;
        }

        public static string FromTags(IList<string> tags)
        {
            // A null or empty list gives an empty string. Otherwise the items are joined with
            // commas and no escaping, so ["a", "b"] becomes "a,b".
            if (tags != null && tags.Count > 0)
            {
                return string.Join(",", tags);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
