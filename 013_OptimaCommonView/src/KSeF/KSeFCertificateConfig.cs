using System;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Optima.Common.Logic.Certificates;
using Optima.Common.Logic.KSeF;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Common;
using System.Linq;
using CDNBase;
using CDNHeal;
using Optima.Common.Logic;

namespace Optima.Common.View.KSeF
{
    /// <summary>
    /// Walks the operator through the sign-in setup for the e-invoicing system.
    /// AuthenticationMethod 1 means a certificate file with key and password, 2 a qualified
    /// certificate from the store, and 3 a token. Each dialog that is confirmed is saved to the
    /// operator's record at once, so cancelling a later dialog keeps what earlier ones saved.
    /// </summary>
    public class KSeFCertificateConfig
    {
        private readonly IViewFactory viewFactory;
        private bool forceFullConfiguration;

        private bool showAuthenticationView;
        private bool showKSeFCertificateView;
        private bool showQualifiedCertificateView;
        private bool showKSeFCertificatePasswordView;

        private int AuthenticationMethod;
        private string Token;
        private string KSeFFileName;
        private string KSeFKeyName;
        private DateTime? QualifiedCertificateValidTo;
        private System.Security.SecureString KSeFCertificatepassword;
        private string QualifiedCertificateThumbprint;
        private bool SavePasswordSelected;

        public KSeFCertificateConfig(IViewFactory _viewFactory, bool _forceFullConfiguration)
        {
            viewFactory = _viewFactory;
            forceFullConfiguration = _forceFullConfiguration;

            showAuthenticationView = showAuthenticationView =
            showKSeFCertificatePasswordView =
            showQualifiedCertificateView = false;

            // Loads the method and the qualified certificate thumbprint already saved for the
            // operator, so the Show* checks start from the current setup.
            KSeFCredencialHelper.ReadConnectionParams(ref AuthenticationMethod, ref QualifiedCertificateThumbprint);

            KSeFFileName = String.Empty;
            KSeFKeyName = String.Empty;
            KSeFCertificatepassword = null;
            SavePasswordSelected = false;
        }

        /// <summary>
        /// <para>Pokazuje kolejno okna konfiguracji połączenia z KSeF:</para>
        /// <para> 1) Configuracja metody uwierzytelnienia</para>
        /// <para> 1.1) Jeżeli nie wybrano metody uwierzytelnienia lub wybrano metode 'token'</para>
        /// <para>      i nie jest ustawiony parametr token pokazane zostanie okno konfiguracji 'tokena'</para>
        /// <para> 2) Konfiguracja dostępu do klucz certyfikatu i hasła do certyfikatu</para>
        /// <para>    Jeżeli nie wybrano certyfikatu KSeF lub pliki certyfikatu nie istnieją,</para>
        /// <para>    zostanie pokazane okno - wyboru certyfikatu KSeF i hasła</para>
        /// <para> 3) Konfiguracja certyfikatu kwalifikowanego i hasła do certyfikatu</para>
        /// <para>    Jeżeli nie wybrano certyfikatu KSeF lub nie istnieje w systemie</para>
        /// <para>    zostanie pokazane okno - wyboru certyfikatu</para>
        /// </summary>
        public async Task Show()
        {
            // A forced run clears the refresh tokens first, so the closing test has to sign in
            // again instead of reusing a cached session.
            if (forceFullConfiguration)
                await InitializeKSeFSessionCache();

            // Without forcing, a working connection ends the run and no dialog is shown.
            if (!forceFullConfiguration && await ConnectionIsOK())
                return;

            showAuthenticationView = showAuthenticationView =
            showKSeFCertificatePasswordView =
            showQualifiedCertificateView = false;
            SavePasswordSelected = false;

            // The token is read once per run, and only for method 3. Any other method gives an
            // empty string, which makes the token dialog treat the token as not set.
            Token = await GetToken();

            // Each step returns without testing the connection when its dialog is cancelled. Steps
            // saved before that stay saved.
            if (ShowAuthenticationView())
            {
                if (!OpenKSeFAuthenticationMethodView())
                    return;
                await SaveConfiguration();
            }

            if (ShowKSeFCertificateView())
            {
                if (!OpenKSeFCertificateView())
                    return;
                await SaveConfiguration();
            }

            if (ShowQualifiedCertificateView())
            {
                if (!OpenQualifiedCertificateView())
                    return;
                await SaveConfiguration();
            }

            // Passes error: true, unlike ConnectionIsOK, so this final check runs as the reported
            // test of the new settings.
            await TestConnection();
        }

        /// <summary>
        /// Zapis wybranych w oknach ustawień konfiguracji
        /// </summary>
        private async Task SaveConfiguration()
        {
            // The token is stored before the method is saved, because the client is reset after
            // the method is saved and the next sign-in needs the token in place.
            if (showAuthenticationView)
                await PrepareToken();

            if (showAuthenticationView)
            {
                showAuthenticationView = false;
                SaveAuthenticationMethod();
                await KSeFAuthenticationService.ResetClient();
            }

            if (showKSeFCertificateView)
            {
                showKSeFCertificateView = false;
                SaveKSeFCertificate();
                await KSeFAuthenticationService.ResetClient();
                // An empty thumbprint makes SaveKSeFCertificatePassword resolve it through
                // KSeFCredencialHelper.Thumbprint(), so this call comes after the certificate has
                // been written.
                SaveKSeFCertificatePassword("");
            }

            if (showQualifiedCertificateView)
            {
                showQualifiedCertificateView = false;
                SaveCertificateInStore();
                await KSeFAuthenticationService.ResetClient();
            }

            if (showKSeFCertificatePasswordView)
                SaveKSeFCertificatePassword("");
        }

        /// <summary>
        /// Pokazuje okno edycji konfiguracji
        /// </summary>
        private bool OpenKSeFAuthenticationMethodView()
        {
            bool saved = false;
            using (IPresentableView kseFAuthenticationView = viewFactory.CreateView(ViewId.KSeFAuthenticationMetod) as IPresentableView)
            {
                IKSeFAuthenticationMethodView view = kseFAuthenticationView as IKSeFAuthenticationMethodView;
                // When a token already exists, the dialog shows a masked placeholder. Token is
                // replaced only if the operator cleared that placeholder and typed a new one.
                view.UseFakeValue = !String.IsNullOrEmpty(Token);
                view.AuthenticationMethod = AuthenticationMethod;

                showAuthenticationView = saved = kseFAuthenticationView.ShowDialog() == ViewResult.OK;
                if (saved)
                {
                    AuthenticationMethod = view.AuthenticationMethod;

                    if (!view.UseFakeValue)
                        Token = view.Token;
                }
            }
            return saved;
        }

        /// <summary>
        /// Pokazuje okno edycji konfiguracji
        /// </summary>
        private bool OpenKSeFCertificateView()
        {
            bool saved = false;
            using (IPresentableView kseFConfigView = viewFactory.CreateView(ViewId.KSeFKSeFCertificate) as IPresentableView)
            {
                IKSeFCerificateView view = kseFConfigView as IKSeFCerificateView;
                // A stored password is shown masked. Keeping the mask leaves
                // KSeFCertificatepassword null, so SaveConfiguration does not touch the stored
                // password.
                view.UseFakeValue = PasswordExists();

                showKSeFCertificateView = saved = kseFConfigView.ShowDialog() == ViewResult.OK;
                if (saved)
                {
                    KSeFFileName = view.CrtFileName;
                    KSeFKeyName = view.KeyFileName;
                    if (!view.UseFakeValue) // w przeciwnym wypadku - hasło z magazynu
                    {
                        // The provider gets the password right away, so the connection test at the
                        // end can use it even when the operator chose not to save it.
                        KSeFCertificatePasswordProvider.Password = view.Password;
                        KSeFCertificatepassword = view.Password;
                        SavePasswordSelected = view.SavePassword;
                    }
                    else
                    {
                        KSeFCertificatepassword = null;
                    }
                }
            }
            return saved;
        }

        private bool OpenQualifiedCertificateView()
        {
            var selHelper = new CertificateSelectionHelper(viewFactory);
            SigningCertificate certificate = null;

            // The selection dialog runs through the main thread invoker. The captured certificate
            // is read after Invoke returns, so this relies on Invoke running the action before it
            // returns.
            OptimaContext.Instance.MainThreadInvoker.Invoke(new Action(() =>
            {
                certificate = selHelper.SelectCertificate(
                    "Wybór certyfikatu",
                    "Wybór certyfikatu",
                    "Wybór certyfikatu");
            }));

            bool saved = false;
            // A null certificate means the selection was cancelled. The thumbprint and expiry date
            // then keep their earlier values.
            if (certificate != null)
            {
                saved = true;

                showQualifiedCertificateView = true;
                QualifiedCertificateThumbprint = certificate.Thumbprint;
                QualifiedCertificateValidTo = certificate.ExpirationDate;
            }

            return saved;
        }

        private bool OpenKSeFCertificatePasswordView()
        {
            bool saved = false;
            using (IPresentableView kseFConfigView = viewFactory.CreateView(ViewId.KSeFKSeFCertificatePassword) as IPresentableView)
            {
                IKSeFCerificatePasswordView view = kseFConfigView as IKSeFCerificatePasswordView;
                view.UseFakeValue = PasswordExists();

                saved = kseFConfigView.ShowDialog() == ViewResult.OK;
                if (saved)
                {
                    if (!view.UseFakeValue) // w przeciwnym wypadku - hasło z magazynu
                    {
                        KSeFCertificatePasswordProvider.Password = view.Password;

                        showKSeFCertificatePasswordView = true;
                        KSeFCertificatepassword = view.Password;
                        SavePasswordSelected = view.SavePassword;
                    }
                    else
                    {
                        KSeFCertificatepassword = null;
                    }
                }
            }
            return saved;
        }

        /// <summary>
        /// Metoda wywoływane przez KSeFCertificatePasswordProvider.OnGiveMePasswordPleace
        /// </summary>
        /// <param name="thumbprint">Odcisk certyfikatu</param>
        /// <returns>Securestring - hasło do certyfikatu KSeF</returns>
        public SecureString GetKSeFCerificatePassword(string thumbprint)
        {
            // Cleared first, so a cancelled dialog returns null instead of a password from an
            // earlier prompt.
            KSeFCertificatepassword = null;
            // jest to wywoływane w wątku workera
            using (IPresentableView kseFConfigView = viewFactory.CreateView(ViewId.KSeFKSeFCertificatePassword) as IPresentableView)
            {
                IKSeFCerificatePasswordView view = kseFConfigView as IKSeFCerificatePasswordView;
                view.UseFakeValue = false; // bo inaczej nie zapyta o hasło

                if (kseFConfigView.ShowDialog() == ViewResult.OK)
                {
                    KSeFCertificatePasswordProvider.Password = view.Password;

                    KSeFCertificatepassword = view.Password;
                    SavePasswordSelected = view.SavePassword;

                    // Only here is the password saved under the thumbprint passed in by the
                    // provider, not one resolved from the operator's record.
                    if (view.SavePassword)
                        SaveKSeFCertificatePassword(thumbprint);
                }
            }
            return KSeFCertificatepassword;
        }

        /// <summary>
        /// <para>Zwraca informację czy potrzebne jest wyświetlenie okna konfiguracji połączenia z KSeF.</para>
        /// <para>Sprawdzane jest czy wybrano metodę uwierzytelnienia:</para>
        /// <para>- certyfikatem KSeF i czy jest on skonfigurowany,</para>
        /// <para>- certyfikatem Kwalifikowanym i czy jest on skonfigurowany,</para>
        /// <para>- tokenem i czy jest wypeniony.</para>
        /// <para>Jeżeli nie jest wybrana żadna z metod autoryzacji lub wybrano token bezalternatywnie, zwracane jest true</para>
        /// </summary>
        private bool ShowAuthenticationView()
        {
            // Any value other than 1, 2 or 3, including 0 when nothing was chosen, counts as not
            // configured and opens the method dialog. A token method with no token opens it too.
            return forceFullConfiguration ||
                !new int[] { 1, 2, 3 }.Contains(AuthenticationMethod) ||
                (AuthenticationMethod == 3 && String.IsNullOrEmpty(Token));
        }

        /// <summary>
        /// Sprawdzane jest czy wybrano certyfikat KSeF czy istnieje i ma dostepne hasło
        /// </summary>
        private bool ShowKSeFCertificateView()
        {
            // Forcing opens the certificate dialog only when the chosen method is 1. Otherwise it
            // opens only when the stored file credentials fail the helper check.
            return (forceFullConfiguration && AuthenticationMethod == 1) ||
                   (AuthenticationMethod == 1 && !KSeFCertificateCredentialsIsOK());
        }

        /// <summary>
        /// Sprawdzane jest czy wybrano certyfikat quaifyed czy istnieje i ma dostepne hasło
        /// </summary>
        private bool ShowQualifiedCertificateView()
        {
            return (forceFullConfiguration && AuthenticationMethod == 2) ||
                   (AuthenticationMethod == 2 && !QualifiedCertificateCredentialsIsOK());
        }

        /// <summary>
        /// Sprawdzane jest czy certyfikat KSeF jest skonfigurowany, a połączenie z KSeF nie jest prawidłowe
        /// </summary>
        private async Task<bool> ShowKSeFCertificatePasswordView()
        {
            bool show = AuthenticationMethod == 1 && KSeFCertificateCredentialsIsOK();
            if (show)
                show = !await ConnectionIsOK();

            return show;
        }

        /// <summary>
        /// Zwraca informację czy połączenie z KSeF jest prawidłowe
        /// </summary>
        public async Task<bool> ConnectionIsOK()
        {
            // Passes false, so this is a quiet check used to decide whether setup is needed at
            // all.
            return await KSeFAuthenticationService.IsAuthenticated(false);
        }

        /// <summary>
        /// Zwraca informację czy połączenie z KSeF jest ustawione poprawnie
        /// </summary>
        public async Task<bool> TestConnection()
        {
            return await KSeFAuthenticationService.IsAuthenticated(throwException: true);
        }

        /// <summary>
        /// Sprawdza czy mamy ustawioną ścieżkę do certyfikatu i czk hasła
        /// </summary>
        public bool KSeFCertificateCredentialsIsOK()
        {
            return KSeFCredencialHelper.KSeFCertificateCredentialsIsOK();
        }

        public bool QualifiedCertificateCredentialsIsOK()
        {
            return KSeFCredencialHelper.QualifiedCertificateCredentialsIsOK();
        }

        public bool PasswordExists()
        {
            return KSeFCredencialHelper.PasswordExists();
        }

        /// <summary>
        /// Sprawdzane jest czy token jest ustawiony
        /// </summary>
        public bool TokenExists()
        {
            return !String.IsNullOrEmpty(Token);
        }

        /// <summary>
        /// Wyczyszczenie kontekstu sesji
        /// </summary>
        public async void ResetCoreKSeFContext()
        {
            await KSeFAuthenticationService.ResetClient();
        }

        private async Task<string> GetToken()
        {
            // For methods other than 3 no token service call is made.
            string token = AuthenticationMethod == 3 ?
                await KSeFTokenService.GetKSeFToken() : String.Empty;

            return token;
        }

        /// <summary>
        /// Zapis tokena
        /// </summary>
        private async Task PrepareToken()
        {
            // For methods 1 and 2 the token store is left as it is.
            if (AuthenticationMethod == 3)
                await KSeFTokenService.AddOrUpdate(Token);
        }

        /// <summary>
        /// Rejestracja metody pobierającej hasło do certyfikatu KSeF
        /// </summary>
        public void InitializeKSeFPasswordProvider()
        {
            // Registers the password prompt that the provider calls when it needs the certificate
            // password. That call comes on a worker thread.
            KSeFCertificatePasswordProvider.OnGiveMePasswordPleace = GetKSeFCerificatePassword;
        }

        /// <summary>
        /// Wyczyszczenie hasła i zapamiętanych cache
        /// </summary>
        private async Task InitializeKSeFSessionCache()
        {
            await KSeFAuthenticationService.ClearRefreshTokens();
        }

        /// <summary>
        /// Zapis metody uwierzytelnienia
        /// </summary>
        private void SaveAuthenticationMethod()
        {
            IAdoSession session = OptimaContext.Instance.OptimaAccess.CreateSession();
            IOperator Operator = OptimaContext.Instance.LoginData.GetOperator(session);
            Operator.KSeFAuthenticationMethod = AuthenticationMethod;
            session.Save();
            session.Dispose();
        }

        /// <summary>
        /// Zapis ścieżki do certyfikatu KSeF w pliku opreatora
        /// </summary>
        private void SaveKSeFCertificate()
        {
            IAdoSession session = OptimaContext.Instance.OptimaAccess.CreateSession();
            IOperator Operator = OptimaContext.Instance.LoginData.GetOperator(session);
            // A missing or empty path leaves the previously stored bytes and expiry date
            // unchanged. Only files that exist are copied into the operator's record.
            if (!String.IsNullOrEmpty(KSeFFileName) && System.IO.File.Exists(KSeFFileName))
            {
                Operator.KSeFCertificate = System.IO.File.ReadAllBytes(KSeFFileName);
                Operator.KSeFCertificateValidTo = KSeFCredencialHelper.KSeFCertificateValidTo(KSeFFileName);
            }
            if (!String.IsNullOrEmpty(KSeFKeyName) && System.IO.File.Exists(KSeFKeyName))
                Operator.KSeFCertificateKey = System.IO.File.ReadAllBytes(KSeFKeyName);
            // The thumbprint is cleared so the operator's record holds only the file certificate.
            // SaveCertificateInStore clears the file fields the same way.
            Operator.KSeFCertificateThumbprint = null;

            session.Save();
            session.Dispose();
        }

        /// <summary>
        /// Zapis odcisku certyfikatu
        /// </summary>
        private void SaveCertificateInStore()
        {
            IAdoSession session = OptimaContext.Instance.OptimaAccess.CreateSession();
            IOperator Operator = OptimaContext.Instance.LoginData.GetOperator(session);

            Operator.KSeFCertificateThumbprint = QualifiedCertificateThumbprint;
            // A qualified certificate with no expiry date is stored as DateTime.MinValue, because
            // the field takes a plain date.
            Operator.KSeFCertificateValidTo = QualifiedCertificateValidTo ?? DateTime.MinValue;
            Operator.KSeFCertificate = null;
            Operator.KSeFCertificateKey = null;

            session.Save();
            session.Dispose();
        }

        /// <summary>
        /// Zapisanie SecureString do KSeFCertificatepassword
        /// </summary>
        private void SaveKSeFCertificatePassword(string Thumbprint)
        {
            // A null password means the operator kept the stored one or cancelled. Then nothing is
            // saved or deleted.
            if (KSeFCertificatepassword == null)
                return;

            WindowsUserPasswordStore passwordStore = new WindowsUserPasswordStore();
            // If saving is not selected, the stored entry for the current certificate is deleted.
            // The password is then asked for again at the next sign-in.
            if (SavePasswordSelected)
            {
                if (String.IsNullOrEmpty(Thumbprint))
                    Thumbprint = KSeFCredencialHelper.Thumbprint();
                passwordStore.SaveSecureString(Thumbprint, KSeFCertificatepassword);
            }
            else
                passwordStore.Delete(KSeFCredencialHelper.Thumbprint());
        }
    }
}
