using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace Dalnerix.SSO.Client {
	/// <summary>
	/// The Guid here must stay equal to ISSOClientGuid in InterfaceGuids. For COM, method order in
	/// this interface defines the vtable, so new members should be appended at the end rather than
	/// inserted.
	/// </summary>
	[ComVisibleAttribute(true)]
	[Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E13")]
	public interface ISSOClient {
		/// <summary>
		/// Initialize trace of host application (log4net)
		/// </summary>
		/// <param name="configFile">path to config file or "" in case you want use default configuration "C:\Program Files\Dalnerix\SSO Logon Client"</param>
		void InitTrace(string configFile);

		/// <summary>
		/// Set language of application
		/// </summary>
		/// <param name="lang">language value (xml language path)</param>
		void SetLanguage(string lang);

		/// <summary>
		/// Add Pfx certficate to application
		/// </summary>
		/// <param name="certFile">Files in pfx form(pfx file in byte array: XBYTE)</param>
		/// <param name="password">Password to pfx file (wchar_t first element of char array * in port language XSTRING) </param>
		void AddRawAppCertificate(
			byte[] certFile,
			char[] password);

		/// <summary>
		/// Add Pfx certficate (pfx file), raw certificate file in memory
		/// </summary>
		/// <param name="certFilePtr">Adres na pliki certyfikatu w formacie Pfx (wektor tablic bajtów: XBYTE_PTR)</param>
		/// <param name="certLength">Files in pfx form (pfx file in byte array: XBYTE)</param>
		/// <param name="passwordPtr">Password file (this parameter is about verify a file certification) is (wchar_t * first element in port language XSTRING_PTR)</param>
		void AddRawAppCertificateMem(int certFilePtr, int certLength, int passwordPtr);

		/// <summary>
		/// Add Pfx certficate (pfx file), from file
		/// </summary>
		/// <param name="filePath">Files in pfx form (XSTRING)</param>
		/// <param name="password">Password to pfx file (wchar_t first element of char array * in port language XSTRING) </param>
		void AddAppCertificate(string filePath, char[] password);

		/// <summary>
		/// SSO authentication initialization - first step of authentication process
		/// This form of method uses state machine to generate required values for second
		/// step of authentication (Authenticate method)
		/// </summary>
		/// <returns>initValue -required parameter for next step of authentication</returns>
		string InitAuthentication();

		/// <summary>
		/// SSO authentication via username and user password.
		/// </summary>
		/// <example>AuthResult authenticationResult = Authenticate("username", "password"); if (authenticationResult.Success == true) then OK</example>
		IAuthResult Authenticate(string username, char[] password);

		/// <summary>
		/// SSO authentication via username and user password (JSON)
		/// </summary>
		string AuthenticateJSON(string username, char[] password);

		///<summary>
		/// SSO authentication via username and user password (JSON) with the password in memory (memory management by caller)
		///</summary>
		string AuthenticateJSONMem(string username, int passwordPtr);

		/// <summary>
		/// SSO authentication via username and user password
		/// </summary>
		IAuthResult AuthenticateEx(string initValue, string username, char[] password);

		/// <summary>
		/// SSO authentication via username and user password.
		/// Data send in non-encrypted Base64 JSON format.
		/// </summary>
		IAuthResult AuthenticateNoEncryption(string initValue, string username, char[] password);

		/// <summary>
		/// SSO authentication via username and user password
		/// </summary>
		string AuthenticateExJSON(string initValue, string username, char[] password);

		/// <summary>
		/// SSO issue autologon token for username
		/// </summary>
		/// <returns>Issued autologon token or empty string if failed</returns>
		string PreAuthenticateFromTokenEx(string initValue, string username, string autoLogonToken);

		/// <summary>
		/// SSO authentication from (existing) autologon token
		/// </summary>
		/// <param name="oldAutologonToken">Existing authentication autologon token</param>
		/// <param name="autologonToken">Client existing autologon token</param>
		IAuthResult AuthenticateFromTokenNoEncryption(string initValue, string oldAutologonToken, string autologonToken);

		/// <summary>
		/// SSO issue autologon token for username
		/// </summary>
		/// <returns>Issued autologon token or empty string if failed</returns>
		string PreAuthenticateFromTokenNoEncryption(string initValue, string autoLogonToken);

		/// <summary>
		/// SSO issue autologon token for username
		/// </summary>
		/// <returns>Issued autologon token or empty string if failed</returns>
		string PreAuthenticateFromToken(string username, string autoLogonToken);

		/// <summary>
		/// SSO authentication from (existing) autologon token
		/// </summary>
		/// <param name="oldAutologonToken">Existing authentication autologon token</param>
		/// <param name="autoLoginToken">Client existing autologon token</param>
		string AuthenticateFromTokenExJSON(string initValue, string oldAutologonToken, string autoLoginToken);

		/// <summary>
		/// SSO authentication from (existing) autologon token
		/// </summary>
		/// <param name="oldAutoLogonToken">Existing authentication autologon token</param>
		/// <param name="autoLoginToken">Client existing autologon token</param>
		IAuthResult AuthenticateFromTokenEx(string initValue, string oldAutoLogonToken, string autoLoginToken);

		/// <summary>
		/// SSO authentication from (existing) autologon token
		/// </summary>
		/// <param name="oldAutologonToken">Existing authentication autologon token</param>
		/// <param name="autoLoginToken">Client existing autologon token</param>
		string AuthenticateFromTokenJSON(string oldAutologonToken, string autoLoginToken);

		/// <summary>
		/// SSO authentication from (existing) autologon token
		/// </summary>
		/// <param name="oldAutoLogonToken">Existing authentication autologon token</param>
		/// <param name="autoLoginToken">Client existing autologon token</param>
		IAuthResult AuthenticateFromToken(string oldAutoLogonToken, string autoLoginToken);

		/// <summary>
		/// SSO authentication via username and user autologon token issued for this user on specific machine.
		/// (In other case (when is not autologon) only authentication via user password is allowed.)
		/// </summary>
		bool AuthenticateLocally(string username, char[] password, string autoLogonToken);

		/// <summary>
		/// SSO user logout
		/// </summary>
		void KillSession(ISSOSessionParameters sessionParameters);

		/// <summary>
		/// SSO user logout (JSON)
		/// </summary>
		void KillSessionJSON(string packedSessionParameters);

		/// <summary>
		/// Simple version info for out application
		/// </summary>
		/// <returns>version</returns>
		string GetVersion();

		/// <summary>
		/// Returns generated URL address for SSO user login
		/// </summary>
		string GetRedirectionUrl(ISSOSessionParameters sessionParameters, string redirectUrl);

		/// <summary>
		/// Returns generated URL address for SSO user login (JSON)
		/// </summary>
		/// <param name="redirectUrl">URL must contain string {GwEntryXxxx} which will be assigned autologon token</param>
		string GetRedirectionUrlJSON(string packedSessionParameters, string redirectUrl);

		///<summary>
		/// Returns generated URL address for SSO user login (JSON)
		///</summary>
		string GetRedirectionUrlEx(string initValue, ISSOSessionParameters sessionParameters, string redirectUrl);

		/// <summary>
		/// Creates SSO fork token
		/// </summary>
		/// <param name="applicationTag">Unique application tag, preferably obtained by GUID generator,
		/// e.g. 627787B0-8026-4C66-8C50-42A009216898 
		/// (samples must be generated separately for applications using fork tokens)</param>
		/// <exception cref="SSOClientException" />
		string CreateForkToken(ISSOSessionParameters sessionParameters, string applicationTag);

		///<summary>
		/// SSO add rid to session (ForkToken or S4B)
		///</summary>
		///<exception cref="SSOClientException" />
		ISSOSessionParameters AttachRidToSession(ISSOSessionParameters sessionParameters, string rid);

		/// <summary>
		/// Gets SSO specific error code.
		/// -1 indicates lack of error information in response, otherwise >= 0.
		/// </summary>
		int GetLastErrorCode();

		/// <summary>
		/// This returns the message paired with GetLastErrorCode; read both right after the call
		/// that failed, since a later call may overwrite them.
		/// </summary>
		string GetLastErrorMessage();

		/// <summary>
		/// Returns addresing service
		/// </summary>
		IList<AddresingService> GetAddressingService(string serviceName);

		/// <summary>
		/// Returns current service baseAddress
		/// </summary>
		/// <param name="versionInfo">Service version info</param>
		/// <param name="addressingService">Addressing service URI</param>
		AddresingServiceses GetAddresses(VersionInfo versionInfo, Uri addressingService);

		/// <summary>
		/// Encrypts autologon token with AppCert of current version info
		/// </summary>
		/// <param name="autoLogonToken">token to encrypt</param>
		/// <returns>encrypted autologon token</returns>
		string EncryptToken(string autoLogonToken);
	}
}
