/*
 * User data read by RestSharp from the profile's userData object.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    using RestSharp.Deserializers;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    public class User
    {
        /// <summary>
        /// nameAndLastname and partnerNotificationEmail are the same JSON keys Partner reads, here
        /// mapped to NameAndSurname and PartnerEmail.
        /// </summary>
        [DeserializeAs(Name = "nameAndLastname")]
        public string NameAndSurname { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        [DeserializeAs(Name = "partnerNotificationEmail")]
        public string PartnerEmail { get; set; }

        public bool ReceiveEmailFromClients { get; set; }
    }
}
