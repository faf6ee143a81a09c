/*
 * Runs the Elasticsearch reporting path end to end against the shared ReportEndpoint fixture.
 * EsDataReporter.Report must post one JSON record carrying its arguments plus fixed and
 * environment fields. EsLogReporter.ReportLogAsync must return true only for reply code 0, false
 * for other codes, and throw HttpRequestException for an error status.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using TinyDataCollection.Core.ElasticSearch;
using TinyDataCollection.Core.ElasticSearch.Model;
using TinyDataCollection.Core.ElasticSearch.Web;
using Xunit;

namespace TinyDataCollection.Core.Tests
{
    public class ReportingTests : IClassFixture<ReportEndpoint>
    {
        private readonly ReportEndpoint _endpoint;

        public ReportingTests(ReportEndpoint endpoint)
        {
            _endpoint = endpoint;
        }

        [Fact]
        public void Report_PostsOneRecordWithTheArguments()
        {
            EsDataReporter.Report("1.2.0", 10200, "uid-report", "mac", "sid", "biz", "second",
                "third", "forth", "trace", "desc", 7, 3, new[] { "a", "b" });

            (string Url, string DataId, string Body) request;
            // Report does not await its post and the fixture is shared, so requests from other
            // tests may be queued first. They are skipped until the body with this test's user id
            // arrives, with each wait capped at ten seconds.
            do
            {
                Assert.True(_endpoint.Requests.TryTake(out request, TimeSpan.FromSeconds(10)));
            } while (!request.Body.Contains("uid-report"));

            // RawUrl holds the absolute URL because the request arrived through the proxy.
            Assert.Equal("http://report.example/grail/api/report/raw", request.Url);
            // Only the presence of an X-Data-Id header is checked, not its value.
            Assert.False(string.IsNullOrEmpty(request.DataId));
            var records = JsonDocument.Parse(request.Body).RootElement;
            var record = Assert.Single(records.EnumerateArray());
            Assert.Equal("1.2.0", record.GetProperty("version").GetString());
            Assert.Equal(10200, record.GetProperty("version_value").GetInt64());
            Assert.Equal("mac", record.GetProperty("mid").GetString());
            Assert.Equal("sid", record.GetProperty("sid").GetString());
            // category and type1 are fixed values; type2 and type5 are checked against the first
            // and last type arguments, "biz" and "forth".
            Assert.Equal("Diagnosis", record.GetProperty("category").GetString());
            Assert.Equal("TinyDataCollection", record.GetProperty("type1").GetString());
            Assert.Equal("biz", record.GetProperty("type2").GetString());
            Assert.Equal("forth", record.GetProperty("type5").GetString());
            Assert.Equal("trace", record.GetProperty("stacktrace").GetString());
            Assert.Equal("desc", record.GetProperty("description").GetString());
            Assert.Equal(7, record.GetProperty("value").GetInt64());
            Assert.Equal(3, record.GetProperty("priority").GetInt64());
            // The tag array is expected joined with commas and no spaces.
            Assert.Equal("a,b", record.GetProperty("custom_tags").GetString());
            // dotnet holds the runtime version of the posting process, here the test host.
            Assert.Equal(Environment.Version.ToString(), record.GetProperty("dotnet").GetString());
            // Only parseability is checked, since the value depends on when the report was made.
            Assert.True(DateTimeOffset.TryParse(record.GetProperty("date_time").GetString(), out _));
        }

        [Fact]
        public async Task ReportLogAsync_IsTrueOnlyForCodeZero()
        {
            var reporter = new EsLogReporter();
            var data = new LogData { UserId = "uid-log" };

            // The fixture's default reply carries code 0.
            Assert.True(await reporter.ReportLogAsync(data));

            _endpoint.Reply = "{\"code\":5,\"message\":\"rejected\"}";
            Assert.False(await reporter.ReportLogAsync(data));

            // An error status throws instead of returning false, so callers see two distinct
            // failure outcomes.
            _endpoint.StatusCode = 500;
            await Assert.ThrowsAsync<HttpRequestException>(() => reporter.ReportLogAsync(data));

            // Both values are restored because the fixture is shared, so later tests in the class
            // get the default reply.
            _endpoint.StatusCode = 200;
            _endpoint.Reply = "{\"code\":0,\"message\":\"ok\"}";
        }
    }
}
