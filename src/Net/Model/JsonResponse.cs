using System.Runtime.Serialization;

namespace TinyDataCollection.Core.Net.Model
{
    /// <summary>
    /// Base of response bodies read with the DataContract JSON serializer.
    /// </summary>
    [DataContract]
    internal abstract class JsonResponse
    {
    }
}
