/*
 * Demonstrates the two collectors. It sends one fully populated diagnostic report and one with
 * nulls and blank strings through EsDataReporter.Report, then waits. Next, a
 * MyouEventReportSetting configures a MyouWebService, and the program prints what it set. The
 * setting object is discarded; its effect is read back from the service's Target, CommonProperties
 * and IsReportWhileTargetIsNull.
 */
using System;
using System.Threading;
using TinyDataCollection.Core.ElasticSearch;
using TinyDataCollection.Core.Friday.Collection;
using TinyDataCollection.Core.Friday.Net;

namespace TinyDataCollection.Example
{
    /// <summary>
    /// Sends two diagnostic reports, then shows the event-report setting.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // The trace mixes quotes, a backslash path and both \n and \r\n line breaks, all of
            // which the report's JSON has to escape.
            var stackTrace = "System.NullReferenceException: \"name\" was null\n" +
                             "   at App.Load() in C:\\src\\App.cs:line 12\r\n" +
                             "   at App.Main()";
            EsDataReporter.Report("1.2.0", 10200, "user-1", "mac-1", "session-1",
                "Startup", "Load", "Config", "File", stackTrace, "Config load failed",
                1, 2, new[] { "startup", "config" });
            // Nulls, an empty trace and a whitespace-only description exercise the empty-input
            // path.
            EsDataReporter.Report("1.2.0", 10200, "user-1", "mac-1", "session-1",
                "Heartbeat", null, null, null, "", " ", 0, 0, null);

            // The posts are not awaited, so give them time to arrive.
            Thread.Sleep(3000);

            var service = new MyouWebService();
            new MyouEventReportSetting(service);
            Console.WriteLine("target: " + service.Target);
            foreach (var property in service.CommonProperties)
            {
                Console.WriteLine(property.Key + " = " + property.Value);
            }
            Console.WriteLine("IsReportWhileTargetIsNull: " + service.IsReportWhileTargetIsNull);
        }
    }
}
