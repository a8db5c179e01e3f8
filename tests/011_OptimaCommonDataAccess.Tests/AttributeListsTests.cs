/*
 * Tests two attribute list providers against a PostgreSQL database made once per test process.
 * CreateDatabase recreates the database through the admin connection and creates the CDN tables,
 * and connectionString holds its result lazily. CreateContext turns that result into a
 * PgSqlDataContext whose company database is this same database. Each test inserts its own rows
 * with Execute, calls LoadRows with column names and row keys, and checks the rows that come back.
 * The two tests use different tables and ids, so neither test's rows show up in the other's
 * results.
 */
using System;
using System.Data;
using System.Net;
using Moq;
using Npgsql;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Logistyka;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Helpers;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    /// <summary>
    /// The lists with one row per record and attribute pair, over a company database of their own on
    /// PostgreSQL with the plain CDN tables they read: a record without attributes gives one row whose
    /// attribute columns are NULL.
    /// </summary>
    public class AttributeListsTests
    {
        /// <summary>
        /// Because the name is fixed, each run drops what an earlier run left behind.
        /// </summary>
        private const string Database = "optima_011_atrybuty";

        /// <summary>
        /// Lazy runs CreateDatabase at most once, on the first read of Value. Its default
        /// thread-safe mode covers tests that run in parallel.
        /// </summary>
        private static readonly Lazy<string> connectionString = new Lazy<string>(CreateDatabase);

        private static string CreateDatabase()
        {
            // The admin connection stays on the admin connection string's own database, since
            // PostgreSQL won't drop the database a session is using. Pooling is off, so disposing
            // the connection really closes it.
            using (var admin = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(PgSqlServer.AdminConnectionString) { Pooling = false }.ConnectionString))
            {
                admin.Open();
                // WITH (FORCE) makes PostgreSQL end other sessions on the database first; without
                // it, the drop fails while any connection is open.
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + " WITH (FORCE)", admin).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE " + Database, admin).ExecuteNonQuery();
            }
            // The same server and login as the admin connection, pointed at the new database, with
            // pooling off here as well.
            var builder = new NpgsqlConnectionStringBuilder(PgSqlServer.AdminConnectionString) { Database = Database, Pooling = false };
            using (var db = new NpgsqlConnection(builder.ConnectionString))
            {
                db.Open();
                // The names are unquoted, so PostgreSQL folds them to lower case; CDN.Firma
                // becomes cdn.firma.
                new NpgsqlCommand(@"CREATE SCHEMA CDN;
                    CREATE TABLE CDN.Firma (Fir_Numer INT, Fir_Wartosc VARCHAR(50));
                    CREATE TABLE CDN.Operatorzy (Ope_OpeID INT, Ope_Kod VARCHAR(20), Ope_Nieaktywny SMALLINT);
                    CREATE TABLE CDN.DefEtapy (DeT_DeTID INT, DeT_Kod VARCHAR(20), DeT_Typ INT, DeT_Lp INT);
                    CREATE TABLE CDN.DefAtrybuty (DeA_DeAId INT, DeA_Format INT);
                    CREATE TABLE CDN.DokAtrybuty (DAt_DAtId INT, DAt_DeAId INT, DAt_SrZId INT, DAt_DoNId INT, DAt_Kod VARCHAR(40), DAt_WartoscTxt VARCHAR(100));
                    CREATE TABLE CDN.SrsZlecenia (SrZ_SrZId INT, SrZ_SrUId INT, SrZ_KatID INT, SrZ_MagId INT, SrZ_EtapId INT, SrZ_NumerString VARCHAR(30), SrZ_NumerNr INT, SrZ_NumerPelny VARCHAR(30), SrZ_Bufor SMALLINT, SrZ_PodmiotTyp INT, SrZ_PodmiotId INT);
                    CREATE TABLE CDN.SrsUrzadzenia (SrU_SrUId INT);
                    CREATE TABLE CDN.Kategorie (Kat_KatID INT);
                    CREATE TABLE CDN.Magazyny (Mag_MagId INT);
                    CREATE TABLE CDN.DokNagView (DnV_DoNID INT, DnV_Typ INT, DnV_NumerString VARCHAR(30), DnV_NumerNr INT, DnV_NumerPelny VARCHAR(30));
                    CREATE TABLE CDN.DokNag (DoN_DoNID INT, DoN_TS_Export TIMESTAMP);", db).ExecuteNonQuery();
            }
            // The returned string still holds the login and password, which CreateContext reads
            // back out of it.
            return builder.ConnectionString;
        }

        private static PgSqlDataContext CreateContext()
        {
            var server = new NpgsqlConnectionStringBuilder(connectionString.Value);
            // Builds the connection text from the parsed parts, e.g.
            // "NETPGSQL:optima_011_atrybuty,localhost,NT=0" for database optima_011_atrybuty on
            // host localhost, and takes its SqlConnectionString.
            var companyConnection = new CalrebexConnectionString($"NETPGSQL:{server.Database},{server.Host},NT=0").SqlConnectionString;
            // NetworkCredential turns the plain password into the SecureString that OpDbCredential
            // takes.
            var credential = new OpDbCredential(server.Username, new NetworkCredential(string.Empty, server.Password).SecurePassword);
            // The IOptimaAccess mock is a loose Moq mock whose members return default values. The
            // same connection info serves both as the main connection and as
            // CompanyConnectionInfo.
            return new PgSqlDataContext(new Mock<IOptimaAccess>().Object, new OpDbSecureConnectionInfo(companyConnection, credential))
            {
                CompanyConnectionInfo = new OpDbSecureConnectionInfo(companyConnection, credential)
            };
        }

        private static void Execute(string sql)
        {
            // Each call opens its own unpooled connection and closes it when the using block ends.
            using (var db = new NpgsqlConnection(connectionString.Value))
            {
                db.Open();
                new NpgsqlCommand(sql, db).ExecuteNonQuery();
            }
        }

        [Fact]
        public void OrderList_LoadsTheRowOfAnOrderWithoutAttributesByItsKey()
        {
            // Order 501 has no attribute. Order 502 has attribute 5021 of definition 51.
            Execute(@"INSERT INTO CDN.SrsZlecenia (SrZ_SrZId, SrZ_NumerString, SrZ_NumerNr, SrZ_NumerPelny, SrZ_Bufor, SrZ_PodmiotTyp, SrZ_PodmiotId) VALUES (501, 'SRS', 1, 'SRS/1', 0, 1, 1), (502, 'SRS', 2, 'SRS/2', 0, 1, 1);
                INSERT INTO CDN.DefAtrybuty (DeA_DeAId, DeA_Format) VALUES (51, 1);
                INSERT INTO CDN.DokAtrybuty (DAt_DAtId, DAt_DeAId, DAt_SrZId, DAt_Kod, DAt_WartoscTxt) VALUES (5021, 51, 502, 'KOLOR', 'zielony')");
            var list = new ZleceniaWgAtrybutowListaDataProvider(CreateContext());

            // The keys the list gives its rows: order 501 has no attribute, so its attribute part is 0.
            var rows = new DataTable();
            // Each key is TypAndId(order id, attribute id), so order 501, which has no attribute,
            // is asked for with 0.
            list.LoadRows(rows, new[] { "SrZ_SrZId", "SrZ_NumerPelny", "DaT_DaTId" }, new object[] { new TypAndId(501, 0), new TypAndId(502, 5021) });

            Assert.Equal(2, rows.Rows.Count);
            DataRow withoutAttributes = rows.Select("SrZ_SrZId = 501")[0];
            Assert.Equal("SRS/1", withoutAttributes["SrZ_NumerPelny"]);
            // The attribute column comes back as DBNull, not 0, even though the key asked with 0.
            Assert.Equal(DBNull.Value, withoutAttributes["DaT_DaTId"]);
            // GetRowKey turns the DBNull attribute id back into 0, so the key matches the one
            // passed to LoadRows.
            Assert.Equal(new TypAndId(501, 0), list.GetRowKey(withoutAttributes));
        }

        [Fact]
        public void DocumentList_ReadsTheExportTimeOfTheDocumentHeader()
        {
            // Document 601 has an export time; document 602 has NULL.
            Execute(@"INSERT INTO CDN.DokNagView (DnV_DoNID, DnV_Typ, DnV_NumerString, DnV_NumerNr, DnV_NumerPelny) VALUES (601, 1, 'DOK', 1, 'DOK/1'), (602, 2, 'DOK', 2, 'DOK/2');
                INSERT INTO CDN.DokNag (DoN_DoNID, DoN_TS_Export) VALUES (601, '2026-03-02 10:00'), (602, NULL)");
            var list = new DokListaWgAtrybutowDataProvider(CreateContext());

            var rows = new DataTable();
            // Each key is TypAndIdAndAtrID(type, document id, attribute id), with the types
            // matching DnV_Typ 1 and 2 and 0 for no attribute.
            list.LoadRows(rows, new[] { "DnV_DoNID", "DoN_TS_Export", "StatusE" }, new object[] { new TypAndIdAndAtrID(1, 601, 0), new TypAndIdAndAtrID(2, 602, 0) });

            Assert.Equal(2, rows.Rows.Count);
            // A TIMESTAMP column comes back as a DateTime with the stored wall-clock time
            // unchanged.
            Assert.Equal(new DateTime(2026, 3, 2, 10, 0, 0), rows.Select("DnV_DoNID = 601")[0]["DoN_TS_Export"]);
            // StatusE is "E" when an export time is set, and an empty string, not DBNull, when it
            // is NULL.
            Assert.Equal("E", rows.Select("DnV_DoNID = 601")[0]["StatusE"]);
            Assert.Equal("", rows.Select("DnV_DoNID = 602")[0]["StatusE"]);
        }
    }
}
