/*
 * Creates and hands out the two test databases on one PostgreSQL server. The administrator
 * connection string comes from OPTIMA_TEST_PGSQL or a local default. Each database is dropped and
 * recreated behind a Lazy the first time its connection string is read, so this happens once per
 * run and only for databases some test uses. The configuration database gets KonfigSchema.sql from
 * the output directory, and the company database gets a CDN schema with four contractors.
 */
using System;
using System.Data.SqlClient;
using Npgsql;

namespace OptimaCommonDataAccess.Tests
{
    /// <summary>
    /// The PostgreSQL server the tests use (.ci/run starts Debian's postgresql). OPTIMA_TEST_PGSQL
    /// overrides the administrator connection; each test run creates its own company database with
    /// the plain CDN objects the tests read.
    /// </summary>
    internal static class PgSqlServer
    {
        /// <summary>
        /// When the variable is unset, the local server on port 5432 and the postgres database are
        /// used.
        /// </summary>
        public static string AdminConnectionString =>
            Environment.GetEnvironmentVariable("OPTIMA_TEST_PGSQL")
            ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database=postgres";

        public const string CompanyDatabase = "optima_011_tests";

        /// <summary>A run right after another finds the last run's pooled sessions still closing: the drop ends them.</summary>
        private const string DropForce = " WITH (FORCE)";

        /// <summary>
        /// The default mode of Lazy is thread-safe, so tests running in parallel still create the
        /// database only once.
        /// </summary>
        private static readonly Lazy<string> company = new Lazy<string>(CreateCompanyDatabase);

        public const string ConfigurationDatabase = "optima_011_konfig";

        private static readonly Lazy<string> configuration = new Lazy<string>(CreateConfigurationDatabase);

        /// <summary>The configuration database with 011's KonfigSchema.sql applied, created once per run.</summary>
        public static string ConfigurationConnectionString => configuration.Value;

        private static string CreateConfigurationDatabase()
        {
            // Pooling is off for these setup connections, so no idle session stays open on the
            // server after the using block.
            using (var admin = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AdminConnectionString) { Pooling = false }.ConnectionString))
            {
                admin.Open();
                // Dropping and recreating gives every run an empty database. DropForce ends
                // sessions still attached to the old one, which would otherwise block the drop.
                Execute(admin, "DROP DATABASE IF EXISTS " + ConfigurationDatabase + DropForce);
                Execute(admin, "CREATE DATABASE " + ConfigurationDatabase);
            }
            var builder = new NpgsqlConnectionStringBuilder(AdminConnectionString) { Database = ConfigurationDatabase, Pooling = false };
            using (var db = new NpgsqlConnection(builder.ConnectionString))
            {
                db.Open();
                // The schema script is read from src/SqlClient/PgSql under the application base
                // directory, so it must be copied to the test output. The whole file runs as one
                // command.
                Execute(db, System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "src", "SqlClient", "PgSql", "KonfigSchema.sql")));
            }
            // The returned string keeps Pooling = false, so every connection the tests open from
            // it is unpooled too.
            return builder.ConnectionString;
        }

        /// <summary>The company database, created once per run.</summary>
        public static string CompanyConnectionString => company.Value;

        private static string CreateCompanyDatabase()
        {
            using (var admin = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AdminConnectionString) { Pooling = false }.ConnectionString))
            {
                admin.Open();
                Execute(admin, "DROP DATABASE IF EXISTS " + CompanyDatabase + DropForce);
                Execute(admin, "CREATE DATABASE " + CompanyDatabase);
            }
            var builder = new NpgsqlConnectionStringBuilder(AdminConnectionString) { Database = CompanyDatabase, Pooling = false };
            using (var db = new NpgsqlConnection(builder.ConnectionString))
            {
                db.Open();
                Execute(db, "CREATE SCHEMA CDN");
                Execute(db, "CREATE TABLE CDN.Kontrahenci (Knt_KntId SERIAL PRIMARY KEY, Knt_Kod VARCHAR(20) NOT NULL, Knt_Nazwa1 VARCHAR(50) NOT NULL, Knt_Nieaktywny SMALLINT NOT NULL)");
                // Four contractors are seeded, with BETA the only inactive one; the tests depend
                // on these codes, names and flags.
                foreach (var (kod, nazwa, nieaktywny) in new[] { ("ADM", "Admiral", 0), ("ALFA", "Alfa Sp. z o.o.", 0), ("BETA", "Beta S.A.", 1), ("GAMMA", "Gamma", 0) })
                {
                    using (var insert = new NpgsqlCommand("INSERT INTO CDN.Kontrahenci (Knt_Kod, Knt_Nazwa1, Knt_Nieaktywny) VALUES (@kod, @nazwa, @nieaktywny)", db))
                    {
                        insert.Parameters.AddWithValue("kod", kod);
                        insert.Parameters.AddWithValue("nazwa", nazwa);
                        // The value is cast to short so the parameter matches the SMALLINT column.
                        insert.Parameters.AddWithValue("nieaktywny", (short)nieaktywny);
                        insert.ExecuteNonQuery();
                    }
                }
            }
            return builder.ConnectionString;
        }

        private static void Execute(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
