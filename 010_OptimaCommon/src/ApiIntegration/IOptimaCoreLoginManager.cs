using System;
using CDNBase;
using Optima.Base.Abstractions.License;
using Optima.Common.Licensing;
using Optima.Core.Abstractions;

namespace Optima.Common.ApiIntegration
{
    /// <summary>
    /// Zarządzanie loginem sesji Optima Core.
    /// </summary>
    public interface IOptimaCoreLoginManager : IDisposable
    {
        /// <summary>
        /// Lokalna sesja Optima.
        /// </summary>
        Application Application { get; }

        /// <summary>
        /// Login zarejestrowany z lokalną sesją Optima.
        /// </summary>
        ILogin Login { get; }

        /// <summary>
        /// Login-state queries; the shown contract only declares them and sets no order between
        /// them and the login calls.
        /// </summary>
        bool IsLoggedIn { get; }

        bool ApplicationLocked { get; }

        bool Disposed { get; }

        IOptimaConfiguration Configuration { get; }

        /// <summary>
        /// Bieżący plan licencji systemu Optima.
        /// </summary>
        LicensePlan CurrentLicensePlan { get; }

        /// <summary>
        /// Raised with LicensePlanChangedEventArgs; subscribers should unsubscribe before disposal
        /// because the manager is IDisposable.
        /// </summary>
        event System.EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged;

        /// <summary>
        /// Modules are passed as a raw byte array; an empty or null array is not given any meaning
        /// by this contract.
        /// </summary>
        void LoginOperator(string operatorName, string password, string company, byte[] modules);

        void ChangeCompany(string companyName, byte[] modules);

        /// <summary>
        /// noFirmLogin defaults to false, so callers that omit it get the company login as well.
        /// </summary>
        void LoginDomain(string companyName, byte[] modules, bool noFirmLogin = false);

        void AuthorizeOperator(string operatorName, string password, byte[] modules);

        /// <summary>
        /// Accepts a login obtained elsewhere, as an alternative to the name-and-password paths
        /// above.
        /// </summary>
        void ProvideLogin(ILogin login);

        void Logout();


        void UnlockApplication();

        /// <summary>
        /// The lock value is a plain int whose meaning is not defined here.
        /// </summary>
        void LockApplication(int applicationLock);

        /// <summary>
        /// Set the database for storing configuration.
        /// </summary>
        /// <param name="configDatabaseName">Name of the configuration database to obtain from Sql Server.</param>
        /// <param name="configDatabaseServer">Sql Server (host/adress+port) for the configuration database.</param>
        /// <param name="sqlConfigUsername">If authentication is not integrated Sql user name for the configuration database.</param>
        /// <param name="sqlConfigPassword">If authentication is not integrated Sql user password for the configuration database.</param>
        /// <param name="integratedSecurity">Type of authentication; if true integrated i. e. Windows.</param>
        void SetConfigDatabaseProperties(string configDatabaseName, string configDatabaseServer, string sqlConfigUsername, string sqlConfigPassword, bool integratedSecurity);

        /// <summary>
        /// Set the database to store and connect with the company's data.
        /// </summary>
        /// <param name="companyDatabaseName">Name of the company's database to obtain from Sql Server.</param>
        /// <param name="companyDatabaseServer">Sql Server (host/adress+port) for the company's database.</param>
        /// <param name="sqlCompanyUsername">If authentication is not integrated Sql user name for the company's database.</param>
        /// <param name="sqlCompanyPassword">If authentication is not integrated Sql user password for the company's database.</param>
        /// <param name="integratedSecurity">Type of authentication; if true integrated i. e. Windows.</param>
        void SetCompanyDatabaseProperties(string companyDatabaseName, string companyDatabaseServer, string sqlCompanyUsername, string sqlCompanyPassword, bool integratedSecurity);

        /// <summary>
        /// Applying a plan presumably relates to CurrentLicensePlan and LicensePlanChanged, though
        /// the contract does not state that it raises the event.
        /// </summary>
        void ApplyLicensePlan(LicensePlan licensePlan);
    }
}
