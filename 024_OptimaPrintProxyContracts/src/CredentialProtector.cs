/*
 * Seals a password with Windows DPAPI in current-user scope and unseals it again, using UTF-16
 * text and zeroing each plaintext byte buffer once the DPAPI call returns or throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Optima.PrintProxy.Contracts
{
    /// <summary>
    /// DPAPI (CurrentUser scope) helper used by both the caller (to seal the
    /// password on the way out) and the proxy (to unseal it on the way in),
    /// so the wire format and entropy must agree.
    /// </summary>
    public static class CredentialProtector
    {
        /// <summary>
        /// Both calls pass these bytes as extra entropy; a blob sealed with one entropy value will
        /// not unseal with another, so sender and receiver must share this constant.
        /// </summary>
        private static readonly byte[] Entropy =
            Encoding.ASCII.GetBytes("CREDENTIAL-ENTROPY-PLACEHOLDER");

        public static byte[] Protect(string password)
        {
            if (string.IsNullOrEmpty(password))
                return null;

            byte[] clear = Encoding.Unicode.GetBytes(password);
            try
            {
                return ProtectedData.Protect(clear, Entropy, DataProtectionScope.CurrentUser);
            }
            finally
            {
                Array.Clear(clear, 0, clear.Length);
            }
        }

        public static string Unprotect(byte[] encrypted)
        {
            // Round trip for empty input: Protect("") gives null and Unprotect(null) gives an
            // empty string, never null.
            if (encrypted == null || encrypted.Length == 0)
                return string.Empty;

            byte[] clear = null;
            try
            {
                clear = ProtectedData.Unprotect(encrypted, Entropy, DataProtectionScope.CurrentUser);
                return Encoding.Unicode.GetString(clear);
            }
            finally
            {
                if (clear != null) Array.Clear(clear, 0, clear.Length);
            }
        }
    }
}
