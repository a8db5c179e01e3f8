/*
 * Gathers constants and small contracts for the autologon token code: relative REST service and
 * resource paths, COM interface GUID strings, numeric status codes, a two-state toggle, a Windows
 * account lookup import, and interfaces for executing REST requests and handling their responses.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;

namespace AutoLogonTokens {
	/// <summary>
	/// Unlike ResourcePaths, these carry no leading slash, and only AuthenticateAttachRidPath ends
	/// with one, so the exact text matters when building request URLs.
	/// </summary>
	internal static class ServicePaths {
		public const string SecuredGetRidPath = "secured/get-rid";
		public const string AuthenticateAttachRidPath = "authenticate/attach-rid/";
		public const string PreLoginAltPath = "pre-login-alt";
		public const string ForkTgtPath = "fork-tgt";
		public const string LoginAltPath = "login-alt";
		public const string SecuredGetGtwPath = "secured/get-gtw";
		public const string LogoutPath = "logout";
		public const string LoginPath = "login";
		public const string GaPath = "ga";
	}

	internal static class ResourcePaths {
		public const string AuthenticateRidPath = "/authenticate/rid";
		public const string ProfilePath = "/profile/";
		public const string AvatarPath = "/avatar/";
		/// <summary>
		/// The braced names are RestSharp URL-segment placeholders filled per request, for example
		/// ssoHash with a user hash and size with 40.
		/// </summary>
		public const string AvatarBySsoHashPath = "/avatar/{ssoHash}/{size}/";
	}

	/// <summary>
	/// All share one prefix and differ only in the last two digits; the values ending 13, 18, 20,
	/// 21, 23 and 25 match the Guid attributes on ISSOClient, IAuthResult, ISSOSessionParameters,
	/// ICSMClient, IAvatar and IProfile.
	/// </summary>
	internal static class InterfaceGuids {
		public const string ISSOClientGuid = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E13";
		public const string ReservedInterfaceId14 = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E14";
		public const string ReservedInterfaceId17 = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E17";
		public const string IAuthResultGuid = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E18";
		public const string ReservedInterfaceId19 = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E19";
		public const string ISSOSessionParametersGuid = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E20";
		public const string ICSMClientGuid = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E21";
		public const string ReservedInterfaceId22 = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E22";
		public const string IAvatarGuid = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E23";
		public const string ReservedInterfaceId24 = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E24";
		public const string IProfileGuid = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E25";
		public const string ReservedInterfaceId26 = "E2F6EB72-0739-45A6-AC17-A50DA4AC0E26";
	}

	internal interface IResponseHandler {
		void HandleResponse(IRestResponse response);
	}

	internal enum ToggleState {
		Disabled,
		Enabled
	}

	internal static class StatusCodes {
		public const int Normal = 0;
		public const int Alternate = 1;
		public const int Secondary = 2;
		public const int Timeout = 12;
		public const int Locked = 17;
		public const int Pending = 13;
	}

	internal static class AccountNativeMethods {
		/// <summary>
		/// SetLastError lets Marshal.GetLastWin32Error report failures; the Win32 call returns zero
		/// on failure and, when the buffers are too small, writes the required sizes back through
		/// sidLength and domainNameLength.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "LookupAccountName", SetLastError = true)]
		public static extern int LookupAccountName(string systemName, string accountName, IntPtr sid, ref int sidLength, StringBuilder domainName, ref int domainNameLength, ref short sidNameUse);
	}

	internal interface IRestClient {
		/// <summary>
		/// The new() constraint lets a response body be deserialized into a freshly constructed T.
		/// </summary>
		T Execute<T>(IRestRequest request) where T : new();
		IRestResponse Execute(IRestRequest request);
	}
}
