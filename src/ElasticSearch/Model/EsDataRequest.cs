/*
 * Wraps one LogData as a JSON request to the endpoint named in the Request attribute.
 * GetRequestData writes the body by hand as a JSON array holding one object, using the same keys
 * as LogData's DataMember names. String values pass through JsonHelper.ReplaceQuotes, and numbers
 * are written without quotes. EsDataList exposes the same record as a one-element list under the
 * data-contract name "EsData".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using TinyDataCollection.Core.Net;
using TinyDataCollection.Core.Net.Model;
using TinyDataCollection.Core.Utils;

namespace TinyDataCollection.Core.ElasticSearch.Model
{
    [Request("http://report.example/grail/api/report/raw")]
    [DataContract]
    internal class EsDataRequest : JsonRequest
    {
        /// <summary>
        /// A null record fails here, at construction, so GetRequestData can read LogData without
        /// checks.
        /// </summary>
        public EsDataRequest(LogData logData)
        {
            LogData = logData ??
                      throw new System.ArgumentNullException(nameof(logData));
        }

        public LogData LogData { get; }

        /// <summary>
        /// A new one-element list is built on every read.
        /// </summary>
        [DataMember(Name = "EsData")]
        public List<LogData> EsDataList => new List<LogData> { LogData };

        public override byte[] GetRequestData()
        {
            // Every pair ends with a comma except the final "dotnet" one, which is followed by the
            // closing "}]". A new field must keep that comma pattern.
            var builder = new StringBuilder();
            builder.Append("[{");
            builder.Append("\"date_time\":\"" + LogData.DateTime + "\",");
            builder.Append("\"version\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.ClientVersion) + "\",");
            // Long values are written as bare numbers, for example "version_value":1020003.
            builder.Append($"\"version_value\":{LogData.CleintVersionValue},");
            builder.Append("\"uid\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.UserId) + "\",");
            builder.Append("\"mid\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.MacId) + "\",");
            builder.Append("\"sid\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.SessionId) + "\",");
            builder.Append("\"category\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.Category) + "\",");
            // The obsolete DataType is still sent under "type". Records built by EsDataReporter
            // never set it.
            builder.Append("\"type\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DataType) + "\",");
            builder.Append("\"type1\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DataType1) + "\",");
            builder.Append("\"type2\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DataType2) + "\",");
            builder.Append("\"type3\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DataType3) + "\",");
            builder.Append("\"type4\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DataType4) + "\",");
            builder.Append("\"type5\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DataType5) + "\",");
            builder.Append("\"stacktrace\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.StackTrace) + "\",");
            builder.Append("\"stacktrace_digest\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.StackTraceDigest) + "\",");
            builder.Append("\"description\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.Description) + "\",");
            builder.Append($"\"value\":{LogData.NumberValue},");
            builder.Append($"\"priority\":{LogData.Priority},");
            builder.Append("\"custom_tags\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.Tags) + "\",");
            builder.Append("\"os\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.OsVersion) + "\",");
            builder.Append("\"dotnet\":\"" +
                           JsonHelper.ReplaceQuotes(LogData.DotnetVersion) + "\"");
            builder.Append("}]");
            // The finished JSON text is sent as UTF-8 bytes.
            return Encoding.UTF8.GetBytes(builder.ToString());
        }
    }
}
