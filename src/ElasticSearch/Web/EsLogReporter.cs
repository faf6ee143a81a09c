/*
 * Posts LogData records to the report service through one WebService with API monitoring turned
 * off. A request filter registered in the constructor adds an X-Data-Id header to each request.
 * ReportLogAsync returns the response's IsSuccess, which is true only when the code is 0.
 */
using System.Threading.Tasks;
using TinyDataCollection.Core.ElasticSearch.Model;
using TinyDataCollection.Core.Net;
using TinyDataCollection.Core.Net.Model;

namespace TinyDataCollection.Core.ElasticSearch.Web
{
    internal class EsLogReporter
    {
        private readonly WebService _webService;

        public EsLogReporter()
        {
            _webService = new WebService(new WebServiceSettings
            {
                ApiMonitorSetting = new ApiMonitorSettings
                {
                    Enable = false
                }
            });

            _webService.AddRequestFilter(new BasicHttpRequestFilter(request =>
            {
                // The header value is the DataId constant declared at the end of the class.
                request.HeaderCollection.Add("X-Data-Id", DataId);
            }));
        }

        /// <summary>
        /// 上传 ES 日志
        /// </summary>
        public async Task<bool> ReportLogAsync(LogData data)
        {
            var response = await _webService.PostAsync<EsDataResponse>(new EsDataRequest(data));
            if (response.IsSuccess)
            {
                return true;
            }

            return false;
        }

        private const string DataId = "YOUR_DATA_ID";
    }
}
