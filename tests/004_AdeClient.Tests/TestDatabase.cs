using System.Data.Odbc;

namespace AdeClient.Tests
{
    /// <summary>
    /// The configuration database the tests log in to: PostgreSQL on 127.0.0.1 over its ODBC driver (database ade_tests,
    /// role ade, made by .ci/run), with the tables the login and the client read: operators, companies, the
    /// configuration texts (CDN.KonfigText) and the companies' exchange settings (CDN.UWDKonfig). The company's
    /// database is the same one. The driver is named by its library (psqlodbcw.so, which unixODBC finds in its
    /// driver folder on any architecture).
    /// </summary>
    internal static class TestDatabase
    {
        public const string ConnectionString = "Driver=psqlodbcw.so;Server=127.0.0.1;Port=5432;Database=ade_tests;Uid=ade;Pwd=ade";
        public const string Operator = "ADMIN";
        public const string Firm = "FIRMA";

        public static void Create()
        {
            using (var connection = new OdbcConnection(ConnectionString))
            {
                connection.Open();
                Run(connection, "DROP SCHEMA IF EXISTS cdn CASCADE");
                Run(connection, "CREATE SCHEMA cdn");
                Run(connection, "CREATE TABLE cdn.Operatorzy (Ope_OpeID int, Ope_Kod varchar(20), Ope_Nazwisko varchar(50), Ope_Haslo varchar(50), Ope_HasloChk varchar(50), Ope_Nieaktywny int)");
                Run(connection, "INSERT INTO cdn.Operatorzy VALUES (1, '" + Operator + "', 'Kowalski', '', '', 0)");
                Run(connection, "CREATE TABLE cdn.Bazy (Baz_BazID int, Baz_Nazwa varchar(50), Baz_NazwaBazy varchar(50), Baz_NazwaSerwera varchar(50), Baz_Nieaktywna int)");
                Run(connection, "INSERT INTO cdn.Bazy VALUES (1, '" + Firm + "', 'ade_tests', '', 0)");
                Run(connection, "CREATE TABLE cdn.KonfigText (KTx_key varchar(255) PRIMARY KEY, KTx_value text)");
                Run(connection, "CREATE TABLE cdn.UWDKonfig (UKn_BazID int, UKn_TypWymiany int, UKn_PartnerID int, UKn_OddzialID varchar(50), UKn_Aplikacja int, UKn_SoaSync int)");
                Run(connection, "INSERT INTO cdn.UWDKonfig VALUES (1, 0, 0, '', 0, 0)");
            }
        }

        private static void Run(OdbcConnection connection, string sql)
        {
            using (var command = new OdbcCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
