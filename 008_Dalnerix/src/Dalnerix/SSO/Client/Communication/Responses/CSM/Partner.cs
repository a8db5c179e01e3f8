/*
 * Partner data read by RestSharp, where nameAndLastname maps to CompanyName and
 * partnerNotificationEmail maps to PartnerEmail.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    using RestSharp.Deserializers;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    public class Partner
    {
        [DeserializeAs(Name = "nameAndLastname")]
        public string CompanyName { get; set; }

        [DeserializeAs(Name = "partnerNotificationEmail")]
        public string PartnerEmail { get; set; }
    }
}
