/*
 * Exposes a user avatar to COM clients as raw image bytes plus its last-modification time.
 */
using System;
using System.Runtime.InteropServices;
using RestSharp.Deserializers;

namespace Dalnerix.SSO.Client.Communication.Responses.CSM
{
	[ComVisibleAttribute(true)]
	[Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E23")]
	public interface IAvatar
	{
		byte[] Data { get; }

		DateTime LastModified { get; }
	}

}
