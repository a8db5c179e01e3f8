/*
 * Stores one encrypted password file per user code in a folder under the roaming application data
 * directory. Encryption uses Windows DPAPI in current-user scope, with the UTF-8 bytes of the user
 * code as extra entropy. Save and Load handle the password as UTF-8, while SaveSecureString and
 * LoadSecureString handle UTF-16, so a file must be read back with the method pair that wrote it.
 * Plaintext buffers are zeroed in finally blocks. Files that fail to decrypt load as null, and
 * other failures are wrapped in store exceptions that carry the user code.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Optima.Common.Logic.ApiIntegration;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Base for save and load failures, keeping the user code alongside the underlying exception.
    /// </summary>
    public abstract class PasswordStoreException : Exception
    {
        private readonly string _userCode;

        public string UserCode => _userCode;

        protected PasswordStoreException(string message, string userCode, Exception innerException)
            : base(message, innerException)
        {
            _userCode = userCode;
        }
    }

    public class WindowsUserPasswordStore : IPasswordStore
    {
        private readonly string _directory;

        public WindowsUserPasswordStore()
        {
            // Only the path is built here; the folder is created on each save.
            _directory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Dalnerix",
                "Opt!ma");
        }

        private string FilePath(string userCode)
        {
            var invalid = Path.GetInvalidFileNameChars();
            // Drops characters not allowed in file names; for example the user code "AB:1" maps to
            // "AB1.bin". Codes differing only in such characters share a file, but their entropy
            // differs, so loading under the other code fails decryption and returns null.
            var safe = new string(userCode.Where(ch => !invalid.Contains(ch)).ToArray());
            return Path.Combine(_directory, safe + ".bin");
        }

        public void Save(string userCode, char[] password)
        {
            byte[] plainBytes = null;
            try
            {
                Directory.CreateDirectory(_directory);
                plainBytes = Encoding.UTF8.GetBytes(password);
                // The user code acts as entropy, so the ciphertext decrypts only for the same
                // Windows user and the same user code.
                var encrypted = ProtectedData.Protect(
                    plainBytes,
                    Encoding.UTF8.GetBytes(userCode),
                    DataProtectionScope.CurrentUser);
                File.WriteAllBytes(FilePath(userCode), encrypted);
            }
            catch (Exception ex)
            {
                throw new PasswordStoreSaveException(userCode, ex);
            }
            finally
            {
                if (plainBytes != null) Array.Clear(plainBytes, 0, plainBytes.Length);
            }
        }

        public char[] Load(string userCode)
        {
            var filePath = FilePath(userCode);
            // A missing file is reported as null, not as an exception.
            if (!File.Exists(filePath))
                return null;

            byte[] plainBytes = null;
            try
            {
                var encrypted = File.ReadAllBytes(filePath);
                plainBytes = ProtectedData.Unprotect(
                    encrypted,
                    Encoding.UTF8.GetBytes(userCode),
                    DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetChars(plainBytes);
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (Exception ex)
            {
                throw new PasswordStoreLoadException(userCode, ex);
            }
            finally
            {
                if (plainBytes != null) Array.Clear(plainBytes, 0, plainBytes.Length);
            }
        }

        public void Delete(string userCode)
        {
            var filePath = FilePath(userCode);
            if (File.Exists(filePath))
            {
                // Only IOException is swallowed. Other errors, such as access denied, propagate.
                try { File.Delete(filePath); }
                catch (IOException) { /* ignorujemy */ }
            }
        }

        public void SaveSecureString(string userCode, SecureString secure)
        {
            byte[] plainBytes = null;
            IntPtr bstr = IntPtr.Zero;
            try
            {
                Directory.CreateDirectory(_directory);
                bstr = Marshal.SecureStringToBSTR(secure);
                // BSTR content is UTF-16, two bytes per character; for example 8 characters give
                // 16 bytes copied.
                int byteLen = secure.Length * 2;
                plainBytes = new byte[byteLen];
                Marshal.Copy(bstr, plainBytes, 0, byteLen);
                var encrypted = ProtectedData.Protect(
                    plainBytes,
                    Encoding.UTF8.GetBytes(userCode),
                    DataProtectionScope.CurrentUser);
                File.WriteAllBytes(FilePath(userCode), encrypted);
            }
            catch (Exception ex)
            {
                throw new PasswordStoreSaveException(userCode, ex);
            }
            finally
            {
                if (plainBytes != null) Array.Clear(plainBytes, 0, plainBytes.Length);
                // Zeroes and frees the unmanaged BSTR copy of the secret.
                if (bstr != IntPtr.Zero) Marshal.ZeroFreeBSTR(bstr);
            }
        }

        public SecureString LoadSecureString(string userCode)
        {
            var filePath = FilePath(userCode);
            if (!File.Exists(filePath))
                return null;

            byte[] plainBytes = null;
            char[] chars = null;
            try
            {
                var encrypted = File.ReadAllBytes(filePath);
                plainBytes = ProtectedData.Unprotect(
                    encrypted,
                    Encoding.UTF8.GetBytes(userCode),
                    DataProtectionScope.CurrentUser);
                // Decodes UTF-16 to match the BSTR bytes written by SaveSecureString.
                chars = Encoding.Unicode.GetChars(plainBytes);

                var secure = new SecureString();
                foreach (var ch in chars)
                    secure.AppendChar(ch);
                // Marked read-only before return, so callers cannot append to it.
                secure.MakeReadOnly();
                return secure;
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (Exception ex)
            {
                throw new PasswordStoreLoadException(userCode, ex);
            }
            finally
            {
                if (chars != null) Array.Clear(chars, 0, chars.Length);
                if (plainBytes != null) Array.Clear(plainBytes, 0, plainBytes.Length);
            }
        }
    }
}
