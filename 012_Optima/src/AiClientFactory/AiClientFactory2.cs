/*
 * Builds the AI assistant client for the current session. CreateClient gathers the server address
 * from configuration, the program's major.minor version, a hashed user identifier and the licence
 * holder's tax number. It logs a shortened summary and constructs AIClientBase with these values
 * and Polish as the language. Credentials are not passed at construction; the client raises
 * GetEncryptedCredentialsEvent, and the handler supplies the licence type and an access token at
 * that point. Every lookup reads OptimaContext.Instance, and the CIV flag decides both which
 * identifier is hashed and where the tax number comes from.
 */
using AIClient;
using Optima.Common.Logic;
using Optima.Common.Logic.Properties;
using AccessTokens;
using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace AiClientFactory
{
    static class AiClientFactory2
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(AiClientFactory2));

        public static AIClientBase CreateClient()
        {
            string serverUrl = GetServerUri();
            string programName = "Optima";
            string programVersion = GetVersionString();
            string userId = GetUserId();
            string apiKey = "<AI_API_KEY>";
            string userContext = GetUserContext();

            LogClientStartDetails(serverUrl, programName, programVersion, userId);

            var apiConfig = new ApiConfig(serverUrl, apiKey);
            var progConfig = new ProgramConfig(programName, programVersion, userId, userContext, "pl");

            var client = new AIClientBase(
                apiConfig,
                progConfig,
                (AuthConfig)null,
                Resources.AiClient_NieprzewidzianyBlad);
            // The handler reads the context when the event is raised, so the token comes from the
            // state at that moment, not from when the client was built.
            client.GetEncryptedCredentialsEvent += OnGetEncryptedCredentialsEvent;

            return client;
        }

        private static void OnGetEncryptedCredentialsEvent(object sender, GetEncryptedCredentialsEventArgs e)
        {
            // CIV installations report licence type AM, all others GH.
            e.LicenseType = OptimaContext.Instance.OptimaAccess.CIV ? LicenseType.AM : LicenseType.GH;
            e.AccessToken = ErpTokenProvider.GetAccessToken(OptimaContext.Instance);
        }

        private static string GetVersionString()
        {
            var version = OptimaContext.Instance.Version;
            return new Version(version.Major, version.Minor).ToString();
        }

        private static string GetServerUri()
        {
            string serverUri = ConfigurationManager.AppSettings.Get(@"AsystentAIServerUrl");
            // An absent or empty AsystentAIServerUrl setting falls back to the built-in address.
            if (string.IsNullOrEmpty(serverUri))
            {
                return "https://ai-assistant.example/api/v2";
            }

            return serverUri;
        }

        private static string GetUserId()
        {
            var isCiv = OptimaContext.Instance.OptimaAccess.CIV;
            var operatorId = OptimaContext.Instance.LoginData.Login.OperatorID;
            var prefix = isCiv ? "clientId" : "key";

            // CIV installations are identified by the configured client ID, others by the HASP key
            // number.
            var identifier = isCiv ?
                OptimaContext.Instance.ConfigAccess.GetValue(@"CIVKlientID") :
                ((CDNBase.IApplication)OptimaContext.Instance.LoginData.Login.Application).HASPKeyNumberEx;

            // A HASP key 123 and operator 4 give "key_123_opeId_4", and only its hash leaves this
            // method.
            var value = $"{prefix}_{identifier}_opeId_{operatorId}";
            return ComputeSha256Hash(value);
        }

        private static string ComputeSha256Hash(string value)
        {
            using (var sha256 = SHA256.Create())
            {
                var hashBuilder = new StringBuilder();
                // Each of the 32 hash bytes becomes two lowercase hex digits, so the result has 64
                // characters.
                foreach (var hashByte in sha256.ComputeHash(Encoding.UTF8.GetBytes(value)))
                {
                    hashBuilder.Append(hashByte.ToString("x2"));
                }

                return hashBuilder.ToString();
            }
        }

        private static string GetUserContext()
        {
            if (OptimaContext.Instance.OptimaAccess.CIV)
            {
                return GetClientNip();
            }
            else
            {
                return GetHaspNip();
            }
        }

        private static string GetHaspNip()
        {
            var nip = "0000000000000000";
            var connection = OptimaContext.Instance.OptimaAccess.Application.HASPConnection;
            var qualifiedName = OptimaContext.Instance.OptimaAccess.Application.HASPKeyServer;
            // Single quotes are doubled because the name is placed inside a T-SQL string literal
            // in the query.
            var escapedQualifiedName = qualifiedName?.Replace("'", "''");
            
            ADODB.Recordset recordset;
            var query = $"set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{nip};EXEC master..xp_HASPGetKeyInfo2 @SecurityCode=@SC, @QualifiedName='{escapedQualifiedName}';set nocount off";

            var possibleNips = new List<string>();
            
            object recordsAffected;
            // The procedure xp_HASPGetKeyInfo2 is tried first. On any error, the older
            // xp_HASPGetKeyInfo runs instead, given the qualified name only when it contains "::".
            // An error from that second call propagates to CreateClient.
            try
            {
                recordset = connection.Execute(query, out recordsAffected, (int)ADODB.CommandTypeEnum.adCmdText);
            }
            catch
            {
                if (qualifiedName.Contains(@"::"))
                {
                    query = $"set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{nip};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC, @QualifiedName='{escapedQualifiedName}';set nocount off";
                }
                else
                {
                    query = $"set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{nip};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC;set nocount off";
                }
                
                recordset = connection.Execute(query, out recordsAffected, (int)ADODB.CommandTypeEnum.adCmdText);
            }

            while (!recordset.EOF)
            {
                // Only the text before the first NUL character, trimmed, is kept from the user
                // name field.
                var nipFromKey = recordset.Fields["User Name"].Value.ToString().Split('\0')[0];
                nipFromKey = nipFromKey.Trim();

                if (!possibleNips.Contains(nipFromKey))
                {
                    possibleNips.Add(nipFromKey);
                }

                recordset.MoveNext();
            }

            // Distinct values keep first-seen order, so this returns the first row's value; no
            // rows give an empty string.
            return possibleNips.Count > 0 ? possibleNips[0] : string.Empty;
        }

        private static string GetClientNip()
        {
            using (var registryKey = new Optima.Common.Helpers.RegistryHelper().OpenApplicationRegistryRootSubKey(@"Login"))
            {

                // A missing Login key or NIP entry yields null, after a warning naming which of
                // the two is absent.
                var nip = registryKey?.GetValue(@"NIP")?.ToString();

                if (registryKey == null)
                {
                    Log.Warn(@"Klucz Login nie istnieje w rejestrze");
                }
                else if (nip == null)
                {
                    Log.Warn(@"Wpis NIP nie istnieje w rejestrze");
                }

                return nip;
            }
        }

        private static void LogClientStartDetails(string serverUri, string programName, string programVersion, string userId)
        {
            var logBuilder = new StringBuilder();
            logBuilder.AppendLine("AIClient params:");
            logBuilder.AppendLine($"Server url: {serverUri}");
            logBuilder.AppendLine($"Program name: {programName}");
            logBuilder.AppendLine($"Program version: {programVersion}");
            // Only the leading quarter of the hashed identifier is written to the log.
            logBuilder.AppendLine($"Truncated userId: {TruncateId(userId)}...");

            Log.Info(logBuilder.ToString());
        }

        private static string TruncateId(string userId)
        {
            const int idCharCount = 4;
            // A 64-character hash divided by 4 keeps the first 16 characters; an empty ID gives an
            // empty string.
            return userId.Substring(0, userId.Length / idCharCount);
        }
    }
}
