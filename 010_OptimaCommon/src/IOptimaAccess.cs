using System.Security.Cryptography.X509Certificates;
using CDNBase;
using Optima.Base.Abstractions.License;
using Optima.Common.ApiIntegration;
using Optima.Common.Enums;
using Optima.Common.Licensing;

namespace Optima.Common
{
    /// <summary>
    /// Several members are overloads that differ only by extra optional flags, or by taking a
    /// LicensePlan instead of a modules byte array. Optional parameters default to false or null.
    /// </summary>
    public interface IOptimaAccess
    {
        bool IsLoggedIn { get; }
        bool CIV { get; }
        /// <summary>Name JPK callers use for CIV.</summary>
        bool IsCivAccessGranted { get; }
        bool UseDataFromTerminalClient { get; }
        bool BRMode { get; }
        bool Beta { get; }
        ILogin LoginInfo { get; }
        IDatabase ConfigDatabase { get; }
        /// <summary>
        /// The three initialisers share one signature. ApplicationLocked is the only member here
        /// that reports the lock state.
        /// </summary>
        void InitApplication(IOptimaCoreLoginManager optimaCoreLoginManager);
        void InitApplicationWithLocking(IOptimaCoreLoginManager optimaCoreLoginManager);
        void InitApplicationWithoutLocking(IOptimaCoreLoginManager optimaCoreLoginManager);
        bool ApplicationLocked { get; }

        /// <summary>
        /// Logowanie operatora.
        /// </summary>
        /// <param name="oper">Nazwa operatora.</param>
        /// <param name="password">Hasło operatora.</param>
        /// <param name="modules">Moduły dostępne w aplikacji. Patrz również CDNConfig.MD1.dll Consts.modVendor.</param>
        void OperatorAuthorization(string oper, string password, byte[] modules);

        /// <summary>
        /// Logowanie do firmy.
        /// </summary>
        /// <param name="oper">Nazwa operatora.</param>
        /// <param name="password">Hasło operatora.</param>
        /// <param name="company">Nazwa firmy.</param>
        /// <param name="modules">Moduły dostępne w aplikacji. Patrz również CDNConfig.MD1.dll Consts.modVendor.</param>
        void Login(string oper, string password, string company, byte[] modules, object logManager = null);

        /// <summary>
        /// Takes a LicensePlan where the overload below takes a modules array. Both flags default
        /// to false, so passing either one is opt-in.
        /// </summary>
        bool TryLoginDomain(string companyName, string operatorName, LicensePlan licensePlan, bool noFirmLogin = false, bool noLicenceLogin = false);

        /// <summary>
        /// Logowanie do firmy na domenowego operatora.
        /// </summary>
        /// <param name="companyName">Nazwa firmy</param>
        /// <param name="modules">Moduły dostępne w aplikacji. Patrz również CDNConfig.MD1.dll Consts.modVendor.</param>
        /// <param name="noFirmLogin">NoFirmLogin</param>
        bool TryLoginDomain(string companyName, byte[] modules, bool noFirmLogin = false, object logManager = null);


        /// <summary>
        /// Zmiana firmy
        /// </summary>
        /// <param name="company">Nazwa firmy</param>
        /// <param name="modules">Moduły dostępne w aplikacji. Patrz również CDNConfig.MD1.dll Consts.modVendor.</param>
        void ChangeCompany(string company, byte[] modules, object logManager = null);

        /// <summary>
        /// Wylogowanie operatora.
        /// </summary>
        void Logout();

        /// <summary>
        /// Utworzenie sesji na bazie danych aktualnej firmy.
        /// </summary>
        IAdoSession CreateSession();


        /// <summary>
        /// Funkcja sprawdza stan dostępu do klucza programowego.
        /// Jeżeli klucz jest dostepny system pozwala na dalszą pracę z aplikacją
        /// Jeżeli klucz jest blokowany przez inne stacje lub środowisko operacyje 
        /// jest niekompetybilne z dostarczonimi libkami - program nie startuje i wyświetla informację
        /// o błędzie
        /// </summary>
        /// <returns>
        /// 1 - klucz został prawidłowo zaalokowany,
        /// 0 - niepoprawna kompetybilność libki,
        /// -1 - klucz koorzysta z innych stacji i nie monżna wykona poła,
        /// -2 - nieobsługiwane środowisko,
        /// -3 - niezdefiniowany błąd
        /// </returns>
        HASPKeyState HaspKeyStateCorrect(out string errorDescription);

        /// <summary>
        /// The same symbol is exposed by IOptimaAccessQueryingHelper. That helper can only be
        /// assigned through the set-only QueryingHelper and is never read back through this
        /// interface.
        /// </summary>
        string SystemCurrencySymbol { get; }

        /// <summary>
        /// Uprawnienia operatora.
        /// </summary>
        PasswordManager PasswordManager { get; }

        /// <summary>
        /// Obsługa ogólna aplikacji.
        /// </summary>
        IApplication Application { get; }

        string FullConfigDatabaseName { get; }

        string FullCompanyDatabaseName { get; }

        GlobalVariables GlobalVariables { get; }

        bool LogowanieSerwisowe { get; set; }

        IOptimaCoreLoginManager OptimaCoreLoginManager { get; }

        /// <summary>
        /// Metoda odświeżająca podane obszary konfiguracji zgodnie z kontrolerami (flagami)
        /// </summary>
        /// <param name="configAccess">Flagi odświeżania</param>
        void RefreshConfiguration(ConfigAccess configAccess);
        void RefreshConfiguration(ConfigAccess configAccess, bool shouldRefreshApplication);

        /// <summary>
        /// Zdarzenie wystąpi po odświeżeniu podanych obszarów konfiguracji
        /// </summary>
        event System.EventHandler ConfigurationRefreshed;

        string OptimaDirectory { get; }

        IOptimaAccessQueryingHelper QueryingHelper { set; }

        bool IsApplicationObject { get; }

        void ApplyCurrentCurrency();

        /// <summary>
        /// Nullable, so a missing operator cannot be confused with any real id, including 0.
        /// </summary>
        int? GetLoggedOperatorId();

        void ProvideLogin(ILogin login);

        bool WaitForMultiUserModeCIV(IDatabase database);

        void CreateApplicationObject(IOptimaCoreLoginManager optimaCoreLoginManager);
        bool DoConvertCiv(IDatabase database);

        /// <summary>
        /// Sluzy do cachowania hasla Pu Esc
        /// </summary>
        string PuescPasswordCache { get; set; }
        DbServerType DatabaseType { get; }

        /// <summary>
        /// The certificate and the thumbprint are separate settable properties. Nothing here keeps
        /// them in step, so a caller changing one must update the other.
        /// </summary>
        X509Certificate2 KSeFCertificate { get; set; }
        string KSeFThumbPrint { get; set; }

        /// <summary>
        /// Separate from Logout(). Subscribers stay reachable for as long as the publishing object
        /// lives, unless they unsubscribe.
        /// </summary>
        event System.EventHandler InternalLogout;

        void ApplicationLoginOut();
        void ApplicationUnlockApp();
        void ApplicationLockApp(int applicationLockFlags);

        LicensePlan CurrentLicensePlan { get; }
        /// <summary>
        /// Builds a plan from explicit inputs, while CurrentLicensePlan is read-only.
        /// </summary>
        LicensePlan GetLicensePlan(string commandLine, bool ignoreOtherServerSettings, string haspKeyServer, string operatorName, string companyName);
    }
}
