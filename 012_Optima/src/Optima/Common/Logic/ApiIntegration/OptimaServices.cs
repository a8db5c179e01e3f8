using System;
using System.Security;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Base.Abstractions.License;
using Optima.Common.ApiIntegration;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.log4netExtensions;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.Asp;
using Optima.Common.Logic.KSeF;
using Optima.Common.Logic.LicenseStateInfo;
using Optima.Common.Logic.Wydruki.Web;
using Optima.Core.Abstractions;
using Optima.Core.COM;
using StandardLicensing;
using SubscriptionLicensing;

namespace Optima.Common.Logic.ApiIntegration
{
    /// <summary>
    /// Entry point for other programs. It holds one dependency-injection container that is rebuilt
    /// after Logout, and it publishes that container to ComServiceLocator after each sign-in.
    /// </summary>
    public class OptimaServices : OptimaServiceAccessor, IOptimaServices, IOptimaServiceAccessor, IDisposable, IOptimaCoreLoginManager
    {
        private readonly ILoggerProvider _loggerProvider;
        private CredentialsStore _credentialsContainer;
        private IApplicationObjectInitializer _applicationObjectInitializer;
        private ServiceProvider _serviceProvider;

        /// <summary>
        /// Occurs when a license plan is applied manually.
        /// </summary>
        public event EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged;

        /// <summary>
        /// Indicates whether the object was disposed.
        /// </summary>
        public bool Disposed { get; private set; } = false;

        /// <summary>
        /// Creates a new instance of the <see cref="OptimaServices"/> class.
        /// </summary>
        public OptimaServices()
        {
            _loggerProvider = new Log4NetLoggerProvider();
            _credentialsContainer = new CredentialsStore();
            _applicationObjectInitializer = new ApplicationObjectInitializer();
            _serviceProvider = CreateServiceProvider();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OptimaServices"/> class with the specified server name.
        /// </summary>
        /// <param name="configConnectStr">Name of the configuration connection string.</param>
        /// <param name="haspServerName">Name of the HASP server.</param>
        public OptimaServices(string configConnectStr, string haspServerName)
        {
            _loggerProvider = new Log4NetLoggerProvider();
            _credentialsContainer = new CredentialsStore();
            _applicationObjectInitializer = new ApplicationObjectInitializer(configConnectStr, haspServerName);
            _serviceProvider = CreateServiceProvider();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OptimaServices"/> class.
        /// </summary>
        /// <param name="application">The Optima Application.</param>
        public OptimaServices(CDNBase.Application application)
        {
            _loggerProvider = new Log4NetLoggerProvider();
            _credentialsContainer = new CredentialsStore();
            _applicationObjectInitializer = new ApplicationObjectInitializer(application);
            _serviceProvider = CreateServiceProvider();
        }

        /// <summary>
        /// The Optima application object.
        /// </summary>
        public CDNBase.Application Application => _optimaApplication.Application;

        /// <summary>
        /// The login.
        /// </summary>
        public CDNBase.ILogin Login => _optimaApplication.Login;

        /// <summary>
        /// Indicates whether the current client is logged in.
        /// </summary>
        public bool IsLoggedIn => _optimaApplication.IsLoggedIn;

        /// <summary>
        /// Indicates whether the application is locked.
        /// </summary>
        public bool ApplicationLocked => _optimaApplication.IsApplicationLocked;

        /// <summary>
        /// The currently licensed license plan.
        /// </summary>
        public LicensePlan CurrentLicensePlan => _signInConfiguration.LicensePlan;

        /// <inheritdoc />
        protected override IServiceProvider ServiceProvider => _serviceProvider;

        /// <summary>
        /// Resolved anew from the current container on every access. After Logout has set
        /// _serviceProvider to null, this throws until a login method rebuilds the container.
        /// </summary>
        private IOptimaApplication _optimaApplication => _serviceProvider.GetRequiredService<IOptimaApplication>();

        /// <summary>
        /// Registered as a singleton, so ApplyLicensePlan changes the instance shared by every
        /// scope of the current container. A rebuilt container starts with a new instance.
        /// </summary>
        private ISignInConfiguration _signInConfiguration => _serviceProvider.GetRequiredService<ISignInConfiguration>();

        /// <summary>
        /// <para>Logs in into the system.</para>
        /// </summary>
        /// <param name="operatorName">Operator's name.</param>
        /// <param name="password">Operator's password.</param>
        /// <param name="company">Company.</param>
        /// <param name="modules">Selected modules.</param>
        public void LoginOperator(string operatorName, string password, string company, byte[] modules)
        {
            // Logout disposes and clears the container, so each login path recreates it here
            // before it resolves _optimaApplication.
            if (_serviceProvider == null)
            {
                _serviceProvider = CreateServiceProvider();
            }

            // SignIn reads these values through ICredentialsContainer, so they must be set before
            // the call below.
            _credentialsContainer.OperatorName = operatorName;
            _credentialsContainer.Password = password;
            _credentialsContainer.CompanyName = company;
            _credentialsContainer.Modules = modules;
            _optimaApplication.SignIn();

            //Setup ComServices
            ComServiceLocator.ServiceProvider = ServiceProvider;
        }

        /// <summary>
        /// Change the company database.
        /// </summary>
        /// <param name="companyName">Name of the company.</param>
        /// <param name="modules">Selected modules.</param>
        public void ChangeCompany(string companyName, byte[] modules)
        {
            // This check resolves _optimaApplication before the null check below. If it runs after
            // Logout, it throws a null reference instead of this InvalidOperationException.
            if (!_optimaApplication.IsLoggedIn)
                throw new InvalidOperationException("Cannot change company before logging in.");

            if (_serviceProvider == null)
            {
                _serviceProvider = CreateServiceProvider();
            }
            
            _credentialsContainer.CompanyName = companyName;
            _credentialsContainer.Modules = modules;
            _optimaApplication.ChangeCompany(companyName, modules);

            //Setup ComServices
            ComServiceLocator.ServiceProvider = ServiceProvider;
        }

        /// <summary>
        /// <para>Logs in a user as a domain user.</para>
        /// </summary>
        /// <param name="companyName">Optional company name.</param>
        /// <param name="modules">Selected modules.</param>
        /// <param name="noFirmLogin">Indicates that the login is made without a company.</param>
        public void LoginDomain(string companyName, byte[] modules, bool noFirmLogin = false)
        {
            if (_serviceProvider == null)
            {
                _serviceProvider = CreateServiceProvider();
            }

            // The operator name and password are left untouched here. Domain sign-in relies only
            // on the company and modules.
            _credentialsContainer.CompanyName = companyName;
            _credentialsContainer.Modules = modules;
            _optimaApplication.DomainSignIn(noFirmLogin);
            
            //Setup ComServices
            ComServiceLocator.ServiceProvider = ServiceProvider;
        }

        /// <summary>
        /// <para>Authorizes an operator in the system.</para>
        /// </summary>
        /// <param name="operatorName">Operator's name.</param>
        /// <param name="password">Operator's password.</param>
        /// <param name="modules">Selected modules.</param>
        public void AuthorizeOperator(string operatorName, string password, byte[] modules)
        {
            if (_serviceProvider == null)
            {
                _serviceProvider = CreateServiceProvider();
            }

            _credentialsContainer.OperatorName = operatorName;
            _credentialsContainer.Password = password;
            _credentialsContainer.Modules = modules;
            _optimaApplication.AuthorizeOperator();

            //Setup ComServices
            ComServiceLocator.ServiceProvider = ServiceProvider;
        }

        /// <summary>
        /// Provides a login object created by another application, so that this assembly can use it.
        /// </summary>
        /// <param name="login">The login object.</param>
        public void ProvideLogin(CDNBase.ILogin login)
        {
            // The credentials are copied from an external login so that container services see the
            // same firm and configuration databases. The container is recreated here if Logout
            // cleared it.
            if (_serviceProvider == null)
            {
                _serviceProvider = CreateServiceProvider();
            }

            _credentialsContainer.CompanyName = login.Firm.Name;
            _credentialsContainer.CompanyDatabaseName = login.Firm.Database;
            _credentialsContainer.CompanyDatabaseServer = login.Firm.Server;
            _credentialsContainer.ConfigurationDatabaseName = login.Application.Configuration.Database;
            _credentialsContainer.ConfigurationDatabaseServer = login.Application.Configuration.Server;
            _credentialsContainer.Modules = ModuleCollection.FromLogin(login).ToByteArray();
            _optimaApplication.ProvideLogin(login);

            //Setup ComServices
            ComServiceLocator.ServiceProvider = ServiceProvider;
        }

        /// <summary>
        /// Logs out from the system.
        /// </summary>
        public void Logout()
        {
            // Logout has an effect only while signed in. The credentials store keeps its values,
            // so a later login reuses any that are not overwritten.
            if (_serviceProvider != null && _optimaApplication.IsLoggedIn)
            {
                _serviceProvider?.Dispose();
                _serviceProvider = null;

                //Reset ComServices
                ComServiceLocator.ServiceProvider = null;
            }
        }

        /// <summary>
        /// Removes database lock.
        /// </summary>
        public void UnlockApplication()
        {
            _optimaApplication.UnlockApplication();
        }

        /// <summary>
        /// Locks the database.
        /// </summary>
        /// <param name="applicationLock">Application lock value.</param>
        public void LockApplication(int applicationLock)
        {
            _optimaApplication.LockApplication(applicationLock);
        }

        public Optima.Common.Logic.AiAgent.AiAgentsTermsService AiAgentsTermsService => GetService<Optima.Common.Logic.AiAgent.AiAgentsTermsService>();

        public Optima.Common.Logic.AiAgent.AiAgentsAccessService AiAgentsAccessService => GetService<Optima.Common.Logic.AiAgent.AiAgentsAccessService>();

        public Optima.Common.Logic.AiAgent.AiAgentBannerStateService AiAgentBannerStateService => GetService<Optima.Common.Logic.AiAgent.AiAgentBannerStateService>();

        /// <summary>
        /// Creates a scoped instance of <see cref="OptimaServiceScope"/>.
        /// </summary>
        public OptimaServiceScope CreateScope()
        {
            // The scope inherits the container as it is now. After Logout, ServiceProvider is null
            // and this throws.
            return new OptimaServiceScope(ServiceProvider.GetRequiredService<IServiceScopeFactory>().CreateScope());
        }

        /// <summary>
        /// Replaces the configuration database properties in credentials container.
        /// </summary>
        /// <param name="configDatabaseName">Optima Configuration database name.</param>
        /// <param name="configDatabaseServer">Optima Configuration database server.</param>
        /// <param name="sqlConfigUsername">Optional SQL Username for Configuration database.</param>
        /// <param name="sqlConfigPassword">Optional SQL password for Configuration database.</param>
        /// <param name="integratedSecurity">Use Windows authentication schema to connect to Configuration database.</param>
        public void SetConfigDatabaseProperties(string configDatabaseName, string configDatabaseServer, string sqlConfigUsername, string sqlConfigPassword, bool integratedSecurity)
        {
            _credentialsContainer.ConfigurationDatabaseName = configDatabaseName;
            _credentialsContainer.ConfigurationDatabaseServer = configDatabaseServer;
            _credentialsContainer.SqlConfigUsername = sqlConfigUsername;
            _credentialsContainer.SqlConfigPassword = sqlConfigPassword;
            _credentialsContainer.ConfigDatabaseIntegratedSecurity = integratedSecurity;
        }

        /// <summary>
        /// Replaces the company database properties in credentials container.
        /// </summary>
        /// <param name="companyDatabaseName">Optima Company database name.</param>
        /// <param name="companyDatabaseServer">Optima Company database server.</param>
        /// <param name="sqlCompanyUsername">Optional SQL Username for Company database.</param>
        /// <param name="sqlCompanyPassword">Optional SQL password for Company database.</param>
        /// <param name="integratedSecurity">Use Windows authentication schema to connect to Company database.</param>
        public void SetCompanyDatabaseProperties(string companyDatabaseName, string companyDatabaseServer, string sqlCompanyUsername, string sqlCompanyPassword, bool integratedSecurity)
        {
            _credentialsContainer.CompanyDatabaseName = companyDatabaseName;
            _credentialsContainer.CompanyDatabaseServer = companyDatabaseServer;
            _credentialsContainer.SqlCompanyUsername = sqlCompanyUsername;
            _credentialsContainer.SqlCompanyPassword = sqlCompanyPassword;
            _credentialsContainer.CompanyDatabaseIntegratedSecurity = integratedSecurity;
        }

        /// <summary>
        /// Applies a manually chosen license plan to be used by Optima.
        /// </summary>
        /// <param name="licensePlan">The license plan to apply.</param>
        public void ApplyLicensePlan(LicensePlan licensePlan)
        {
            // The old plan is captured before the overwrite so that the event can report both
            // values.
            LicensePlan previousLicensePlan = _signInConfiguration.LicensePlan;

            ((SignInConfiguration)_signInConfiguration).LicensePlan = licensePlan;

            // The event fires even when the new plan equals the old one.
            OnLicensePlanChanged(previousLicensePlan, licensePlan);
        }

        /// <summary>
        /// Each call builds a separate container, and the container captures the current
        /// _credentialsContainer and _applicationObjectInitializer instances.
        /// </summary>
        private ServiceProvider CreateServiceProvider() 
        {
            var services = new ServiceCollection();
            ConfigureServices(services);

            return services.BuildServiceProvider();
        }

        private void ConfigureServices(IServiceCollection services)
        {
            // Core services read credentials live from the shared store, so later setter calls
            // affect the next sign-in without a rebuild.
            services.AddOptimaCore(_credentialsContainer, optimaCoreServicesOptions =>
            {
                optimaCoreServicesOptions
                    .UseApplicationObjectInitializer(_applicationObjectInitializer)
                    .UseSignInConfiguration<SignInConfiguration>(ServiceLifetime.Singleton);
            });
            services.AddLogging(builder => builder.AddProvider(_loggerProvider));
            services.AddKSeFCertificatePasswordProvider();
            services.AddKSeFLicenseDataProvider();
            services.AddPrintingServices();

            //Initializing Application object
            var (application, mainContext) = _applicationObjectInitializer.CreateApplicationObject();

            // The Application object is created while services are being registered, because RDP
            // services are added only when the terminal-client condition holds at build time.
            if (application.UseDataFromTerminalClient.Condition())
            {
                services.AddRdpServices();
            }

            // CurrentLicensePlan is read each time a scope resolves this service. A scope created
            // after ApplyLicensePlan therefore gets the state for the new plan, while earlier
            // scopes keep theirs.
            services.AddScoped<ILicenseStateInfo>(serviceProvider =>
            {
                // Any plan other than the default counts as a subscription. The default value
                // means standard licensing.
                if (CurrentLicensePlan != default(LicensePlan))
                {
                    return new SubscriptionLicenseState();
                }
                return new StandardLicenseState();
            });

            services.AddAiAgentServices(null);
            // The agents' repositories reach the company database through the desktop's data context.
            services.AddSingleton<IOptimaDbConnectionFactory>(provider => new Optima.Common.DataAccess.ApiIntegration.OptimaDesktopDbConnectionFactory(OptimaContext.Instance.Data));

            //Add services that can be configured using Optima core services registry
            AddRegistryServices(services);
        }

        /// <summary>
        /// Registry descriptors are added last. For a single-instance resolve,
        /// Microsoft.Extensions.DependencyInjection returns the last registration, so these
        /// override the core defaults above.
        /// </summary>
        private void AddRegistryServices(IServiceCollection services)
        {
            foreach (var serviceDescriptor in OptimaServicesRegistry.Instance.Services)
            {
                services.Add(serviceDescriptor);
            }
        }

        private void OnLicensePlanChanged(LicensePlan oldLicensePlan, LicensePlan newLicensePlan)
        {
            LicensePlanChanged?.Invoke(this, new LicensePlanChangedEventArgs(oldLicensePlan, newLicensePlan));
        }

        /// <summary>
        /// Dispose database resources.
        /// </summary>
        public void Dispose()
        {
            // Guarded so that a second Dispose does nothing. Only this method sets Disposed, and
            // Logout does not.
            if (!Disposed)
            {
                Disposed = true;
                _serviceProvider?.Dispose();
                ComServiceLocator.ServiceProvider = null;
            }
        }

        /// <summary>
        /// Passwords are held as SecureString and converted back to plain strings on every get.
        /// Null is kept as null in both directions.
        /// </summary>
        private class CredentialsStore : ICredentialsContainer
        {
            private SecureString _password;
            private SecureString _sqlCompanyPassword;
            private SecureString _sqlConfigPassword;

            public string ConfigurationDatabaseName { get; set; }

            public string ConfigurationDatabaseServer { get; set; }

            public string CompanyDatabaseName { get; set; }

            public string CompanyDatabaseServer { get; set; }

            public string CompanyName { get; set; }

            public string OperatorName { get; set; }

            public string Password
            {
                get => _password == null ? null : SecureStringHelper.ToInsecureString(_password);
                set => _password = value != null ? SecureStringHelper.ToSecureString(value) : null;
            }

            public byte[] Modules { get; set; }

            public bool CompanyDatabaseIntegratedSecurity { get; set; }

            public bool ConfigDatabaseIntegratedSecurity { get; set; }

            public string SqlCompanyUsername { get; set; }

            public string SqlCompanyPassword
            {
                get => _sqlCompanyPassword == null ? null : SecureStringHelper.ToInsecureString(_sqlCompanyPassword);
                set => _sqlCompanyPassword = value != null ? SecureStringHelper.ToSecureString(value) : null;
            }

            public string SqlConfigUsername { get; set; }

            public string SqlConfigPassword
            {
                get => _sqlConfigPassword == null ? null : SecureStringHelper.ToInsecureString(_sqlConfigPassword);
                set => _sqlConfigPassword = value != null ? SecureStringHelper.ToSecureString(value) : null;
            }
        }
    }
}
