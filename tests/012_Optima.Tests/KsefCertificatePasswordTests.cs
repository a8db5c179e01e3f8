/*
 * Saves a certificate password with WindowsUserPasswordStore under a unique thumbprint and checks
 * that the stored file holds no readable password. It runs a WinForms main window on its own STA
 * thread, then asks the DI-registered provider for the password from the test thread and expects
 * the saved text back. The window is closed and the entry deleted in finally.
 */
using System;
using System.IO;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.KSeF;
using Optima.Core.KSeF.Authentication;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// KSeF sign-in with a certificate: the certificate password the operator chose to remember is kept encrypted
    /// per certificate (WindowsUserPasswordStore), and the provider OptimaServices registers
    /// (AddKSeFCertificatePasswordProvider) hands it to a KSeF call made off the UI thread, through the main window,
    /// without asking the operator again.
    /// </summary>
    public class KsefCertificatePasswordTests
    {
        [Fact]
        public void RememberedPasswordIsStoredEncryptedAndGivenToAKsefCallFromABackgroundThread()
        {
            // A random upper-case thumbprint keeps the entry and its file apart from real
            // certificates.
            string thumbprint = "TEST" + Guid.NewGuid().ToString("N").ToUpperInvariant();
            var store = new WindowsUserPasswordStore();
            var secret = new SecureString();
            foreach (char c in "Hasło-do-certyfikatu1")
                secret.AppendChar(c);
            store.SaveSecureString(thumbprint, secret);

            // The store keeps one .bin file per thumbprint under the roaming application-data
            // folder, and the test builds that path to inspect it.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dalnerix", "Opt!ma", thumbprint + ".bin");
            Form mainWindow = null;
            var shown = new ManualResetEventSlim();
            // Application.Run needs a thread with its own message loop. Shown signals the test
            // once the window exists and can take invoked calls.
            var ui = new Thread(() =>
            {
                mainWindow = new Form();
                mainWindow.Shown += (s, e) => shown.Set();
                Application.Run(mainWindow);
            });
            // The apartment must be set to STA before Start for WinForms to run on this thread.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                Assert.True(File.Exists(file));
                // Decoding the file as UTF-16 and finding no part of the password shows it is not
                // stored as plain Unicode text.
                Assert.DoesNotContain("certyfikatu", System.Text.Encoding.Unicode.GetString(File.ReadAllBytes(file)));
                // An unknown thumbprint loads as null.
                Assert.Null(store.LoadSecureString(thumbprint + "X"));

                Assert.True(shown.Wait(TimeSpan.FromSeconds(20)));
                // The provider is resolved in a scope and called from the test thread, not the
                // window's thread.
                var services = new ServiceCollection().AddKSeFCertificatePasswordProvider().BuildServiceProvider();
                using (var scope = services.CreateScope())
                {
                    var provider = scope.ServiceProvider.GetRequiredService<IKSeFCertificatePasswordProvider>();
                    var password = provider.GetKsefCertificatePassword(thumbprint);
                    // The password comes back as a task, and waiting with a timeout keeps a
                    // missing answer from hanging the test.
                    Assert.True(password.Wait(TimeSpan.FromSeconds(20)));
                    Assert.Equal("Hasło-do-certyfikatu1", password.Result);
                }
            }
            finally
            {
                // Close is posted to the window's own thread with BeginInvoke, and mainWindow is
                // null if that thread never created the form. Join waits a bounded time before the
                // stored entry is deleted.
                mainWindow?.BeginInvoke(new Action(mainWindow.Close));
                ui.Join(TimeSpan.FromSeconds(20));
                store.Delete(thumbprint);
            }
        }
    }
}
