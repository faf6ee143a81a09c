/*
 * Checks that EsDataRequest's hand-built JSON survives quotes, backslashes, CR/LF, a tab and a
 * U+0001 control character. The body must parse into a one-element array whose strings read back
 * unchanged.
 */
using System.Text.Json;
using TinyDataCollection.Core.ElasticSearch.Model;
using Xunit;

namespace TinyDataCollection.Core.Tests
{
    public class EsDataRequestTests
    {
        [Fact]
        public void GetRequestData_EscapesStringsIntoValidJson()
        {
            const string trace = "at \"Main\" in C:\\src\\App.cs\r\n\tline 3: '\u0001', hexadecimal value 0x01";
            var request = new EsDataRequest(new LogData { StackTrace = trace, Description = "say \"hi\"" });

            var records = JsonDocument.Parse(request.GetRequestData()).RootElement;

            var record = Assert.Single(records.EnumerateArray());
            Assert.Equal(trace, record.GetProperty("stacktrace").GetString());
            Assert.Equal("say \"hi\"", record.GetProperty("description").GetString());
            // The unset dotnet field is expected as an empty string, not null or missing.
            Assert.Equal("", record.GetProperty("dotnet").GetString());
        }
    }
}
