/*
 * Lists of the login window are checked against a PostgreSQL configuration database reached
 * through PgSqlServer.ConfigurationConnectionString. Each test first inserts its own rows with
 * plain Npgsql commands. It then reads them back through OpeListaLoginDataProvider or
 * BazListaDataProvider over the context that CreateConfigurationContext builds. The rows carry
 * test-specific prefixes (Listy, STRONA, Indeks, Opis), and every provider query filters on them,
 * so other rows in the shared database stay out of the counts and pages. Nothing here deletes the
 * inserted rows.
 */
using System.Data;
using System.Net;
using Moq;
using Npgsql;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Main;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    /// <summary>
    /// The lists of the login window (operators, companies) over the configuration database made by
    /// KonfigSchema.sql on PostgreSQL, filtered the way the login presenter filters them.
    /// </summary>
    public class LoginListsTests
    {
        /// <summary>
        /// Builds the provider's context from the same server the tests insert through: the
        /// database and host go into a NETPGSQL connection string, and the user name and password
        /// go into an OpDbCredential.
        /// </summary>
        private static PgSqlDataContext CreateConfigurationContext()
        {
            var server = new NpgsqlConnectionStringBuilder(PgSqlServer.ConfigurationConnectionString);
            var connectionString = new CalrebexConnectionString($"NETPGSQL:{server.Database},{server.Host},NT=0").SqlConnectionString;
            // NetworkCredential, with an empty user name, serves only to turn the plain password
            // into the SecureString that OpDbCredential takes.
            var credential = new OpDbCredential(server.Username, new NetworkCredential(string.Empty, server.Password).SecurePassword);
            return new PgSqlDataContext(new Mock<IOptimaAccess>().Object, new OpDbSecureConnectionInfo(connectionString, credential));
        }

        [Fact]
        public void CompanyList_LeavesOutCompaniesBarredToTheOperator()
        {
            using (var db = new NpgsqlConnection(PgSqlServer.ConfigurationConnectionString))
            {
                db.Open();
                // Adds operator LISTY and three companies sized 12, 34 and 56. It marks 'Listy
                // nieaktywna' inactive and bars 'Listy zakazana' to LISTY through a BazZakazy row
                // that pairs the two ids by code and name.
                new NpgsqlCommand(@"INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko) VALUES ('LISTY', 'Listy');
                    INSERT INTO CDN.Bazy (Baz_Nazwa, Baz_RozmiarBazy) VALUES ('Listy otwarta', 12), ('Listy zakazana', 34), ('Listy nieaktywna', 56);
                    UPDATE CDN.Bazy SET Baz_Nieaktywna = 1 WHERE Baz_Nazwa = 'Listy nieaktywna';
                    INSERT INTO CDN.BazZakazy (BZa_OpeID, BZa_BazID) SELECT Ope_OpeID, Baz_BazID FROM CDN.Operatorzy, CDN.Bazy WHERE Ope_Kod = 'LISTY' AND Baz_Nazwa = 'Listy zakazana'", db).ExecuteNonQuery();
            }
            var context = CreateConfigurationContext();

            var operators = new OpeListaLoginDataProvider(context);
            // The insert leaves the operator id to the database, so it is read back through the
            // login list by code.
            DataRow oper = operators.GetFirstMatchingRow(new[] { "Ope_OpeId", "Ope_Kod" }, "Ope_Kod = 'LISTY'", new string[0]);
            int operatorId = System.Convert.ToInt32(oper["Ope_OpeId"]);

            var companies = new BazListaDataProvider(context, operatorId);
            // Of the three Listy companies, Baz_Nieaktywna = 0 drops the inactive one and the NOT
            // IN subquery drops the barred one, leaving only 'Listy otwarta'.
            companies.ApplyDynamicFilters($"Baz_Nieaktywna = 0 AND Baz_BazID NOT In(Select BZa_BazID From CDN.BazZakazy Where BZa_OpeID = {operatorId})");

            Assert.Equal(1, companies.GetTotalCount("Baz_Nazwa LIKE 'Listy%'"));
            Assert.Equal("Listy otwarta", companies.GetFirstMatchingRow(new[] { "Baz_BazId", "Baz_Nazwa" }, "Baz_Nazwa LIKE 'Listy%'", new string[0])["Baz_Nazwa"]);

            // Without the login's filter the barred company is listed with the size -1.
            var all = new BazListaDataProvider(context, operatorId);
            Assert.Equal(-1, System.Convert.ToInt32(all.GetFirstMatchingRow(new[] { "Baz_Nazwa", "Rozmiar" }, "Baz_Nazwa = 'Listy zakazana'", new string[0])["Rozmiar"]));
            // For a company not barred, Rozmiar gives the stored Baz_RozmiarBazy, here 12.
            Assert.Equal(12, System.Convert.ToInt32(all.GetFirstMatchingRow(new[] { "Baz_Nazwa", "Rozmiar" }, "Baz_Nazwa = 'Listy otwarta'", new string[0])["Rozmiar"]));
        }

        /// <summary>The filter builder's syntax check runs a filter on the list's own field Rozmiar, an expression and no column.</summary>
        [Fact]
        public void CompanyList_FilterCheckTakesTheListsOwnFields()
        {
            // No assertion: the test passes when the check throws nothing. The provider is built
            // without an operator id.
            new BazListaDataProvider(CreateConfigurationContext()).TestQueryWithIncludedFilter("Rozmiar = 12");
        }

        [Fact]
        public void OperatorListWithAllItem_PagesRunAcrossTheAllItemAndTheOperators()
        {
            var ids = new System.Collections.Generic.List<object>();
            using (var db = new NpgsqlConnection(PgSqlServer.ConfigurationConnectionString))
            {
                db.Open();
                new NpgsqlCommand("INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko) VALUES ('STRONA1', 'Strona'), ('STRONA2', 'Strona'), ('STRONA3', 'Strona')", db).ExecuteNonQuery();
                // The ids are read in code order, which is the sort passed to GetKeyPage, so
                // ids[0..2] are STRONA1 to STRONA3.
                using (var reader = new NpgsqlCommand("SELECT Ope_OpeID FROM CDN.Operatorzy WHERE Ope_Kod LIKE 'STRONA%' ORDER BY Ope_Kod", db).ExecuteReader())
                    while (reader.Read())
                        ids.Add(reader.GetInt32(0));
            }
            var operators = new OpeListaLoginDataProvider(CreateConfigurationContext()) { AddAllItem = true };
            // The filter keeps the three STRONA operators and also names -1, the all item's key in
            // the expected pages.
            string filter = "Ope_Kod LIKE 'STRONA%' OR Ope_OpeId = -1";

            // The list reads: the all item, STRONA1, STRONA2, STRONA3.
            Assert.Equal(new object[] { -1, ids[0] }, operators.GetKeyPage(0, 2, filter, new[] { "Ope_Kod" }));
            // A start index of 2 with page size 2 skips the all item and STRONA1, giving STRONA2
            // and STRONA3.
            Assert.Equal(new object[] { ids[1], ids[2] }, operators.GetKeyPage(2, 2, filter, new[] { "Ope_Kod" }));
        }

        [Fact]
        public void CompanyList_GivesTheRowIndexTheGridFocusesOnPostgreSql()
        {
            using (var db = new NpgsqlConnection(PgSqlServer.ConfigurationConnectionString))
            {
                db.Open();
                // The names are inserted as A, C, B. Sorted by name, 'Indeks C' is third, so the
                // expected zero-based index 2 follows the sort, not the insertion order.
                new NpgsqlCommand("INSERT INTO CDN.Bazy (Baz_Nazwa) VALUES ('Indeks A'), ('Indeks C'), ('Indeks B')", db).ExecuteNonQuery();
            }
            var companies = new BazListaDataProvider(CreateConfigurationContext());
            DataRow row = companies.GetFirstMatchingRow(new[] { "Baz_BazId", "Baz_Nazwa" }, "Baz_Nazwa = 'Indeks C'", new string[0]);

            // PostgreSQL counts in bigint: the preceding rows are still counted.
            Assert.Equal(2, companies.GetRowIndex(row, "Baz_Nazwa LIKE 'Indeks%'", new[] { "Baz_Nazwa" }));
        }

        [Fact]
        public void CompanyList_UniqueValuesAreLimitedOnPostgreSql()
        {
            using (var db = new NpgsqlConnection(PgSqlServer.ConfigurationConnectionString))
            {
                db.Open();
                new NpgsqlCommand(@"INSERT INTO CDN.Bazy (Baz_Nazwa, Baz_Opis) VALUES ('Opis 1', 'Biuro'), ('Opis 2', 'Biuro'), ('Opis 3', 'Hurtownia'), ('Opis 4', 'Sklep')", db).ExecuteNonQuery();
            }
            var companies = new BazListaDataProvider(CreateConfigurationContext());

            // There are three distinct descriptions (Biuro appears twice). A limit of 2 returns
            // Biuro and Hurtownia.
            Assert.Equal(new object[] { "Biuro", "Hurtownia" }, companies.GetUniqueValues("Baz_Opis", "Baz_Nazwa LIKE 'Opis%'", 2));
            // A limit of -1 returns all three distinct values.
            Assert.Equal(3, companies.GetUniqueValues("Baz_Opis", "Baz_Nazwa LIKE 'Opis%'", -1).Length);
        }
    }
}
