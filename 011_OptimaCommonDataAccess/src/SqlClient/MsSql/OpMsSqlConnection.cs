/*
 * Wraps a SqlConnection in the shared connection type and adds session setup and credential reuse.
 * Open calls the base open, tags any SqlException with an extra data entry and rethrows it, and
 * then runs a fixed batch of SET options on the session. Credentials set through the Credential
 * property become SqlCredential objects. These are cached in a static dictionary keyed by a
 * SHA-256 hash of user and password, so equal logins share one object. ClearAllPools empties that
 * cache together with the SqlClient pools.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SqlClient.MsSql
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Localizable(false)]
    public class OpMsSqlConnection : OpDbConnection
    {
        /// <summary>
        /// Run after every successful Open, so each session, including one taken from the pool,
        /// starts with these options.
        /// </summary>
        private static readonly string BaseDBConnectionSettings =
        @"SET ANSI_NULLS ON; SET ANSI_PADDING ON; SET ANSI_WARNINGS ON; SET ARITHABORT ON; SET CONCAT_NULL_YIELDS_NULL ON; SET QUOTED_IDENTIFIER ON; SET NUMERIC_ROUNDABORT OFF";

        /// <summary>
        /// Shared by all instances. Keys come only from ComputeCredentialKey, so they are Base64
        /// hashes rather than plain passwords.
        /// </summary>
        private static readonly ConcurrentDictionary<string, SqlCredential> CredentialCache =
            new ConcurrentDictionary<string, SqlCredential>();
        
        public OpMsSqlConnection() : base(new SqlConnection())
        {
        }

        protected internal new SqlConnection InnerConnection => (SqlConnection)base.InnerConnection;

        #region Overrides of OpDbConnection

        protected override OpDbCommand CreateCommandCore()
        {
            return new OpMsSqlCommand(InnerConnection.CreateCommand());
        }

        public override string ServerName => InnerConnection.DataSource;

        public static void ClearAllPools()
        {
            SqlConnection.ClearAllPools();
            OpMsSqlConnection.CredentialCache.Clear();
        }

        /// <summary>
        /// Reading returns a new OpDbCredential, with an empty user and password when none is set.
        /// Setting needs a non-null value and replaces null parts with empty strings before the
        /// cache lookup.
        /// </summary>
        public override OpDbCredential Credential
        {
            get
            {
                return new OpDbCredential(InnerConnection.Credential?.UserId ?? string.Empty,
                    InnerConnection.Credential?.Password ?? string.Empty.ToSecureString());
            }
            set
            {
                InnerConnection.Credential = GetOrCreateCredential(value.UserId ?? string.Empty, value.Password ?? string.Empty.ToSecureString());
            }
        }

        public override void Open()
        {
            try
            {
                base.Open();
            }
            catch (SqlException ex)
            {
                ex.Data["UnableToOpenConnectionMessage"] = "UnableToOpenConnectionMessage";
                throw;
            }
            // Reached only when opening succeeded, since a failure is rethrown above.
            ExecuteBaseDBConnectionSettings();
        }
        #endregion

        /// <summary>
        /// Lets this wrapper be passed wherever a SqlConnection is expected by handing over the
        /// inner connection.
        /// </summary>
        public static implicit operator SqlConnection(OpMsSqlConnection connection)
        {
            return connection.InnerConnection;
        }

        private void ExecuteBaseDBConnectionSettings()
        {
            var sqlCommand = InnerConnection.CreateCommand();
            sqlCommand.CommandText = BaseDBConnectionSettings;
            sqlCommand.ExecuteNonQuery();
        }

        private static SqlCredential GetOrCreateCredential(string userId, SecureString password)
        {
            var key = ComputeCredentialKey(userId, password);
            return CredentialCache.GetOrAdd(key, _ => new SqlCredential(userId, password));
        }

        /// <summary>
        /// Hashes the UTF-8 user ID bytes followed by the UTF-16 password bytes, which are copied
        /// from unmanaged memory at two bytes per character. The plaintext arrays are cleared after
        /// hashing, and the unmanaged copy is zeroed and freed in finally, even when an error
        /// occurs.
        /// </summary>
        private static string ComputeCredentialKey(string userId, SecureString password)
        {
            IntPtr unmanaged = IntPtr.Zero;
            try
            {
                unmanaged = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(password);
                using (var sha256 = SHA256.Create())
                {
                    var userIdBytes = Encoding.UTF8.GetBytes(userId ?? string.Empty);
                    var passwordByteLength = password.Length * 2; // UTF-16
                    var passwordBytes = new byte[passwordByteLength];
                    System.Runtime.InteropServices.Marshal.Copy(unmanaged, passwordBytes, 0, passwordByteLength);
                    var combined = new byte[userIdBytes.Length + passwordBytes.Length];
                    Buffer.BlockCopy(userIdBytes, 0, combined, 0, userIdBytes.Length);
                    Buffer.BlockCopy(passwordBytes, 0, combined, userIdBytes.Length, passwordBytes.Length);
                    var hash = sha256.ComputeHash(combined);
                    Array.Clear(passwordBytes, 0, passwordBytes.Length);
                    Array.Clear(combined, 0, combined.Length);
                    return Convert.ToBase64String(hash);
                }
            }
            finally
            {
                if (unmanaged != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanaged);
                }
            }
        }
    }
}
