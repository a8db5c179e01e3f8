using System.Runtime.InteropServices;
using RestSharp.Deserializers;

namespace Dalnerix.SSO.Client.Communication.Responses.SSO {
	/// <summary>
	/// AuthResult represents results returned from SSO authentication (login) process
	/// </summary>
	[ComVisibleAttribute(true)]
	[Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E18")]
	public interface IAuthResult {
        /// <summary>
		/// SessionParameters is a base object used in many SSO proces calls.
		/// </summary>
		ISSOSessionParameters SessionParameters { get; }

        /// <summary>
		/// Autologon token is a part of many SSO processes (authentication, windows logon, logout, etc.)
		/// </summary>
		string AutologonToken { get; }

		/// <summary>
		/// ToString is redeclared here so that COM clients, which do not see System.Object members,
		/// can call it.
		/// </summary>
		string ToString();
	}
}
