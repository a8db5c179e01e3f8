/*
 * Runs a PgSqlDataContext against the company and configuration databases that PgSqlServer
 * creates. CreateContext builds it as login does, from the NETPGSQL: form plus a credential, with
 * company connection info and a 30-second command timeout. The tests open a company connection,
 * run SqlClient-parameterised queries through SqlUtils, and write an operations-register entry.
 * They also page keys with the query builder, run the stage-code CASE, and expect a wrong password
 * to fail with PostgresException.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Moq;
using Npgsql;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Logistyka;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Enums;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    public class PgSqlDataContextTests
    {
        /// <summary>
        /// The company connection as the login builds it: the NETPGSQL: form of the configuration
        /// string gives the server and database, the credential carries the user and password.
        /// </summary>
        private static PgSqlDataContext CreateContext()
        {
            var admin = new NpgsqlConnectionStringBuilder(PgSqlServer.CompanyConnectionString);
            // Only the database and host go into the NETPGSQL: string; the user and password come
            // from the admin connection string through the credential.
            var connectionString = new CalrebexConnectionString($"NETPGSQL:{admin.Database},{admin.Host},NT=0").SqlConnectionString;
            var credential = new OpDbCredential(admin.Username, new NetworkCredential(string.Empty, admin.Password).SecurePassword);
            var access = new Mock<IOptimaAccess>();
            // The timeout of 30 is checked below on a command created from the company connection.
            return new PgSqlDataContext(access.Object, new OpDbSecureConnectionInfo(connectionString, credential))
            {
                CompanyConnectionInfo = new OpDbSecureConnectionInfo(connectionString, credential),
                CommandTimeout = 30
            };
        }

        [Fact]
        public void CompanyConnection_RunsParameterisedQueryThroughSqlUtils()
        {
            var context = CreateContext();

            // The connection comes back already open on the company database, and its commands
            // carry the context's timeout.
            using (var connection = context.CreateCompanyConnection())
            {
                Assert.Equal(ConnectionState.Open, connection.State);
                Assert.Equal(PgSqlServer.CompanyDatabase, connection.Database);
                Assert.Equal(30, connection.CreateCommand().CommandTimeout);
            }

            // SqlClient parameters, one typed SmallInt, run against PostgreSQL. Of the seeded
            // codes ADM, ALFA, BETA and GAMMA, only ADM and ALFA are active and start with A.
            DataTable rows = context.SqlUtils.GetSqlDataTable(
                "SELECT Knt_Kod, Knt_Nazwa1 FROM CDN.Kontrahenci WHERE Knt_Nieaktywny = @nieaktywny AND Knt_Kod LIKE @kod ORDER BY Knt_Kod",
                false, new SqlParameter("@nieaktywny", SqlDbType.SmallInt) { Value = 0 }, new SqlParameter("@kod", "A%"));

            // Columns are read in lower case because PostgreSQL folds unquoted identifiers, so
            // Knt_Kod comes back as knt_kod.
            Assert.Equal(new[] { "ADM", "ALFA" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["knt_kod"]));
            Assert.Equal("Alfa Sp. z o.o.", rows.Rows[1]["knt_nazwa1"]);
            // BETA is the only inactive contractor, so this query has exactly one possible answer.
            Assert.Equal("BETA", context.SqlUtils.GetSqlString("SELECT Knt_Kod FROM CDN.Kontrahenci WHERE Knt_Nieaktywny = @n", false, new SqlParameter("@n", 1)));
        }

        [Fact]
        public void ConfigurationQuery_IsWrittenToTheOperationsRegister()
        {
            // The SQL query tool on the configuration database (WykonanieZapytaniaSQLPresenter.WykonajZapytanie): the
            // query's rows, then the register entry, which SqlUtils writes with SqlClient parameters.
            var server = new NpgsqlConnectionStringBuilder(PgSqlServer.ConfigurationConnectionString);
            var connectionString = new CalrebexConnectionString($"NETPGSQL:{server.Database},{server.Host},NT=0").SqlConnectionString;
            var credential = new OpDbCredential(server.Username, new NetworkCredential(string.Empty, server.Password).SecurePassword);
            var context = new PgSqlDataContext(new Mock<IOptimaAccess>().Object, new OpDbSecureConnectionInfo(connectionString, credential));

            // The configuration-database calls here pass true, while the company queries above
            // pass false.
            DataTable rows = context.SqlUtils.GetSqlDataTable("SELECT Ope_Kod FROM CDN.Operatorzy", true);
            // The entry is written with object type 4009, and the check below reads it back
            // through ROP_ObiektTyp.
            context.SqlUtils.RejestrOperacjiDodaj(true, OptimaOperationType.Uzytkownika, "Wykonywanie zapytań SQL", 4009, 0, "", false);

            Assert.Equal("ADMIN", rows.Rows[0][0]);
            Assert.Equal("Wykonywanie zapytań SQL", context.SqlUtils.GetSqlString("SELECT ROP_Opis FROM CDN.RejestrOperacji WHERE ROP_ObiektTyp = 4009", true));
        }

        [Fact]
        public void KeyPageQuery_ReturnsTheRequestedRowsOnTheServer()
        {
            var context = CreateContext();
            // SelectKeyPage(column, 1, 2) skips one row and takes two. The sorted active codes are
            // ADM, ALFA and GAMMA, so ALFA and GAMMA remain.
            var sql = context.Query.SelectKeyPage("Knt_Kod", 1, 2).From("CDN.Kontrahenci").Where("Knt_Nieaktywny = 0").OrderBy("Knt_Kod").ToString();

            var codes = context.SqlUtils.GetList(sql);

            Assert.Equal(new[] { "ALFA", "GAMMA" }, codes);
        }

        [Fact]
        public void StageCodeCase_KeepsACodeWithAnApostrophe()
        {
            // The document lists show the stage through this CASE (DokListaDataProviderBase's Status column).
            using (var db = new NpgsqlConnection(PgSqlServer.CompanyConnectionString))
            {
                db.Open();
                // IF NOT EXISTS is used because the company database lives for the whole run. The
                // second code holds an apostrophe, doubled in the SQL literal.
                new NpgsqlCommand(@"CREATE TABLE IF NOT EXISTS CDN.DefEtapy (DeT_DeTID SERIAL PRIMARY KEY, DeT_Kod VARCHAR(20) NOT NULL, DeT_Typ SMALLINT NOT NULL, DeT_Lp INT NOT NULL);
                    INSERT INTO CDN.DefEtapy (DeT_Kod, DeT_Typ, DeT_Lp) VALUES ('NOWY', 3, 1), ('D''ALEJ', 3, 2)", db).ExecuteNonQuery();
            }
            var context = CreateContext();

            // The CASE text is built for stage type 3 and then run as SQL, so D'ALEJ must survive
            // being written into it.
            var stageCase = new Etapy(context, 3).SqlCaseGetKodEtapu("DeT_DeTID");

            Assert.Equal(new[] { "NOWY", "D'ALEJ" }, context.SqlUtils.GetList("SELECT " + stageCase + " FROM CDN.DefEtapy WHERE DeT_Typ = 3 ORDER BY DeT_Lp"));
        }

        [Fact]
        public void CreateConnection_WithWrongPassword_Fails()
        {
            var context = CreateContext();
            var builder = new NpgsqlConnectionStringBuilder(PgSqlServer.CompanyConnectionString);
            // A fresh connection string with only host and database is used, and prefixing wrong-
            // to the password makes the server refuse the login.
            var info = new OpDbSecureConnectionInfo(new OpPgSqlConnectionStringBuilder { DataSource = builder.Host, InitialCatalog = builder.Database }.ConnectionString,
                new OpDbCredential(builder.Username, new NetworkCredential(string.Empty, "wrong-" + builder.Password).SecurePassword));

            // Assert.Throws needs the exact type, so the server's refusal must surface as Npgsql's
            // PostgresException without being wrapped.
            Assert.Throws<PostgresException>(() => context.CreateConnection(info));
        }
    }
}
