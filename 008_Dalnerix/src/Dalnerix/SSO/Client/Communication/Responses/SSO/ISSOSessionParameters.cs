using System;
using System.Runtime.InteropServices;
using RestSharp.Deserializers;

namespace Dalnerix.SSO.Client.Communication.Responses.SSO {
	/// <summary>
	/// SessionParameters is a base object used in many SSO proces calls
	/// </summary>
    [ComVisibleAttribute(true)]
	[Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E20")]
	public interface ISSOSessionParameters {
        /// <summary>
        /// The Tgt, UserHash and Rid values come from the service; methods such as KillSession,
        /// CreateForkToken and AttachRidToSession take this object as their session context.
        /// </summary>
        string Tgt { get; }
        string UserHash { get; }
        string Rid { get; }

		/// <summary>
		/// As in IAuthResult, ToString is redeclared so COM callers can reach it; the JSON variants
		/// take a packed string form of these parameters.
		/// </summary>
		string ToString();
	}

}
