// Stands in for the sign-in part of the Optima.Core library (not in this repository): the contracts OptimaServices
// builds its container from (AddOptimaCore), and an IOptimaApplication that signs in through the CDNBase
// Application object (operator, password, company, modules) and signs out when the container is disposed; it also
// registers the library's KSeF export service, whose stand-in (KSeFExportService.cs) reaches no KSeF server.
using System;
using System.Collections.Generic;
using System.Linq;
using CDNBase;
using Microsoft.Extensions.DependencyInjection;
using Optima.Base.Abstractions.License;
using Optima.Common;
using Optima.Core.Abstractions;

namespace Optima.Core.Abstractions
{
    /// <summary>
    /// Supplies the CDNBase Application object. OptimaApplication calls CreateApplicationObject
    /// only on the first read of its Application property.
    /// </summary>
    public interface IApplicationObjectInitializer
    {
        /// <summary>The Application object; IsTemporary when it was made only for this call.</summary>
        (Application Application, bool IsTemporary) CreateApplicationObject();
    }

    /// <summary>
    /// AddOptimaCore registers this under the type chosen with UseSignInConfiguration, or under
    /// DefaultSignInConfiguration when none was chosen.
    /// </summary>
    public interface ISignInConfiguration
    {
        bool AutoSignIn { get; }

        LicensePlan LicensePlan { get; }
    }

    /// <summary>What the sign-in uses: the operator, the company, the modules and the databases' credentials.</summary>
    public interface ICredentialsContainer
    {
        string ConfigurationDatabaseName { get; set; }
        string ConfigurationDatabaseServer { get; set; }
        string CompanyDatabaseName { get; set; }
        string CompanyDatabaseServer { get; set; }
        string CompanyName { get; set; }
        string OperatorName { get; set; }
        string Password { get; set; }
        /// <summary>
        /// ModuleNumbers reads this as one byte per module slot: a byte of 1 at index i selects
        /// module number i + 1, and any other value leaves it out.
        /// </summary>
        byte[] Modules { get; set; }
        bool CompanyDatabaseIntegratedSecurity { get; set; }
        bool ConfigDatabaseIntegratedSecurity { get; set; }
        string SqlCompanyUsername { get; set; }
        string SqlCompanyPassword { get; set; }
        string SqlConfigUsername { get; set; }
        string SqlConfigPassword { get; set; }
    }

    /// <summary>
    /// AddOptimaCore registers OptimaApplication as a singleton, so every consumer of one container
    /// shares its Login and lock state.
    /// </summary>
    public interface IOptimaApplication
    {
        Application Application { get; }
        ILogin Login { get; }
        bool IsLoggedIn { get; }
        bool IsApplicationLocked { get; }

        /// <summary>
        /// SignIn, DomainSignIn, ChangeCompany and AuthorizeOperator each replace Login with the
        /// result of a new Application.Login call.
        /// </summary>
        void SignIn();
        void DomainSignIn(bool noFirmLogin);
        void ChangeCompany(string companyName, byte[] modules);
        void AuthorizeOperator();
        void ProvideLogin(ILogin login);
        void UnlockApplication();
        void LockApplication(int applicationLock);
    }

    public static class OptimaApplicationExtensions
    {
        /// <summary>True when the application runs in CIV mode (Application.CIV non-zero), as IOptimaAccess.CIV reads it.</summary>
        public static bool IsCivOn(this IOptimaApplication optimaApplication)
        {
            return optimaApplication.Application != null && optimaApplication.Application.CIV != 0;
        }
    }
}

namespace Optima.Core.COM
{
    /// <summary>The container of the signed-in session, for code created through COM.</summary>
    public static class ComServiceLocator
    {
        /// <summary>
        /// This is a settable static with no default, so it stays null until some code assigns it.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }
    }

    /// <summary>
    /// The configure callback of AddOptimaCore fills this in. Each fluent method returns the same
    /// instance, so calls can be chained.
    /// </summary>
    public class OptimaCoreServicesOptions
    {
        internal IApplicationObjectInitializer ApplicationObjectInitializer { get; private set; }
        internal Type SignInConfigurationType { get; private set; }
        internal ServiceLifetime SignInConfigurationLifetime { get; private set; }

        public OptimaCoreServicesOptions UseApplicationObjectInitializer(IApplicationObjectInitializer initializer)
        {
            ApplicationObjectInitializer = initializer;
            return this;
        }

        public OptimaCoreServicesOptions UseSignInConfiguration<T>(ServiceLifetime lifetime) where T : class, ISignInConfiguration
        {
            SignInConfigurationType = typeof(T);
            SignInConfigurationLifetime = lifetime;
            return this;
        }
    }

    public static class OptimaCoreServiceCollectionExtensions
    {
        /// <summary>
        /// Runs configure first and then requires an initializer. A null configure, or one that
        /// never calls UseApplicationObjectInitializer, throws before anything is registered.
        /// </summary>
        public static IServiceCollection AddOptimaCore(this IServiceCollection services, ICredentialsContainer credentials, Action<OptimaCoreServicesOptions> configure)
        {
            var options = new OptimaCoreServicesOptions();
            configure?.Invoke(options);
            if (options.ApplicationObjectInitializer == null)
                throw new InvalidOperationException("No Application object initializer given (UseApplicationObjectInitializer).");

            // The given credentials object itself is the singleton. Changes OptimaApplication
            // makes to it, such as OperatorName in DomainSignIn, are therefore seen by anyone
            // holding it.
            services.AddSingleton(credentials);
            services.AddSingleton(options.ApplicationObjectInitializer);
            // Without UseSignInConfiguration the lifetime is default(ServiceLifetime), which is
            // Singleton.
            services.Add(new ServiceDescriptor(typeof(ISignInConfiguration), options.SignInConfigurationType ?? typeof(DefaultSignInConfiguration), options.SignInConfigurationLifetime));
            // The container disposes this singleton when the container itself is disposed, and
            // that is what runs its sign-out in Dispose.
            services.AddSingleton<IOptimaApplication, OptimaApplication>();
            services.AddSingleton<IOptimaConfiguration, OptimaConfiguration>();
            // Scoped, so each scope gets a new export service, unlike the singletons above.
            services.AddScoped<Optima.Core.KSeF.Exports.IKSeFExportService, Optima.Core.KSeF.Exports.KSeFExportService>();
            return services;
        }
    }

    internal sealed class DefaultSignInConfiguration : ISignInConfiguration
    {
        /// <summary>
        /// Never signs in automatically. LicensePlan stays at its default value unless set.
        /// </summary>
        public bool AutoSignIn => false;

        public LicensePlan LicensePlan { get; set; }
    }

    internal sealed class OptimaApplication : IOptimaApplication, IDisposable
    {
        /// <summary>Application.Login takes at most this many modules.</summary>
        private const int MaxModules = 12;

        private readonly IApplicationObjectInitializer initializer;
        private readonly ICredentialsContainer credentials;
        private Application application;

        public OptimaApplication(IApplicationObjectInitializer initializer, ICredentialsContainer credentials)
        {
            this.initializer = initializer;
            this.credentials = credentials;
        }

        /// <summary>
        /// Created on first read and then kept; the IsTemporary flag from the initializer is not
        /// kept. Every sign-in path goes through this property, so the first sign-in creates the
        /// object.
        /// </summary>
        public Application Application => application ?? (application = initializer.CreateApplicationObject().Application);

        public ILogin Login { get; private set; }

        /// <summary>
        /// Only a non-null Login counts as signed in, so ProvideLogin(null) marks the session
        /// signed out without calling LoginOut.
        /// </summary>
        public bool IsLoggedIn => Login != null;

        public bool IsApplicationLocked { get; private set; }

        public void SignIn()
        {
            // Uses the operator, password, company and modules stored in credentials at the moment
            // of the call.
            Login = SignIn(credentials.OperatorName, credentials.Password, credentials.CompanyName, credentials.Modules);
        }

        public void DomainSignIn(bool noFirmLogin)
        {
            // The operator comes from the domain account and is written back into credentials, so
            // later ChangeCompany and AuthorizeOperator calls sign in as the same operator.
            string operatorName = Application.GetOperatorCodeByDomainAccount();
            if (string.IsNullOrEmpty(operatorName))
                throw new InvalidOperationException("No operator is assigned to this domain account.");
            credentials.OperatorName = operatorName;
            // With noFirmLogin the company is passed as null, which signs in without opening a
            // company, as AuthorizeOperator does.
            Login = SignIn(operatorName, credentials.Password, noFirmLogin ? null : credentials.CompanyName, credentials.Modules);
        }

        public void ChangeCompany(string companyName, byte[] modules)
        {
            if (!IsLoggedIn)
                throw new InvalidOperationException("Cannot change company before logging in.");
            // The new company and modules apply to this call only. Credentials keeps the old
            // CompanyName and Modules, so a later SignIn returns to them.
            Login = SignIn(credentials.OperatorName, credentials.Password, companyName, modules);
        }

        /// <summary>Signs the operator in without opening a company.</summary>
        public void AuthorizeOperator()
        {
            Login = SignIn(credentials.OperatorName, credentials.Password, null, credentials.Modules);
        }

        public void ProvideLogin(ILogin login)
        {
            // Accepts a Login made elsewhere without checking it and without touching Application.
            Login = login;
        }

        public void UnlockApplication()
        {
            // Reading Application here creates the object if no sign-in has happened yet.
            Application.UnlockApp();
            IsApplicationLocked = false;
        }

        public void LockApplication(int applicationLock)
        {
            // Only records the flag, and any non-zero value means locked: 2 gives true and 0 gives
            // false. The Application is not called.
            IsApplicationLocked = applicationLock != 0;
        }

        public void Dispose()
        {
            // Reads the field rather than the property, so Dispose never creates an Application
            // just to sign out. LoginOut runs only when a Login exists.
            if (Login != null && application != null)
                application.LoginOut();
            Login = null;
        }

        private ILogin SignIn(string operatorName, string password, string companyName, byte[] modules)
        {
            object[] m = ModuleNumbers(modules);
            // Application.Login takes the twelve module arguments one by one, so the padded array
            // is spread across them.
            return Application.Login(operatorName, password, companyName,
                m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11]);
        }

        /// <summary>The modules chosen, as their numbers, padded with nulls to the twelve arguments of Login.</summary>
        private static object[] ModuleNumbers(byte[] modules)
        {
            // For bytes {1, 0, 1, 1} the list becomes 1, 3, 4 followed by nine nulls, and a null
            // array gives twelve nulls.
            var numbers = new List<object>();
            // The bytes are ModuleCollection.ToByteArray's: slot i set to 1 for module i + 1 (one slot per Module name but None,
            // the size FromByteArray takes back), so they are read here in that layout.
            if (modules != null)
                for (int i = 0; i < modules.Length; i++)
                    if (modules[i] == 1)
                        numbers.Add(i + 1);
            // More than twelve selected slots cannot be passed to Login, so they throw instead of
            // being cut.
            if (numbers.Count > MaxModules)
                throw new InvalidOperationException(string.Format("At most {0} modules can be signed in to at once.", MaxModules));
            while (numbers.Count < MaxModules)
                numbers.Add(null);
            return numbers.ToArray();
        }
    }

    /// <summary>The configuration values of the signed-in session, read through ConfigAccess.</summary>
    internal sealed class OptimaConfiguration : IOptimaConfiguration
    {
        private readonly IOptimaApplication optimaApplication;
        /// <summary>
        /// Built lazily from the Login current at first access, then reused.
        /// </summary>
        private ConfigAccess configAccess;

        public OptimaConfiguration(IOptimaApplication optimaApplication)
        {
            this.optimaApplication = optimaApplication;
        }

        private ConfigAccess Access
        {
            get
            {
                // Reading before sign-in throws rather than returning a default.
                if (!optimaApplication.IsLoggedIn)
                    throw new InvalidOperationException("The configuration is read after signing in.");
                return configAccess ?? (configAccess = new ConfigAccess(optimaApplication.Login));
            }
        }

        /// <summary>
        /// Does nothing until the configuration has been read once, or while signed out. Otherwise
        /// it hands ConfigAccess the current Login, for example after ChangeCompany has replaced
        /// it.
        /// </summary>
        public void Refresh()
        {
            if (configAccess != null && optimaApplication.IsLoggedIn)
                configAccess.RefreshConfiguration(optimaApplication.Login);
        }

        public T GetValueOrDefault<T>(string key)
        {
            string value = Access.GetValue(key);
            // A null or empty stored value gives default(T), such as false, 0 or null.
            if (string.IsNullOrEmpty(value))
                return default(T);
            // Nullable targets convert to their underlying type, so int? and int are read the same
            // way, and the boxed result casts back to T.
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(bool))
                return (T)(object)(value == "1" || value.Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase));
            if (type.IsEnum)
                return (T)Enum.Parse(type, value);
            // Other types go through Convert.ChangeType with the invariant culture, so "1.5" reads
            // as 1.5 whatever the machine's culture. Text that cannot convert throws.
            return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
