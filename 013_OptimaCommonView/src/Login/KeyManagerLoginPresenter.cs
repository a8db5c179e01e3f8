/*
 * Backs the key manager login window by passing key server credentials to the application's HASP
 * credential save call and opening documentation pages. The constructor builds both URL helpers
 * once from the shared Context, and the methods reuse them.
 */
using Optima.Common.Helpers;
using Optima.Common.Help;
using CDNBase;
using Optima.Common.View.Presenters;
using Optima.Core;

namespace Optima.Common.View.Login
{
    /// <summary>
    ///     Prezenter dla okna menadżera kluczy.
    /// </summary>
    public class KeyManagerLoginPresenter : Presenter<IKeyManagerLoginView>
    {
        private readonly HelpUrlProvider _helpUrlProvider;
        private readonly UrlRunner _urlRunner;

        public KeyManagerLoginPresenter(IKeyManagerLoginView view) : base(view)
        {
            _helpUrlProvider = new HelpUrlProvider(Context.Version);
            _urlRunner = new UrlRunner(Context);
        }

        public KeyManagerSaveCredentialStatus Login(string keyServer, string login, string password)
        {
            // The status from HASPSaveCredentials is returned unchanged, and no arguments are
            // checked here, so empty or null values go straight to the application.
            return Context.OptimaAccess.Application.HASPSaveCredentials(keyServer, login, password);
        }

        public void RunHelpUrl()
        {
            // A relative documentation path is resolved by the provider, which was built with the
            // context version.
            var path = _helpUrlProvider.GetByPath("dokumentacja/instrukcja-menadzer-kluczy");
            _urlRunner.Run(path, "");
        }

        /// <summary>
        /// Uruchamia stronę z dokumentacją dotyczącą wykorzystywanych uprawnień dostępu SQL Login.
        /// </summary>
        public void RunSqlLoginAccessPrivilegesUrl()
        {
            // This address is fixed, so unlike RunHelpUrl it does not go through the version-based
            // provider.
            _urlRunner.Run("https://www.erp-help.example/help/optima/pl/menadzer_kluczy/1/2", "");
        }
    }
}
