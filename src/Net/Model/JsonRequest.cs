using System.Net;

namespace TinyDataCollection.Core.Net.Model
{
    /// <summary>
    /// A request whose body is JSON; the URL comes from the class's [Request].
    /// </summary>
    internal abstract class JsonRequest
    {
        /// <summary>
        /// Headers sent with the request.
        /// </summary>
        public WebHeaderCollection HeaderCollection { get; } = new WebHeaderCollection();

        /// <summary>
        /// The body that is posted.
        /// </summary>
        public abstract byte[] GetRequestData();
    }
}
