/*
 * Posts a JsonRequest to the URL named by its class's [Request] attribute and deserializes the
 * JSON reply into the requested JsonResponse subtype. Registered BasicHttpRequestFilters run
 * first, in the order they were added, so they can change the request's headers before those
 * headers are copied onto the outgoing message. One HttpClient is kept for the service's lifetime
 * and reused by every post.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using TinyDataCollection.Core.Net.Model;

namespace TinyDataCollection.Core.Net
{
    /// <summary>
    /// Posts JSON requests to the URL of their [Request] and reads the JSON reply.
    /// </summary>
    internal class WebService
    {
        private readonly HttpClient _httpClient = new HttpClient();
        private readonly List<BasicHttpRequestFilter> _requestFilters = new List<BasicHttpRequestFilter>();

        public WebService(WebServiceSettings settings)
        {
            Settings = settings;
        }

        public WebServiceSettings Settings { get; }

        public void AddRequestFilter(BasicHttpRequestFilter filter)
        {
            _requestFilters.Add(filter);
        }

        /// <summary>
        /// Runs the filters, posts the body and reads the reply into T; a failed connection or
        /// HTTP status throws.
        /// </summary>
        public async Task<T> PostAsync<T>(JsonRequest request) where T : JsonResponse
        {
            foreach (var filter in _requestFilters)
            {
                filter.Apply(request);
            }

            // A request class without [Request] makes GetCustomAttribute return null, so this line
            // throws NullReferenceException before anything is sent.
            var url = request.GetType().GetCustomAttribute<RequestAttribute>().Url;
            using (var message = new HttpRequestMessage(HttpMethod.Post, url))
            {
                message.Content = new ByteArrayContent(request.GetRequestData());
                message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                foreach (var name in request.HeaderCollection.AllKeys)
                {
                    // TryAddWithoutValidation skips format checks and returns false instead of
                    // throwing when a header cannot be added, so such a header is silently
                    // dropped.
                    message.Headers.TryAddWithoutValidation(name, request.HeaderCollection[name]);
                }

                using (var response = await _httpClient.SendAsync(message))
                {
                    // A non-success status throws HttpRequestException here, before the body is
                    // read.
                    response.EnsureSuccessStatusCode();
                    var body = await response.Content.ReadAsStreamAsync();
                    // A reply that does not match T's data contract makes ReadObject throw a
                    // serialization exception rather than return null.
                    return (T) new DataContractJsonSerializer(typeof(T)).ReadObject(body);
                }
            }
        }
    }
}
