using System;
using Npgsql;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The configuration database the login reads (operators, companies, settings), on the PostgreSQL server the
    /// tests use (.ci/run starts Debian's postgresql; OPTIMA_TEST_PGSQL overrides the administrator connection).
    /// Created once per run with the CDN objects the login presenter and its service read.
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
                Execute(db, "CREATE SCHEMA CDN");
                Execute(db, "CREATE TABLE CDN.Bazy (Baz_BazID SERIAL PRIMARY KEY, Baz_Nazwa VARCHAR(40) NOT NULL, Baz_Opis VARCHAR(255) NOT NULL DEFAULT '', " +
                            "Baz_Nieaktywna SMALLINT NOT NULL DEFAULT 0, Baz_Dostep SMALLINT NOT NULL DEFAULT 0, Baz_DostepnaWPM SMALLINT NOT NULL DEFAULT 0, " +
                            "Baz_DostepnaWBIP SMALLINT NOT NULL DEFAULT 0, Baz_DostepnaWPPK SMALLINT NOT NULL DEFAULT 0, Baz_RozmiarBazy INT NOT NULL DEFAULT 0, " +
                            "Baz_RozmiarDanychBin INT NOT NULL DEFAULT 0, Baz_SQLSerwer VARCHAR(100) NOT NULL DEFAULT '', Baz_SQLBaza VARCHAR(100) NOT NULL DEFAULT '')");
                Execute(db, "CREATE TABLE CDN.BazZakazy (BZa_BZaID SERIAL PRIMARY KEY, BZa_BazID INT NOT NULL, BZa_OpeID INT NOT NULL)");
                Execute(db, "CREATE TABLE CDN.Konfig (Kon_Numer INT NOT NULL, Kon_Lp INT NOT NULL, Kon_Wartosc VARCHAR(1024))");
                Execute(db, "CREATE TABLE CDN.Operatorzy (Ope_OpeID SERIAL PRIMARY KEY, Ope_Kod VARCHAR(8) NOT NULL, Ope_Nazwisko VARCHAR(50) NOT NULL DEFAULT '', " +
                            "Ope_Haslo VARCHAR(100) NOT NULL DEFAULT '', Ope_HasloChk VARCHAR(100) NOT NULL DEFAULT '', Ope_Startowa INT, " +
                            "Ope_TylkoStartowa SMALLINT NOT NULL DEFAULT 0, Ope_Administrator SMALLINT NOT NULL DEFAULT 0, Ope_UproszczoneFakturowanie SMALLINT NOT NULL DEFAULT 0, " +
                            "Ope_PelneMenu SMALLINT NOT NULL DEFAULT 0, Ope_BlokadaTylkoWynagrodzen SMALLINT NOT NULL DEFAULT 0, Ope_BlokadaPlac SMALLINT NOT NULL DEFAULT 0, " +
                            "Ope_Nieaktywny SMALLINT NOT NULL DEFAULT 0)");
                Execute(db, "INSERT INTO CDN.Bazy (Baz_Nazwa) VALUES ('Firma Demo')");
                Execute(db, "INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko, Ope_Startowa, Ope_Administrator) VALUES ('ADMIN', 'Administrator', 1, 1)");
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
