/*
 * Supplies the password for a KSeF certificate identified by its thumbprint, running the lookup on
 * the Windows Forms UI thread. GetKsefCertificatePassword runs the lookup inline when it is
 * already on that thread with a message loop. Otherwise it marshals the lookup to the first open
 * form and completes a task from there. The lookup tries the per-user password store, then the
 * static Password field, then the static callback, and it clears Password after each lookup.
 */
using System;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using Optima.Core.KSeF.Authentication;

namespace Optima.Common.Logic.KSeF;

public class KSeFCertificatePasswordProvider : IKSeFCertificatePasswordProvider
{
    public delegate SecureString GiveMePasswordPleaceDelegate(string thumbprint);

    /// <summary>
    /// These static hooks are shared by every instance. Password is a one-shot value consumed by
    /// the next lookup, and the callback is the last resort for asking for the password.
    /// </summary>
    public static GiveMePasswordPleaceDelegate? OnGiveMePasswordPleace;
    public static SecureString? Password;

    private readonly IPasswordStore _passwordStore;

    public KSeFCertificatePasswordProvider()
    {
        _passwordStore = new WindowsUserPasswordStore();
    }

    /// <summary>
    /// Returns an empty SecureString when no callback is set or the callback returns null, so this
    /// fallback never yields null.
    /// </summary>
    public static SecureString GiveMePasswordPleace(string thumbprint)
        => OnGiveMePasswordPleace?.Invoke(thumbprint) ?? new SecureString();

    public Task<string?> GetKsefCertificatePassword(string thumbprint)
    {
        // Both checks must hold for the synchronous path. A message loop running on a worker
        // thread still goes through BeginInvoke.
        if (System.Windows.Forms.Application.MessageLoop && IsMainThread())
        {
            return Task.FromResult(RunPasswordDialog(thumbprint));
        }

        // W przypadku wywołania z innego miejsca
        var tcs = new TaskCompletionSource<string?>();

        // The first open form is treated as the main window and used as the marshalling target.
        var mainForm = System.Windows.Forms.Application.OpenForms.Count > 0
            ? System.Windows.Forms.Application.OpenForms[0]
            : null;
        if (mainForm == null)
        {
            throw new InvalidOperationException("Brak głównego okna aplikacji - nie można wyświetlić dialogu.");
        }

        // The dialog runs asynchronously on the UI thread, and any exception is forwarded into the
        // task rather than being lost on that thread.
        mainForm.BeginInvoke(new Action(() =>
        {
            try
            {
                var result = RunPasswordDialog(thumbprint);
                tcs.SetResult(result);
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
        }));

        return tcs.Task;
    }

    private string? RunPasswordDialog(string thumbprint)
    {
        // The store is tried first, then the one-shot static value, then the callback. The first
        // non-null result wins, so a stored password takes precedence over Password.
        var securePassword = _passwordStore.LoadSecureString(thumbprint) ?? Password ?? GiveMePasswordPleace(thumbprint);

        // Password is cleared even when the store supplied the result, so a preset Password is
        // used for at most one lookup.
        Password = null;

        return securePassword == null ? null : ConvertToString(securePassword);
    }

    private bool IsMainThread()
    {
        if (System.Windows.Forms.Application.OpenForms.Count == 0)
        {
            // Nie ma głównego okna, a wątek nie jest głównym wątkiem gui
            return false;
        }
        // mainForm nie wymaga invoke, więc jesteśmy w wątku GUI
        return !System.Windows.Forms.Application.OpenForms[0].InvokeRequired;
    }

    private string ConvertToString(SecureString secureString)
    {
        // NetworkCredential exposes the SecureString contents as a plain string.
        return new NetworkCredential(string.Empty, secureString).Password;
    }
}
