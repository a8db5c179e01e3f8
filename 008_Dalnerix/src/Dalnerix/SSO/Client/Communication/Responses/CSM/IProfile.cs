/*
 * Exposes a user profile to COM clients as group, user and partner parts plus an avatar update
 * timestamp.
 */
using System.Runtime.InteropServices;
using RestSharp.Deserializers;

namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
	[ComVisibleAttribute(true)]
	[Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E25")]
	public interface IProfile
	{
		Group Group { get; set; }
		User User { get; set; }
		Partner Partner { get; set; }

		/// <summary>
		/// Binds the JSON field avatarUpdateTimestamp to this property during RestSharp
		/// deserialization.
		/// </summary>
		[DeserializeAs(Name = "avatarUpdateTimestamp")]
		long AvatarUpdateTimestamp { get; set;}
	}
}
