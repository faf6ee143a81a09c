/*
 * Holds one diagnostic log record. Each DataMember name is the key used when the record is
 * serialized, and EsDataRequest writes the same keys by hand. Every field is a string or a long.
 * Clone makes a shallow copy, so a copy shares only immutable values with the original.
 */
using System;
using System.Runtime.Serialization;

namespace TinyDataCollection.Core.ElasticSearch.Model
{
    [DataContract]
    internal class LogData
    {
        /// <summary>
        /// Placeholder kept as the digest when AddCommonInfo finds both the stack trace and the
        /// description blank.
        /// </summary>
        private const string DefaultDigest = "NULL_DIGEST";

        [DataMember(Name = "date_time")]
        public string DateTime { get; set; }

        [DataMember(Name = "version")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Numeric form of the client version, sent as a bare JSON number next to the "version"
        /// string.
        /// </summary>
        [DataMember(Name = "version_value")]
        public long CleintVersionValue { get; set; }

        [DataMember(Name = "uid")]
        public string UserId { get; set; }

        [DataMember(Name = "mid")]
        public string MacId { get; set; }

        [DataMember(Name = "sid")]
        public string SessionId { get; set; }

        [DataMember(Name = "category")]
        public string Category { get; set; }

        [DataMember(Name = "type")]
        [Obsolete("ElasticSearch 中使用 type 可能引发关键字冲突，请使用 type1-5")]
        public string DataType { get; set; }

        [DataMember(Name = "type1")]
        public string DataType1 { get; set; }

        [DataMember(Name = "type2")]
        public string DataType2 { get; set; }

        [DataMember(Name = "type3")]
        public string DataType3 { get; set; }

        [DataMember(Name = "type4")]
        public string DataType4 { get; set; }

        [DataMember(Name = "type5")]
        public string DataType5 { get; set; }

        /// <summary>
        /// Starts empty rather than null, so AddCommonInfo's blank check treats an unset trace as
        /// absent.
        /// </summary>
        [DataMember(Name = "stacktrace")]
        public string StackTrace { get; set; } = string.Empty;

        [DataMember(Name = "stacktrace_digest")]
        public string StackTraceDigest { get; set; } = DefaultDigest;

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "value")]
        public long NumberValue { get; set; }

        [DataMember(Name = "priority")]
        public long Priority { get; set; }

        /// <summary>
        /// Comma-joined tags produced by LogDataHelper.FromTags. It is empty when there are no
        /// tags.
        /// </summary>
        [DataMember(Name = "custom_tags")]
        public string Tags { get; set; }

        [DataMember(Name = "os")]
        public string OsVersion { get; set; }

        [DataMember(Name = "dotnet")]
        public string DotnetVersion { get; set; }

        public LogData Clone()
        {
            return (LogData) MemberwiseClone();
        }
    }
}
