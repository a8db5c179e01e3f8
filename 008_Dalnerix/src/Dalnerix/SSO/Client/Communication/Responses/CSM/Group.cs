/*
 * Group data from a CSM response, filled in by RestSharp's deserializer.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    using RestSharp.Deserializers;
    using System.Reflection;

    [Obfuscation(Exclude = true)]
    public class Group
    {
        /// <summary>
        /// The JSON key companyName maps to Company; the properties without an attribute rely on
        /// the deserializer's default name matching.
        /// </summary>
        [DeserializeAs(Name = "companyName")]
        public string Company { get; set; }

        public string Nip { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// The JSON address value lands in Street.
        /// </summary>
        [DeserializeAs(Name = "address")]
        public string Street { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string Area { get; set; }

        public string Country { get; set; }
    }
}
