/*
 * Checks whether a password opens an encrypted offline-certificate private key by calling a
 * decryption method found by reflection in the KSeFConnector2 assembly, so no compile-time
 * reference to that assembly is needed. ValidatePassword checks its inputs, resolves the method
 * through ResolveDecryptPrivateKey on each call, and turns the outcome of the call into an
 * OfflineCertPasswordResult. Failure to find the assembly, type or method yields CannotValidate
 * rather than an error.
 */
using System;
using System.Reflection;

namespace Optima.Common.Logic.KSeF
{
    public static class KSeFOfflineCertificateValidator
    {
        public static OfflineCertPasswordResult ValidatePassword(
            byte[] encryptedPrivateKey, string password)
        {
            if (string.IsNullOrEmpty(password))
                return OfflineCertPasswordResult.EmptyPassword;
            if (encryptedPrivateKey == null || encryptedPrivateKey.Length == 0)
                return OfflineCertPasswordResult.CannotValidate;

            MethodInfo decrypt = ResolveDecryptPrivateKey();
            if (decrypt == null)
                return OfflineCertPasswordResult.CannotValidate;

            try
            {
                // The key bytes are passed as Base64 text because the resolved method takes two
                // strings, and success means only that the call returned without throwing.
                string base64 = Convert.ToBase64String(encryptedPrivateKey);
                decrypt.Invoke(null, new object[] { base64, password });
                return OfflineCertPasswordResult.Ok;
            }
            catch (TargetInvocationException ex) when (ex.InnerException is ArgumentException)
            {
                // An ArgumentException thrown inside the decrypt method is reported as
                // EmptyPassword, while any other failure, including a wrong password, is reported
                // as InvalidPassword.
                return OfflineCertPasswordResult.EmptyPassword;
            }
            catch (Exception)
            {
                return OfflineCertPasswordResult.InvalidPassword;
            }
        }

        private static MethodInfo ResolveDecryptPrivateKey()
        {
            try
            {
                Assembly asm = null;
                // An already loaded copy of the assembly is preferred, and Assembly.Load is tried
                // only if none is found. A load failure lands in the catch and returns null.
                foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (loaded.GetName().Name == "KSeFConnector2")
                    {
                        asm = loaded;
                        break;
                    }
                }
                if (asm == null)
                    asm = Assembly.Load("KSeFConnector2");

                Type type = asm.GetType("KSeFConnector.Services.CryptographyService");
                if (type == null)
                    return null;
                // Only a static method taking exactly (string, string) matches, whether public or
                // not.
                return type.GetMethod(
                    "DecryptPrivateKey",
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static,
                    null,
                    new Type[] { typeof(string), typeof(string) },
                    null);
            }
            catch
            {
                return null;
            }
        }
    }
}
