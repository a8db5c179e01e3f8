/*
 * Builds a configured AIClientBase for talking to the AI server. It gathers the server URL and API
 * key from app settings, a major.minor program version, a SHA-256-hashed user identifier and a
 * license holder name, logs a short debug summary, and then attaches an access-token handler. The
 * CIV flag of OptimaContext.Instance decides which identity is used. With CIV set, a configured
 * client ID and a registry tax ID are used; otherwise the hardware key number and the key's user
 * name are used, the name being read through the database connection. Every value comes from the
 * OptimaContext singleton, so it must be initialized and logged in before CreateClient runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using CDNBase;
using CDNHlmn;
using System.Windows.Forms;

using System.ServiceModel;
using CDNTwrb;
using Optima.Common;
using System.IO;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using Newtonsoft.Json;
using System.Configuration;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using CDNRejestry;

using CDNHeal2;
using CDNHeal;
using CDNKonfig;
using CDNRozrachKntLib;
using CDNKadryLib;
using ADODB;
using log4net;

using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Encryption;
using Optima.Common.Logic.Properties;
using AIClient;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.Client
{
	/// <summary>
	/// Klasa zawiera implementację metod do oblsługi komunikacji z serwerem Ai
	/// </summary>
	static class AiClientFactory
	{
		/// <summary>
		/// Shared log4net logger for the debug summary and the registry warnings.
		/// </summary>
		private static readonly ILog _logger = LogManager.GetLogger(typeof(AiClientFactory));
		/// <summary>
		/// Tworzy klienta do komunikacji z serwerem Ai
		/// </summary>
		/// <returns>Klienta AI</returns>
		public static AIClientBase CreateClient()
		{
			var serverUrl = GetServerAiUrl();
			var programName = @"Optima";
			var programVersion = GetOptimaShortVersion();
			var userId = GetUserIdentifier();
			// A missing AsystentAIApiKey setting becomes an empty string rather than null, so
			// ApiConfig always receives a string.
			var apiKey = ConfigurationManager.AppSettings.Get(@"AsystentAIApiKey") ?? string.Empty;
			var licenseHolder = GetLicenseHolder();

			// Only the server URL, program name, version and a truncated user ID are logged; the
			// API key and license holder are left out.
			DisplayDebugMessage(serverUrl, programName, programVersion, userId);

			var config = new ApiConfig(serverUrl, apiKey);
			var info = new ProgramConfig(programName, programVersion, userId, licenseHolder, @"pl");
			var aiClientBase = new AIClientBase(config, info, null, Resources.AiClient_NieprzewidzianyBlad);

			// No token is fetched here; the handler fills in license type and token whenever the
			// client raises GetAccessTokenEvent.
			aiClientBase.GetAccessTokenEvent += AiClientBaseOnGetAccessTokenEvent;

			return aiClientBase;
		}

		private static void AiClientBaseOnGetAccessTokenEvent(object sender, GetAccessTokenEventArgs e)
		{
			// A CIV context maps to LicenseType.CIV and any other to ODO; the token comes from
			// TokenProvider using the same context.
			e.LicenseType = OptimaContext.Instance.OptimaAccess.CIV ? LicenseType.CIV : LicenseType.ODO;
			e.AccessToken = TokenProvider.GetAccessToken(OptimaContext.Instance);
		}

		private static string GetOptimaShortVersion()
		{
			var version = OptimaContext.Instance.Version;
			return new Version(version.Major, version.Minor).ToString();
		}

		/// <summary>
		/// Pobiera adress Url  na którym znajduje się serwer Ai
		/// </summary>
		/// <returns>Zwraca adres Url serwera Ai</returns>
		private static string GetServerAiUrl() {
			var url = ConfigurationManager.AppSettings.Get(@"AsystentAIServerUrl");
			
			//gdyby w pliku konfiguracyjnym nie było read key "AsystentAIServerUrl" lub miał on wartość początkową to ustawia wartość domyślną
			if (String.IsNullOrEmpty(url))
			{
				return @"https://ai-assistant.example/api/v2";
			}
			return url;
		}

		private static string GetUserIdentifier()
		{
			var civ = OptimaContext.Instance.OptimaAccess.CIV;
			// Both identifier variants end with the operator ID, so each operator gets a distinct
			// hash, e.g. client ID 123 and operator 7 give "clientId_123_opeId_7" before hashing.
			var optimaOperatorId = OptimaContext.Instance.LoginData.Login.OperatorID;

			string identifier;
			if (civ)
			{
				var civClientIdValue = OptimaContext.Instance.ConfigAccess.GetValue("CIVKlientID");
				identifier = $@"clientId_{civClientIdValue}_opeId_{optimaOperatorId}";
			}
			else
			{
				var odoKeyNumber = OptimaContext.Instance.LoginData.Login.Application.HASPKeyNumberEx;
				identifier = $@"key_{odoKeyNumber}_opeId_{optimaOperatorId}";
			}

			//Zastosowanowanie Sha256 dla bezpieczeństwa w oparciu o dokumentację Ai
			return ComputeSha256Hash(identifier);
		}

		/// <summary>
		/// Hashes the UTF-8 bytes of the input and renders them as lowercase hex, two characters
		/// per byte, so the result is always 64 characters long.
		/// </summary>
		private static string ComputeSha256Hash(string rawData)
		{
			using (var sha256Hash = SHA256.Create())
			{
				var sb = string.Empty;
				var hash = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

				foreach (var t in hash)
				{
					// "x2" zero-pads each byte, e.g. byte 10 becomes "0a", keeping the fixed
					// width.
					sb += t.ToString("x2");
				}

				return sb;
			}
		}

		private static string GetLicenseHolder()
		{
			if (!OptimaContext.Instance.OptimaAccess.CIV)
			{
				return GetHaspKeyUserName();
			}
			// The CIV branch can return null when the registry key or value is missing.
			return GetTaxIdFromRegistry();
		}

		/// <summary>
		/// Reads the user names stored on the hardware key through an extended stored procedure on
		/// the key's SQL connection, and returns the first distinct name or an empty string.
		/// </summary>
		private static string GetHaspKeyUserName()
		{
			var securityCode = @"0000000000000000";
			var connection = OptimaContext.Instance.OptimaAccess.Application.HASPConnection;
			var keyServer = OptimaContext.Instance.OptimaAccess.Application.HASPKeyServer;
			// Single quotes are doubled so the server name can sit inside the quoted SQL literal.
			var escapedKeyServer = keyServer?.Replace("'", "''");
			Recordset recordset;
			// The first attempt calls the xp_HASPGetKeyInfo2 variant with the qualified key server
			// name.
			var query = string.Format(@"set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo2 @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", securityCode, escapedKeyServer);
			var userNames = new List<string>();
			object recordsAffected;
			try
			{
				recordset = connection.Execute(query, out recordsAffected, (int)CommandTypeEnum.adCmdText);
			}
			catch
			{
				// After any failure the older procedure is used; the server name is passed only
				// when it contains "::", otherwise the procedure is called without it.
				if (keyServer.Contains("::"))
				{
					query = string.Format(@"set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", securityCode, escapedKeyServer);
				}
				else
				{
					query = string.Format(@"set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC;set nocount off", securityCode);
				}
				// An exception from this fallback query is not caught and reaches the caller of
				// CreateClient.
				recordset = connection.Execute(query, out recordsAffected, (int)CommandTypeEnum.adCmdText);
			}

			while (!recordset.EOF)
			{
				// Each value is cut at the first NUL character and trimmed, so a padded buffer
				// yields a plain name.
				var userName = recordset.Fields["User Name"].Value.ToString().Split('\0')[0];
				userName = userName.Trim();
				// Duplicates are skipped while first-seen order is kept, so the name from the
				// earliest row is the one returned.
				if (!userNames.Contains(userName))
				{
					userNames.Add(userName);
				}
				recordset.MoveNext();
			}

			// No rows give an empty string rather than null.
			if (userNames.Count <= 0)
			{
				return string.Empty;
			}
			return userNames[0];
		}

		private static string GetTaxIdFromRegistry()
		{
			using (var key = new RegistryHelper().OpenApplicationRegistryRootSubKey(@"Login"))
			{
				// The null-conditional chain yields null when either the Login key or the NIP
				// value is missing; both cases are only logged, and null is returned.
				var taxId = key?.GetValue(@"NIP")?.ToString();
				if (key == null)
				{
					_logger.Warn(@"Klucz Login nie istnieje w rejestrze");
				}
				else if (taxId == null)
				{
					_logger.Warn(@"Wpis NIP nie istnieje w rejestrze");
				}
				return taxId;
			}
		}

		private static void DisplayDebugMessage(string serverUrl, string programName, string programVersion, string truncatedUserId)
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.AppendLine(@"AIClient params:");
			stringBuilder.AppendLine(@"Server url: " + serverUrl);
			stringBuilder.AppendLine(@"Program name: " + programName);
			stringBuilder.AppendLine(@"Program version: " + programVersion);
			// Only a prefix of the hashed identifier is logged.
			stringBuilder.AppendLine(@"Truncated userId: " + TruncateString(truncatedUserId) + @"...");

			_logger.Info(stringBuilder.ToString());
		}

		private static string TruncateString(string incomingString)
		{
			// Keeps the first quarter of the characters by integer division, e.g. a 64-character
			// hash shows 16 characters.
			return incomingString.Substring(0, incomingString.Length / 4);
		}
	}
}
