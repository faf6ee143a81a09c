/*
 * Maps the service's JSON reply. A code of 0 counts as success, and any other code counts as
 * failure.
 */
using System.Runtime.Serialization;
using TinyDataCollection.Core.Net.Model;

namespace TinyDataCollection.Core.ElasticSearch.Model
{
    [DataContract]
    internal class EsDataResponse : JsonResponse
    {
        [DataMember(Name = "code")]
        public int Code { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        public bool IsSuccess => Code == 0;
    }
}
