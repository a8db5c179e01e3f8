/*
 * Stores and reads KSeF tokens in the configuration store, encrypted with AesHelper and kept as
 * Base64 text, with one slot per working mode taken from KSeFTrybPracy. The older methods know two
 * slots: production, and a demo slot shared by every other mode. The _KSeF2 methods map test, demo
 * and production to three separate settings through a lookup table and throw on any other mode.
 * Writes of a non-empty token go through EncryptToken and reads go through DecryptToken, so
 * callers only see plain tokens.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using System;
using System.Collections.Generic;

namespace Optima.Common.View.DokumentyKSeF.AuthenticateService
{
    public class TokenHelper
    {
        /// <summary>
        /// Maps a mode number to its setting name for the _KSeF2 methods; a mode missing from this
        /// table is treated as an invalid configuration.
        /// </summary>
        private static IDictionary<int, string> ksef2ConfigVariables = new Dictionary<int, string>
        {
            {(int)(TrybDzialaniaKSeFEnum.Test), "KSeFTokenTest"},
            {(int)(TrybDzialaniaKSeFEnum.Demo), "KSeFTokenDemo"},
            {(int)(TrybDzialaniaKSeFEnum.Produkcja), "KSeFTokenProdukcja"},
        };

        /// <summary>
        /// Szyfruje token przy uyciu stanierda AES 128 cbc. 
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private static string EncryptToken(string token)
        {
            token = token.Trim(); // pozbycie si ewentualnych biaych znakw na pocztku i na kocu

            byte[] encryptionKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

            var aesHelper = new AesHelper(encryptionKey);

            var encryptedBytes = aesHelper.Encrypt(token);

            // Base64 turns the encrypted bytes into text the configuration store can hold, and
            // DecryptToken reverses exactly this step.
            string tokenBase64 = Convert.ToBase64String(encryptedBytes);

            return tokenBase64;
        }

        /// <summary>
        /// Odczytuje odszyfrowany token zaszyfrowany przy uyciu standardu AES 128 cbc. 
        /// </summary>
        /// <param name="tokenBase64"></param>
        /// <returns></returns>
        private static string DecryptToken(string tokenBase64)
        {
            // An unset or blank setting yields an empty token instead of failing in Base64
            // decoding.
            if (string.IsNullOrWhiteSpace(tokenBase64))
            {
                return "";
            }

            byte[] encryptionKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

            var aesHelper = new AesHelper(encryptionKey);

            byte[] encryptedBytes = Convert.FromBase64String(tokenBase64);

            string token = aesHelper.Decrypt(encryptedBytes);

            return token;
        }
        /// <summary>
        /// Odczytuje token z pliku konfiguracyjnego
        /// </summary>
        /// <returns></returns>
        public static string ReadTokenFromConfig()
        {
            // Odczyt z pliku konfiguracyjnego
            int productionMode = OptimaContext.Instance.ConfigAccess.GetIntValue("KSeFTrybPracy");

            string token = string.Empty;

            // Only production has its own slot here; test and demo both read KSeFTokenDemo.
            if (productionMode == (int)TrybDzialaniaKSeFEnum.Produkcja)
            {
                token = DecryptToken(OptimaContext.Instance.ConfigAccess.GetValue("KSeFTokenProdukcja"));
            }
            else //0-testowy, 1-demonstracyjny
            {
                token = DecryptToken(OptimaContext.Instance.ConfigAccess.GetValue("KSeFTokenDemo"));
            }

            return token;
        }


        /// <summary>
        /// Zapisuje token do pliku konfiguracyjnego.
        /// Zapisuje rwnie numer referencyjny tokena.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="referenceNumber"></param>
        public static void SaveTokenToConfig(string token, string referenceNumber)
        {
            int productionMode = OptimaContext.Instance.ConfigAccess.GetIntValue("KSeFTrybPracy");

            // The reference number is saved next to the token in the same mode's slot, under the
            // token's setting name with ReferenceNumber appended.
            if (productionMode == (int)TrybDzialaniaKSeFEnum.Produkcja)
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenProdukcja", EncryptToken(token));
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenProdukcjaReferenceNumber", referenceNumber);
            }
            else //0-testowy, 1-demonstracyjny
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenDemo", EncryptToken(token));
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenDemoReferenceNumber", referenceNumber);
            }
        }

        public static void SaveTokenProdukcjaToConfig(string token)
        {
            // A null or empty token clears the setting instead of being encrypted, and the cleared
            // setting later reads back as an empty token.
            if(string.IsNullOrEmpty(token))
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenProdukcja", "");
            }
            else
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenProdukcja", EncryptToken(token));
            }
        }

        /// <summary>
        /// Same rule as the production variant, applied to the demo slot.
        /// </summary>
        public static void SaveTokenDemoToConfig(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenDemo", "");
            }
            else
            {
                OptimaContext.Instance.ConfigAccess.SetValue("KSeFTokenDemo", EncryptToken(token));
            }
        }

        /// <summary>
        /// Compares plain text, because the stored value is decrypted first. A blank slot reads as
        /// "", so any non-empty or null new token counts as changed.
        /// </summary>
        public static bool IsTokenChanged(int productionMode, string newToken)
        {
            string encryptedOldProductionToken;
            if (productionMode == (int)TrybDzialaniaKSeFEnum.Produkcja)
            {
                encryptedOldProductionToken = OptimaContext.Instance.ConfigAccess.GetValue("KSeFTokenProdukcja");
            }
            else //0-testowy, 1-demonstracyjny
            {
                encryptedOldProductionToken = OptimaContext.Instance.ConfigAccess.GetValue("KSeFTokenDemo");
            }

            var oldToken = DecryptToken(encryptedOldProductionToken);
            return newToken != oldToken;
        }

        /// <summary>
        /// Zapisuje token do pliku konfiguracyjnego.
        /// </summary>
        /// <param name="token"></param>
        public static void SaveTokenToConfig_KSeF2(string token)
        {
            int productionMode = OptimaContext.Instance.ConfigAccess.GetIntValue("KSeFTrybPracy");

            // Checking the table first turns an unexpected KSeFTrybPracy value into an
            // InvalidOperationException that names the value, instead of a KeyNotFoundException.
            if (!ksef2ConfigVariables.ContainsKey(productionMode))
            {
                throw new InvalidOperationException($"Niepoprawna wartość zmiennej konfiguracyjnej KSeFTrybPracy={productionMode}");
            }

            var variableName = ksef2ConfigVariables[productionMode];

            OptimaContext.Instance.ConfigAccess.SetValue(variableName, EncryptToken(token));
        }

        /// <summary>
        /// Odczytuje odszyfrowany token z pliku konfiguracyjnego
        /// </summary>
        /// <returns></returns>
        public static string ReadTokenFromConfig_KSeF2()
        {
            // Odczyt z pliku konfiguracyjnego
            int productionMode = OptimaContext.Instance.ConfigAccess.GetIntValue("KSeFTrybPracy");

            // Uses the same guard as the save side, so reads and writes agree on which setting
            // each mode uses.
            if (!ksef2ConfigVariables.ContainsKey(productionMode))
            {
                throw new InvalidOperationException($"Niepoprawna wartość zmiennej konfiguracyjnej KSeFTrybPracy={productionMode}");
            }

            var variableName = ksef2ConfigVariables[productionMode];

            string token = DecryptToken(OptimaContext.Instance.ConfigAccess.GetValue(variableName));

            return token;
        }
    }
}
