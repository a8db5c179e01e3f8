/*
 * Envelope types that RestExecutor reads each reply into: code and message, plus params in the
 * generic form. Both implement IRestResultResponse, so ValidateRestResult checks either one.
 */
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    class RestResultResponse : IRestResultResponse
    {
        [DeserializeAs(Name = "code")]
        public int Code { get; set; }
        [DeserializeAs(Name = "message")]
        public string Message { get; set; }
    }

    class RestResultResponse<T> : IRestResultResponse
    {
        [DeserializeAs(Name = "code")]
        public int Code { get; set; }
        [DeserializeAs(Name = "message")]
        public string Message { get; set; }
        [DeserializeAs(Name = "params")]
        public T Params { get; set; }
    }
}
