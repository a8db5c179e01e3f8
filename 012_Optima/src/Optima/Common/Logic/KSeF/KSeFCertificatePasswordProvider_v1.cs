/*
 * Resolves a KSeF certificate password synchronously on the calling thread and returns it as an
 * already completed task. It tries the per-user store by thumbprint, then the static Password
 * field, then the parameterless static callback. The static Password is cleared after every call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using Optima.Core.KSeF.Authentication;

namespace Optima.Common.Logic.KSeF;

public class KSeFCertificatePasswordProvider_v1 : IKSeFCertificatePasswordProvider
{
    public delegate SecureString GiveMePasswordPleaceDelegate();

    public static GiveMePasswordPleaceDelegate? OnGiveMePasswordPleace;
    public static SecureString? Password;

    private readonly WindowsUserPasswordStore _passwordStore;
    public static SecureString GiveMePasswordPleace() => OnGiveMePasswordPleace?.Invoke() ?? new SecureString();

    public KSeFCertificatePasswordProvider_v1()
    {
        _passwordStore = new WindowsUserPasswordStore();
    }

    public Task<string?> GetKsefCertificatePassword(string thumbprint)
    {
        // The callback receives no thumbprint here, so it cannot tell which certificate is being
        // requested.
        var securePassword = _passwordStore.LoadSecureString(thumbprint) ?? Password ?? GiveMePasswordPleace();

        Password = null;

        return securePassword == null ? Task.FromResult<string?>(null) : Task.FromResult(ConvertToString(securePassword));
    }

    private static string? ConvertToString(SecureString? secureString)
    {
        if (secureString == null)
        {
            return null;
        }

        // The SecureString is copied into an unmanaged BSTR and read into a managed string. The
        // BSTR is then zeroed and freed in finally, even if reading fails. If the copy itself
        // throws, the pointer stays IntPtr.Zero and nothing is freed.
        var unmanagedString = IntPtr.Zero;
        try
        {
            unmanagedString = Marshal.SecureStringToBSTR(secureString);
            return Marshal.PtrToStringBSTR(unmanagedString);
        }
        finally
        {
            if (unmanagedString != IntPtr.Zero)
            {
                Marshal.ZeroFreeBSTR(unmanagedString);
            }
        }
    }
}
