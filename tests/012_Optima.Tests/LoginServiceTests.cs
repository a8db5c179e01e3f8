using System;
using System.Net;
using CDNBase;
using Npgsql;
using Optima.Base.Abstractions.License;
using Optima.Common;
using Optima.Common.ApiIntegration;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Core.Abstractions;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The login service over the configuration database (011's KonfigSchema.sql on the PostgreSQL server .ci/run
    /// starts; OPTIMA_TEST_PGSQL overrides the administrator connection), and the licence state after a sign-in with
    /// no key server (the program's Application object answers every key question with a refusal).
    /// </summary>
    public class LoginServiceTests
    {
        private static string AdminConnectionString =>
            Environment.GetEnvironmentVariable("OPTIMA_TEST_PGSQL")
            ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database=postgres";

        private const string DatabaseName = "optima_012_tests";

        private static readonly Lazy<NpgsqlConnectionStringBuilder> database = new Lazy<NpgsqlConnectionStringBuilder>(() =>
        {
            using (var admin = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AdminConnectionString) { Pooling = false }.ConnectionString))
            {
                admin.Open();
                Execute(admin, "DROP DATABASE IF EXISTS " + DatabaseName);
                Execute(admin, "CREATE DATABASE " + DatabaseName);
            }
            var builder = new NpgsqlConnectionStringBuilder(AdminConnectionString) { Database = DatabaseName, Pooling = false };
            using (var db = new NpgsqlConnection(builder.ConnectionString))
            {
                db.Open();
                Execute(db, System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "src", "SqlClient", "PgSql", "KonfigSchema.sql")));
                // The company's access string: its tables stand in this same database.
                Execute(db, $"INSERT INTO CDN.Bazy (Baz_Nazwa, Baz_NazwaBazy, Baz_Dostep) VALUES ('Firma Demo', '{DatabaseName}', 'NETPGSQL:{DatabaseName},{builder.Host},NT=0')");
                Execute(db, "UPDATE CDN.Operatorzy SET Ope_Startowa = (SELECT Baz_BazID FROM CDN.Bazy WHERE Baz_Nazwa = 'Firma Demo') WHERE Ope_Kod = 'ADMIN'");
                // The company's configuration tree (CDNKONFIGLib reads it once the company is open), empty.
                Execute(db, "CREATE TABLE CDN.CfgKlucze (CFK_CfkId serial PRIMARY KEY, CFK_ParentId integer, CFK_Nazwa varchar(100), CFK_OkresOd timestamp, CFK_OkresDo timestamp);" +
                    "CREATE TABLE CDN.CfgWartosci (CFW_CfwId serial PRIMARY KEY, CFW_CfkId integer, CFW_Nazwa varchar(100), CFW_Typ integer, CFW_Wartosc varchar(1024))");
                // The banks' per-operator login methods and certificates (CDN.Banki's SposobyLogowania, Certyfikaty), empty.
                Execute(db, "CREATE TABLE CDN.BnkSposobyLogowania (BSL_BSLID serial PRIMARY KEY, BSL_BNaID integer, BSL_OpeID integer, BSL_TypLogowania integer, BSL_TypCertyfikatu integer, BSL_Login varchar(100));" +
                    "CREATE TABLE CDN.BnkCertyfikaty (BCe_BCeID serial PRIMARY KEY, BCe_BNaID integer, BCe_OpeID integer, BCe_TypOperacji integer, BCe_Thumbprint varchar(100), BCe_Content text)");
                // The company stamps a signed-in operator's forms and printouts read, none.
                Execute(db, "CREATE TABLE CDN.Pieczatki (PC_PCID serial PRIMARY KEY, PC_DataOd timestamp, PC_DataDo timestamp);" +
                    "CREATE TABLE CDN.PieczatkiJS (PCJS_PCJSID serial PRIMARY KEY, PCJS_DataOd timestamp, PCJS_DataDo timestamp)");
            }
            return builder;
        });

        private static void Execute(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        /// <summary>Runs SQL in the test database (the configuration database, which is also the company's).</summary>
        internal static void Execute(string sql)
        {
            using (var db = new NpgsqlConnection(database.Value.ConnectionString))
            {
                db.Open();
                Execute(db, sql);
            }
        }

        /// <summary>The program's Application object over the test database.</summary>
        internal static ApplicationClass NewApplication()
        {
            var db = database.Value;
            return new ApplicationClass
            {
                KonfigConnectStr = $"Provider=Npgsql;Host={db.Host};Port={db.Port};Database={db.Database};Username={db.Username};Password={db.Password}"
            };
        }

        /// <summary>The core session over the program's Application object: signs in through Application.Login.</summary>
        private sealed class Core : IOptimaCoreLoginManager
        {
            public Core(Application application) { Application = application; }
            public Application Application { get; }
            public ILogin Login { get; private set; }
            public bool IsLoggedIn => Login != null;
            public bool ApplicationLocked => false;
            public bool Disposed => false;
            public IOptimaConfiguration Configuration => null;
            public LicensePlan CurrentLicensePlan => LicensePlan.Standard;
            public event EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged { add { } remove { } }
            public void LoginOperator(string operatorName, string password, string company, byte[] modules) => Login = Application.Login(operatorName, password, company);
            public void ChangeCompany(string companyName, byte[] modules) { }
            public void LoginDomain(string companyName, byte[] modules, bool noFirmLogin = false) { }
            public void AuthorizeOperator(string operatorName, string password, byte[] modules) { }
            public void ProvideLogin(ILogin login) { Login = login; }
            public void Logout() { Login = null; }
            public void UnlockApplication() { }
            public void LockApplication(int applicationLock) { }
            public void SetConfigDatabaseProperties(string a, string b, string c, string d, bool e) { }
            public void SetCompanyDatabaseProperties(string a, string b, string c, string d, bool e) { }
            public void ApplyLicensePlan(LicensePlan licensePlan) { }
            public void Dispose() { }
        }

        /// <summary>The context as the start builds it: the Application over the configuration database, the data
        /// context, the licence manager and an empty login; the login service over them.</summary>
        internal static LoginService Start(out OptimaContext context)
        {
            return Start(out context, out _);
        }

        /// <summary>
        /// The company's access string (CDN.Bazy) names no user, so the sign-in leaves the company connection without
        /// one; this server asks for a password: the company connection gets the test server's.
        /// </summary>
        internal static void UseTestServerCredential(OptimaContext context)
        {
            var server = new NpgsqlConnectionStringBuilder(AdminConnectionString);
            context.Data.CompanyConnectionInfo = new OpDbSecureConnectionInfo(
                new CalrebexConnectionString("NETPGSQL:" + DatabaseName + "," + server.Host + ",NT=0").SqlConnectionString,
                new OpDbCredential(server.Username, new NetworkCredential(string.Empty, server.Password).SecurePassword));
        }

        private static LoginService Start(out OptimaContext context, out Core core)
        {
            var db = database.Value;
            var application = NewApplication();
            core = new Core(application);
            var access = new OptimaAccess();
            access.CreateApplicationObject(core);

            context = OptimaContext.Instance;
            context.OptimaAccess = access;
            var loginData = new LoginData(context);
            context.LoginData = loginData;
            var credential = new OpDbCredential(db.Username, new NetworkCredential(string.Empty, db.Password).SecurePassword);
            var connectionString = new CalrebexConnectionString($"NETPGSQL:{db.Database},{db.Host},NT=0").SqlConnectionString;
            context.Data = new PgSqlDataContext(access, new OpDbSecureConnectionInfo(connectionString, credential)) { CommandTimeout = 30 };
            var procedures = new ProcedureInfoManager();
            context.LicenseManager = new LicenseManager(new LicenseRegistry(procedures.GetProcedures()), new LicenseLoader(access, () => false), procedures, access);
            return new LoginService(access, loginData, context.Data);
        }

        [Fact]
        public void OperatorPropertiesComeFromTheConfigurationDatabase()
        {
            var service = Start(out var context, out _);

            Assert.True(service.GetOperatorProperties("ADMIN", true));

            Assert.Equal("Firma Demo", context.LoginData.CompanyName);
            Assert.True(context.LoginData.IsAdmin);
            Assert.True(context.LoginData.OperatorId > 0);

            // An operator the database does not hold reads nothing and says so; a company it does not hold is refused.
            Assert.False(service.GetOperatorProperties("NIKT"));
            Assert.False(context.LoginData.LastGetOperatorPropertiesResult);
            Assert.Throws<ApplicationException>(() => service.ReloadModulesForFirm("Firma Nieznana"));
        }

        [Fact]
        public void SignedInWithoutKeyHoldsNoLicence()
        {
            var service = Start(out var context, out _);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            Assert.True(context.OptimaAccess.IsLoggedIn);

            // The operator's modules, as the login window hands them to the licence manager after signing in.
            var licences = context.LicenseManager;
            licences.SetUserLicenses(context.LoginData.CurrentModules);

            Assert.False(licences.HasLicense(License.Faktury));
            Assert.False(licences.HasAnyOfLicense(License.KsiegaHandlowa, License.KsiegaPodatkowa, License.KSeF));
            Assert.Equal(License.None, licences.GetCurrentLicenseCollection().LicenseSet);
        }

        /// <summary>
        /// An AI assistant command (recalculating an employee's absence limits through the payroll employee service) asks the licence manager
        /// before it may run: signed in without a key, it is not eligible; run anyway without its parameters, it reports
        /// failure before any database work.
        /// </summary>
        [Fact]
        public void AiCommandIsNotEligibleWithoutLicenceAndFailsWithoutParameters()
        {
            var service = Start(out var context, out _);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            context.LicenseManager.SetUserLicenses(context.LoginData.CurrentModules);

            var logic = typeof(OptimaContext).Assembly;
            var command = Activator.CreateInstance(logic.GetType("RecalcAbsenceLimit.RecalcAbsenceLimitCommand", true), true);
            Assert.False((bool)command.GetType().GetMethod("IsEligible").Invoke(command, null));

            var parameters = new System.Collections.Generic.Dictionary<string, object> { { "pracownik_akronim", "KOWALSKI" } };
            var result = command.GetType().GetMethod("Execute").Invoke(command, new object[] { parameters, "przeliczono", "nie przeliczono" });
            Assert.False((bool)result.GetType().GetMethod("IsEnabled", Type.EmptyTypes).Invoke(result, null));
        }
    }
}
