/*
 * Reads the current operator's KSeF credentials and derives from them the authentication method,
 * the certificate in use, its thumbprint, its expiry and whether a password is stored. Most
 * helpers open their own session through OptimaContext, load the operator and read one or two
 * fields, so each call sees the operator data at that moment. In the code, method 1 leads to
 * certificate bytes stored on the operator and method 2 to a stored thumbprint and expiry date.
 * Method 3 counts as configured only with a stored token. Password checks query a
 * WindowsUserPasswordStore keyed by the chosen thumbprint, and a few helpers query CDN.Operatorzy
 * or CDN.KSeFTokens directly by operator id.
 */
namespace Optima.Common.Logic.KSeF
{
    using CDNBase;
    using CDNHeal;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data.OleDb;
	using System.Data.SqlClient;
	using System.IO;
	using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;

    public class KSeFCredencialHelper
    {
        // Odczytanie preferowanej metody uwierzytelniania KSeF.
        public static int AuthenticationMethod()
        {
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);
            // Returns the raw stored value. Unlike ReadConnectionParams, it does not replace
            // values outside 1 to 3, so Thumbprint and CertificateValidTo receive them and take
            // their default branch.
            return theOperator.KSeFAuthenticationMethod;
        }

        // Sprawdza czy wprowadzono hasło klucza prywatnego dla preferowanego certyfikatu dostępowego.
        public static bool IsPassword()
        {
            var vault = new WindowsUserPasswordStore();
            string thumbprint = Thumbprint();

            // The thumbprint goes to the vault even when Thumbprint() returned empty;
            // PasswordExists returns false for that case before reaching the vault.
            var pwd = vault.LoadSecureString(thumbprint);

            return pwd != null;
        }

        // Sprawdza ważność przypisanego operatorowi certyfikatu KSeF.
        public bool IsValid()
        {
            // An instance method, unlike the rest of the class.
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);
            
            var cert = theOperator.KSeFCertificate;
            
            // Two checks must both pass: the stored KSeFCertificateValidTo and the parsed
            // certificate's NotAfter must both lie in the future. For example, a stored date a
            // month ahead with a certificate whose NotAfter was yesterday gives false.
            if (cert == null || theOperator.KSeFCertificateValidTo <= DateTime.Now)
            {
                return false;
            }
            
            var kSeFCertificate = new X509Certificate2((byte[])cert);
            return kSeFCertificate.NotAfter > DateTime.Now;
        }

        // Zwraca certyfikat KSeF.
        public static X509Certificate2 GetKSeFCertificate()
        {
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);
            
            // There is no expiry check here, so an expired certificate is still returned;
            // KSeFCertificateValidTo and KSeFCertificateCredentialsIsOK compare its NotAfter
            // themselves.
            if (theOperator.KSeFCertificate == null)
            {
                return null;
            }
            
            return new X509Certificate2((byte[])theOperator.KSeFCertificate);
        }

        // Zwraca datę ważności certyfikatu KSeF.
        public static DateTime KSeFCertificateValidTo()
        {
            X509Certificate2 kSeFCertificate = GetKSeFCertificate();
            if (kSeFCertificate == null)
            {
                // Thrown only when the operator has no certificate bytes; an expired certificate
                // still returns its NotAfter.
                throw new InvalidOperationException("Nie podano certyfikatu KSeF lub certyfikat utracił ważność.");
            }
            return kSeFCertificate.NotAfter;
        }

        // Zwraca datę ważności certyfikatu KSeF zapisanego w pliku.
        public static DateTime KSeFCertificateValidTo(string fileName)
        {
            // File.ReadAllBytes throws for a missing file, so unlike KSeFThumbprint(string) this
            // overload has no fallback to the operator's certificate.
            X509Certificate2 cer = new X509Certificate2(File.ReadAllBytes(fileName));
            return cer.NotAfter;
        }

        // Wczytuje certyfikat z magazynu certyfikatów bieżącego użytkownika.
        public static X509Certificate2 LoadFromStore(string thumbprint)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                // validOnly false also matches expired or untrusted certificates. With several
                // matches the first is returned; with none, null.
                var col = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, validOnly: false);
                return col.Count > 0 ? col[0] : null;
            }
        }

        // Zwraca datę ważności certyfikatu kwalifikowanego.
        public static DateTime QualifiedCertificateValidTo()
        {
            return QualifiedCertificateValidTo(Thumbprint());
        }

        // Zwraca datę ważności certyfikatu kwalifikowanego o podanym skrócie.
        public static DateTime QualifiedCertificateValidTo(string thumbprint)
        {
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);

            // Exact, case-sensitive comparison, so a thumbprint that differs only in case or
            // spacing falls through to MinValue.
            if (theOperator.KSeFCertificateThumbprint == thumbprint)
            {
                return theOperator.KSeFCertificateValidTo;
            }

            // DateTime.MinValue lies before any current time, so
            // QualifiedCertificateCredentialsIsOK treats a mismatch as expired.
            return DateTime.MinValue;
        }

        // Zwraca datę ważności preferowanego certyfikatu dostępowego do KSeF.
        public static DateTime CertificateValidTo()
        {
            var method = AuthenticationMethod();
            // Case 1 reads the stored certificate's NotAfter and throws when no bytes are stored.
            // Case 2 reads the date saved with the qualified thumbprint. Any other value,
            // including 3 and values such as 0, throws.
            switch (method)
            {
                case 1:
                    return KSeFCertificateValidTo();
                case 2:
                    return QualifiedCertificateValidTo();
                default:
                    throw new InvalidOperationException(
                        "Dla metody autoryzacji Token nie można pobrać daty ważności certyfikatu.");
            }
        }

        // Ustala skrót certyfikatu KSeF.
        public static string KSeFThumbprint(byte[] certData)
        {
            // Invalid bytes make the X509Certificate2 constructor throw rather than produce an
            // empty thumbprint.
            return new X509Certificate2(certData)?.Thumbprint ?? "";
        }

        // Ustala skrót certyfikatu KSeF z pliku lub z danych operatora.
        public static string KSeFThumbprint(string fileName)
        {
            // An empty or non-existent file name falls back to the operator's stored certificate,
            // or to an empty string when none is stored. Thumbprint() relies on this by passing an
            // empty name.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                return new X509Certificate2(fileName)?.Thumbprint ?? "";
            }
            else
            {
                return GetKSeFCertificate()?.Thumbprint ?? "";
            }
        }

        // Ustala skrót certyfikatu kwalifikowanego.
        public static string QualifiedCertificateThumbprint()
        {
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);
            // A null value in the operator record becomes an empty string, which PasswordExists
            // and QualifiedCertificateCredentialsIsOK treat as not configured.
            return theOperator.KSeFCertificateThumbprint ?? string.Empty;
        }

        // Ustala skrót preferowanego certyfikatu dostępowego.
        public static string Thumbprint()
        {
            var authenticationMethod = AuthenticationMethod();
            // For example, method 3 or 0 returns an empty string, so PasswordExists answers false
            // without reading the vault.
            switch (authenticationMethod)
            {
                case 1:
                    {
                        return KSeFThumbprint("");
                    }
                case 2:
                    {
                        return QualifiedCertificateThumbprint();
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        #region Miejsce na poprawki

        public static void ReadConnectionParams(ref int authenticationMethod, ref string qualifiedCertificateThumbprint)
        {
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);

            // Both values are written back through ref. A method outside 1, 2 and 3, for example
            // 0, is replaced by 1, and a null thumbprint by an empty string.
            authenticationMethod = theOperator.KSeFAuthenticationMethod;
            qualifiedCertificateThumbprint = theOperator.KSeFCertificateThumbprint ?? string.Empty;

            if (!new[] { 1, 2, 3 }.Contains(authenticationMethod))
            {
                authenticationMethod = 1;
            }
        }

        public static bool OperatorHasKsefPermissions(int operatorId)
        {
            // A parameterized query by operator id; any non-zero column value counts as
            // permission.
            int hasKsef = OptimaContext.Instance.Data.SqlUtils.GetSqlInt(@"SELECT Ope_WysylanieFakturDoKSeF FROM CDN.Operatorzy WHERE Ope_OpeID = @operatorId", true, new SqlParameter("@operatorId", operatorId));
            return hasKsef != 0;
        }

        public static bool IsConfigureAuthenticateMethodForOperator(int operatorId)
        {
            var method = OptimaContext.Instance.Data.SqlUtils.GetSqlInt(@"SELECT Ope_KSeFAuthenticationMethod FROM CDN.Operatorzy WHERE Ope_OpeID = @operatorId", true, new SqlParameter("@operatorId", operatorId));
            // Takes the newest row, by highest KFT_KFTId, among the type 3 tokens of this
            // operator; the method and the token are read in separate queries.
            var token = OptimaContext.Instance.Data.SqlUtils.GetSqlString(@"SELECT TOP 1 KFT_Token 
                FROM CDN.KSeFTokens
                WHERE KFT_Type = @type AND KFT_OpeId = @operatorId
                ORDER BY KFT_KFTId DESC",
                false,
                new SqlParameter("@type", 3),
                new SqlParameter("@operatorId", operatorId) );

            return IsConfigureAuthenticateMethod(method, token);
        }

        public static bool IsConfigureAuthenticateMethod(int authenticationMethod, string token)
        {
            var method = authenticationMethod;
            // Methods 1 and 2 pass regardless of the token, and 3 needs a non-empty one. For
            // example, (3, "") gives false, (2, null) gives true and (0, "abc") gives false.
            return new[] { 1, 2 }.Contains(method) || (method == 3 && !string.IsNullOrEmpty(token));
        }

        public static bool PasswordExists()
        {
            var thumbprint = Thumbprint();

            if (string.IsNullOrEmpty(thumbprint))
            {
                return false;
            }

            var vault = new WindowsUserPasswordStore();
            return vault.LoadSecureString(thumbprint) != null;
        }

        /// <summary>
        /// Every check must pass: certificate bytes, key bytes, a parsable certificate and a
        /// NotAfter not before now.
        /// </summary>
        public static bool KSeFCertificateCredentialsIsOK()
        {
            var session = OptimaContext.Instance.OptimaAccess.CreateSession();
            var theOperator = OptimaContext.Instance.LoginData.GetOperator(session);

            if (theOperator.KSeFCertificate == null)
            {
                return false;
            }

            if (theOperator.KSeFCertificateKey == null)
            {
                return false;
            }

            // GetKSeFCertificate and KSeFCertificateValidTo each open another session and load the
            // operator again, so this method reads the operator three times.
            if (KSeFCredencialHelper.GetKSeFCertificate() == null)
            {
                return false;
            }

            // Uses <, so a certificate expiring at the very moment of the check still passes.
            if (KSeFCredencialHelper.KSeFCertificateValidTo() < DateTime.Now)
            {
                return false;
            }

            return true;
        }

        public static bool QualifiedCertificateCredentialsIsOK()
        {
            // Relies only on the stored thumbprint and date; the certificate itself is neither
            // loaded nor looked up in the store.
            var thumbprint = QualifiedCertificateThumbprint();

            if (string.IsNullOrEmpty(thumbprint))
            {
                return false;
            }

            // >= lets a stored date equal to the current time still count as valid.
            if (KSeFCredencialHelper.QualifiedCertificateValidTo(thumbprint) >= DateTime.Now)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Zbędne

        public static string NormalizeThumbprint(string tp)
        {
            // Removes spaces and the U+200E and U+200F direction marks, trims, and upper-cases
            // with invariant rules. For example, "ab 12 cd" becomes "AB12CD", and a null input
            // returns null.
            return tp?.Replace(" ", "").Replace("\u200E", "").Replace("\u200F", "").Trim().ToUpperInvariant();
        }
        #endregion

    }
}
