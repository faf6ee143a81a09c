/*
 * Builds one diagnostic log record from caller-supplied fields, adds the common fields through
 * LogDataHelper, and passes it to one shared EsLogReporter for upload. The reporter is created
 * once in the static constructor and reused by every call. Report never throws to its caller: any
 * exception while building the record or starting the upload is swallowed. The upload task is not
 * awaited, so its success or failure isn't seen here.
 */
using System;
using System.Collections.Generic;
using TinyDataCollection.Core.ElasticSearch.Model;
using TinyDataCollection.Core.ElasticSearch.Web;

namespace TinyDataCollection.Core.ElasticSearch
{
    internal class EsDataReporter
    {
        /// <summary>
        /// One instance serves every Report call, so the WebService and header filter it sets up
        /// are built only once.
        /// </summary>
        private static readonly EsLogReporter LogReporter;

        static EsDataReporter()
        {
            LogReporter = new EsLogReporter();
        }

        public static void Report(string clientVersion,
            long clientVersionValue,
            string userid, string macId, string sessionId,
            string bussinessType,
            string secondType,
            string thirdType,
            string forthType,
            string stackTrace,
            string descrition,
            long numberVaule,
            long priority,
            IList<string> tags)
        {
            try
            {
                // Category and DataType1 are fixed for every record; the caller's four type
                // strings fill DataType2 through DataType5.
                var logData = new LogData
                {
                    ClientVersion = clientVersion,
                    CleintVersionValue = clientVersionValue,
                    UserId = userid,
                    MacId = macId,
                    SessionId = sessionId,
                    DataType2 = bussinessType,
                    DataType3 = secondType,
                    DataType4 = thirdType,
                    DataType5 = forthType,
                    StackTrace = stackTrace,
                    Description = descrition,
                    NumberValue = numberVaule,
                    Priority = priority,
                    Category = "Diagnosis",
                    DataType1 = "TinyDataCollection"
                };
                // Must run after StackTrace and Description are set, because it derives
                // StackTraceDigest from them.
                LogDataHelper.AddCommonInfo(logData);
                logData.Tags = LogDataHelper.FromTags(tags);
                LogReporter.ReportLogAsync(logData);
            }
            catch (Exception)
            { /* ignored */ }
        }
    }
}
