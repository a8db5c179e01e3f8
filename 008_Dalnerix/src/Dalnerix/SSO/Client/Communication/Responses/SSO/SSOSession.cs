/*
 * Session returned by SSO, where RestSharp reads Tgt by default name matching and UserHash from
 * ssoHash.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    using RestSharp.Deserializers;

    public class SSOSession
    {
        public string Tgt { get; set; }

        [DeserializeAs(Name = "ssoHash")]
        public string UserHash { get; set; }
    }
}
