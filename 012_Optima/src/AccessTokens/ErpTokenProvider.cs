/*
 * Obtains an access token for the ERP web services from an encryption service, choosing how to
 * identify the caller from the application context. The service address starts at a built-in
 * default, and the static constructor replaces it with the EncryptionService app setting when that
 * is set, before any token is requested. GetAccessToken sends either the hardware key number or a
 * user name and application id read from a native library, and blocks until the service answers.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using EncryptionProvider;
using Optima.Common.Logic;

namespace AccessTokens
{
    internal class ErpTokenProvider
    {
        /// <summary>
        /// Only the non-zero CIV branch calls this, and it reads the result as a user name and
        /// application id separated by '#'.
        /// </summary>
        [DllImport("Op_base.dll", EntryPoint = "GetIdentity", CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        private static extern string GetIdentity();

        private static string serviceAddress;

        static ErpTokenProvider()
        {
            serviceAddress = "https://services.example/services/";

            LoadSettings();
        }

        private static void LoadSettings()
        {
            string service = ConfigurationManager.AppSettings["EncryptionService"];
            if (!string.IsNullOrEmpty(service))
            {
                serviceAddress = service;
            }
        }

        public static string GetAccessToken(OptimaContext context)
        {
            EncryptorAccess encryptor = new EncryptorAccess(serviceAddress);

            // A CIV of zero identifies the caller by the hardware key number. Any other value uses
            // the identity string from the native library.
            if (context.OptimaAccess.Application.CIV == 0)
            {
                var task1 = Task.Run(async () =>
                {
                    return await encryptor.GetErpWebServicesAccessToken(((CDNBase.IApplication)context.LoginData.Login.Application).HASPKeyNumberEx);
                });

                // Result blocks until the service replies, and a failure surfaces as an
                // AggregateException.
                return task1.Result;
            }
            else
            {
                string token = GetIdentity();

                string userName;
                string appId;

                // A blank identity, or one without '#', sends both values as null.
                if (string.IsNullOrWhiteSpace(token))
                {
                    userName = null;
                    appId = null;
                }
                else if (token.Contains("#"))
                {
                    // For "anna#7", userName is "anna" and appId is "7". Any parts after a second
                    // '#' are ignored.
                    string[] identity = token.Split('#');
                    userName = identity[0];
                    appId = identity[1];
                }
                else
                {
                    userName = null;
                    appId = null;
                }
                
                var task2 = Task.Run(async () =>
                {
                    return await encryptor.GetErpWebServicesAccessToken(userName, appId);
                });

                return task2.Result;
            }
        }
    }
}
