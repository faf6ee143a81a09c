using System;

namespace TinyDataCollection.Core.Net
{
    /// <summary>
    /// Names the URL that a request class is posted to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class RequestAttribute : Attribute
    {
        public RequestAttribute(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
