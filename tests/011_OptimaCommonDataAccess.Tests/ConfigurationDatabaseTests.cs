/*
 * Checks the PostgreSQL connection-string provider against a real server. The first test points
 * the current user's login registry value at the test configuration database in the NETPGSQL:
 * form. The provider then reads that value back, and a data context built from the result queries
 * the database. Afterwards the registry value is restored, or removed if it did not exist. The
 * second test checks that the provider parses the NETPGSQL: form and rejects the NET: form.
 */
using System.Data.SqlClient;
using System.IO;
using System.Net;
using Microsoft.Win32;
using Moq;
using Npgsql;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    public class ConfigurationDatabaseTests
    {
        [Fact]
        public void LoginSetting_OpensTheConfigurationDatabaseOnPostgreSql()
        {
            var server = new NpgsqlConnectionStringBuilder(PgSqlServer.ConfigurationConnectionString);
            string loginKey = Path.Combine(new RegistryHelper().ApplicationRegistrySubPath, "Login");
            object setting;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(loginKey))
            {
                // The workstation's own setting (the README's) is put back afterwards.
                setting = key.GetValue("KonfigConnectStr");
                // The value read just above is kept in setting. Null means none existed, and the
                // finally block then deletes the value instead of writing one back.
                key.SetValue("KonfigConnectStr", $"NETPGSQL:{server.Database},{server.Host},NT=0");
            }
            try
            {
                // GetConnection(null) parses the value just written to the registry, so the
                // catalog must be the test configuration database.
                var (builder, info) = PgSqlProvider.PgSqlConnectionStringProvider.Instance().GetConnection(null);
                Assert.Equal(PgSqlServer.ConfigurationDatabase, builder.InitialCatalog);

                var access = new Mock<IOptimaAccess>();
                access.Setup(a => a.DatabaseType).Returns(DbServerType.PostgreSql);
                // The password moves from the admin connection string into a SecureString through
                // NetworkCredential; the user name stays plain.
                var credential = new OpDbCredential(server.Username, new NetworkCredential(string.Empty, server.Password).SecurePassword);
                var context = new PgSqlDataContext(access.Object, new OpDbSecureConnectionInfo(info.ConnectionString, credential));

                Assert.StartsWith("PostgreSQL", context.SqlUtils.GetSqlServerInfo().SimpleVersionName);
                // A SqlClient parameter is passed to a PostgreSQL context, so the context must
                // carry it over. The seeded ADMIN operator must come back named Administrator.
                Assert.Equal("Administrator", context.SqlUtils.GetSqlString(
                    "SELECT Ope_Nazwisko FROM CDN.Operatorzy LEFT JOIN CDN.Bazy ON Ope_Startowa = Baz_BazId WHERE Ope_Kod = @opeKod AND Ope_Nieaktywny = 0",
                    true, new SqlParameter("@opeKod", "ADMIN")));
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(loginKey, true))
                {
                    if (setting == null)
                        key?.DeleteValue("KonfigConnectStr", false);
                    else
                        key?.SetValue("KonfigConnectStr", setting);
                }
            }
        }

        [Fact]
        public void PostgreSqlProvider_RefusesTheMsSqlForm()
        {
            var provider = PgSqlProvider.PgSqlConnectionStringProvider.Instance();

            Assert.Equal("127.0.0.1", provider.ParseConnectionString("NETPGSQL:optima_konfig,127.0.0.1,NT=0").Item1.DataSource);
            // The NET: prefix without PGSQL is refused with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => provider.ParseConnectionString("NET:optima_konfig,127.0.0.1,NT=0"));
        }
    }
}
