using System;
using TinyDataCollection.Core.Net.Model;

namespace TinyDataCollection.Core.Net
{
    /// <summary>
    /// Runs an action on each request before the WebService sends it.
    /// </summary>
    internal class BasicHttpRequestFilter
    {
        private readonly Action<JsonRequest> _filter;

        public BasicHttpRequestFilter(Action<JsonRequest> filter)
        {
            _filter = filter;
        }

        public void Apply(JsonRequest request)
        {
            _filter(request);
        }
    }
}
