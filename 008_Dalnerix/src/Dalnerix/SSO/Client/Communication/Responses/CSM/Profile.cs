/*
 * Binds the userData, groupData and partnerData objects of a profile response to User, Group and
 * Partner through RestSharp's DeserializeAs names.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
    using RestSharp.Deserializers;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class represents the authenticate response.
    /// </summary>
    [Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E26")]
    [ComVisible(true)]
    [Obfuscation(Exclude = true)]
    public class Profile : IProfile
    {
        [DeserializeAs(Name = "userData")]
        public User User { get; set; }

        [DeserializeAs(Name = "groupData")]
        public Group Group { get; set; }

        [DeserializeAs(Name = "partnerData")]
        public Partner Partner { get; set; }

        /// <summary>
        /// This is a plain long with no name attribute, and this class does not turn it into a
        /// date.
        /// </summary>
        public long AvatarUpdateTimestamp { get; set; }
    }
}
