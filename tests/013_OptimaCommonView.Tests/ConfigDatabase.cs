using System;
using Npgsql;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The configuration database the login reads (operators, companies, settings), on the PostgreSQL server the
    /// tests use (.ci/run starts Debian's postgresql; OPTIMA_TEST_PGSQL overrides the administrator connection).
    /// Created once per run with 011's configuration schema, one company and the ADMIN operator starting in it.
    /// </summary>
    internal static class ConfigDatabase
    {
        public static string AdminConnectionString =>
            Environment.GetEnvironmentVariable("OPTIMA_TEST_PGSQL")
            ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database=postgres";

        public const string Name = "optima_013_tests";

        private static readonly Lazy<NpgsqlConnectionStringBuilder> database = new Lazy<NpgsqlConnectionStringBuilder>(Create);

        public static NpgsqlConnectionStringBuilder Connection => database.Value;

        private static NpgsqlConnectionStringBuilder Create()
        {
            using (var admin = new NpgsqlConnection(AdminConnectionString))
            {
                admin.Open();
                Execute(admin, "DROP DATABASE IF EXISTS " + Name);
                Execute(admin, "CREATE DATABASE " + Name);
            }
            var builder = new NpgsqlConnectionStringBuilder(AdminConnectionString) { Database = Name, Pooling = false };
            using (var db = new NpgsqlConnection(builder.ConnectionString))
            {
                db.Open();
                // 011's configuration schema (copied beside the test assembly), as the program's installation applies it.
                Execute(db, System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "src", "SqlClient", "PgSql", "KonfigSchema.sql")));
                Execute(db, "INSERT INTO CDN.Bazy (Baz_Nazwa) VALUES ('Firma Demo')");
                Execute(db, "UPDATE CDN.Operatorzy SET Ope_Startowa = (SELECT Baz_BazID FROM CDN.Bazy WHERE Baz_Nazwa = 'Firma Demo') WHERE Ope_Kod = 'ADMIN'");
            }
            return builder;
        }

        private static void Execute(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
