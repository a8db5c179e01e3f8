/*
 * Stores the latest client profile snapshot as JSON in the company configuration table CDN.Firma
 * and reads it back, tying each stored profile to the database it was created in. The snapshot
 * text is kept under Fir_Numer 3425 and its creation time under 3426. SaveLastAsync writes both
 * rows in one transaction. LoadLastAsync and TryGetLastGeneratedAtAsync accept only stored text
 * that begins with the schema_version 2 prefix. Each async method opens its own company connection
 * and turns any exception into a logged warning plus a null or false result.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Common.DataAccess;
using Dapper;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Optima.Common.Logic.AiAgent.ClientProfile.Host;
using Optima.Common.Logic.AiAgent.ClientProfile.Report;

namespace Optima.Common.Logic.AiAgent.ClientProfile
{
    /// <summary>
    /// Keeps the last created client profile in the company configuration table (CDN.Firma).
    /// The stored profile is bound to the name of the company database it was created for.
    /// </summary>
    internal sealed class ClientProfileSnapshotStore : IClientProfileSnapshotStore
    {
        private readonly IOptimaHostContext _hostContext;
        private readonly ILogger<ClientProfileSnapshotStore> _logger;

        public ClientProfileSnapshotStore(IOptimaHostContext hostContext, ILogger<ClientProfileSnapshotStore> logger)
        {
            _hostContext = hostContext;
            _logger = logger;
        }

        /// <summary>
        /// Reads the stored text and DB_NAME() in one query on the same connection. The TOP 1
        /// subquery yields NULL when no 3425 row exists, so QuerySingleAsync still gets exactly one
        /// row, and TryParse then returns null.
        /// </summary>
        public async Task<ClientProfileSnapshot> LoadLastAsync(CancellationToken cancellationToken)
        {
            try
            {
                using (var db = _hostContext.CreateCompanyConnection())
                {
                    db.Open();
                    var row = await db.QuerySingleAsync<StoreRow>(new CommandDefinition(@"SELECT
                  (SELECT TOP 1 Fir_Wartosc FROM CDN.Firma WHERE Fir_Numer = @valueNumber) AS Value,
                  DB_NAME() AS DatabaseName",
                        new { valueNumber = 3425 }, cancellationToken: cancellationToken)).ConfigureAwait(false);

                    // Malformed JSON makes TryParse throw, and the catch below turns that into
                    // null.
                    return TryParse(row.Value, row.DatabaseName);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Client profile: failed to read the last profile from company configuration");
                return null;
            }
        }

        public async Task<string> TryGetCompanyDatabaseNameAsync(CancellationToken cancellationToken)
        {
            try
            {
                using (var db = _hostContext.CreateCompanyConnection())
                {
                    db.Open();
                    return await db.ExecuteScalarAsync<string>(new CommandDefinition("SELECT DB_NAME()", cancellationToken: cancellationToken)).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Client profile: failed to read the company database name");
                return null;
            }
        }

        public async Task<DateTime?> TryGetLastGeneratedAtAsync(CancellationToken cancellationToken)
        {
            try
            {
                using (var db = _hostContext.CreateCompanyConnection())
                {
                    db.Open();
                    // Style 120 matches the "yyyy-MM-dd HH:mm:ss" text SaveLastAsync writes, and
                    // unreadable text becomes NULL instead of an error. The EXISTS clause returns
                    // a date only while row 3425 holds a schema 2 profile. The prefix is escaped
                    // because the "_" in schema_version is a LIKE wildcard for any single
                    // character.
                    return await db.ExecuteScalarAsync<DateTime?>(new CommandDefinition(@"SELECT TOP 1 TRY_CONVERT(datetime, d.Fir_Wartosc, 120)
              FROM CDN.Firma d
              WHERE d.Fir_Numer = @dateNumber
                AND EXISTS (SELECT 1 FROM CDN.Firma v WHERE v.Fir_Numer = @valueNumber AND v.Fir_Wartosc LIKE @prefix)",
                        new { dateNumber = 3426, valueNumber = 3425, prefix = new DbString { Value = EscapeLike(@"{""schema_version"":2,") + "%", IsAnsi = false, Length = -1 } }, cancellationToken: cancellationToken)).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Client profile: failed to read the last profile date from company configuration");
                return null;
            }
        }

        public async Task<bool> SaveLastAsync(ClientProfileSnapshot snapshot, CancellationToken cancellationToken)
        {
            try
            {
                using (var db = _hostContext.CreateCompanyConnection())
                {
                    db.Open();
                    using (var tx = db.BeginTransaction())
                    {
                        // The IF block compares the snapshot's database name with the connected
                        // database and selects 0 without writing anything on a mismatch. Each row
                        // is upserted by UPDATE, then INSERT when @@ROWCOUNT is 0. ExecuteScalar
                        // returns the first selected value, so 1 means both rows were written.
                        var affected = await db.ExecuteScalarAsync<int>(new CommandDefinition(@"IF DB_NAME() <> LTRIM(RTRIM(@database))
              BEGIN
                  SELECT 0;
                  RETURN;
              END

              UPDATE CDN.Firma SET Fir_Wartosc = @value WHERE Fir_Numer = @valueNumber;
              IF @@ROWCOUNT = 0
                  INSERT INTO CDN.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis) VALUES (@valueNumber, @value, N'');

              UPDATE CDN.Firma SET Fir_Wartosc = @generatedAt WHERE Fir_Numer = @dateNumber;
              IF @@ROWCOUNT = 0
                  INSERT INTO CDN.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis) VALUES (@dateNumber, @generatedAt, N'');

              SELECT 1;",
                            new
                            {
                                database = snapshot.DatabaseName,
                                value = new DbString { Value = Serialize(snapshot), IsAnsi = false, Length = -1 },
                                generatedAt = snapshot.GeneratedAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                                valueNumber = 3425,
                                dateNumber = 3426
                            }, tx, cancellationToken: cancellationToken)).ConfigureAwait(false);
                        // The commit also runs on the mismatch path, where it has no writes to
                        // apply.
                        tx.Commit();

                        if (affected == 0)
                            _logger.LogWarning("Client profile: profile not saved, the company database changed during creation");

                        return affected == 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Client profile: failed to save the profile to company configuration");
                return false;
            }
        }

        /// <summary>
        /// Used for both writing and reading. Formatting.None produces compact JSON with no
        /// whitespace, which matters because the prefix checks match the stored text literally.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.None,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
            StringEscapeHandling = StringEscapeHandling.Default
        };

        internal static string Serialize(ClientProfileSnapshot snapshot)
        {
            return JsonConvert.SerializeObject(snapshot, SerializerSettings);
        }

        /// <summary>
        /// Accepts a profile only after three checks: the text starts with the schema 2 prefix, the
        /// deserialized SchemaVersion equals 2, and the stored database name matches the given
        /// name. The name comparison trims both sides and ignores case, with a null name treated as
        /// empty, so "Firma " matches "firma".
        /// </summary>
        internal static ClientProfileSnapshot TryParse(string value, string databaseName)
        {
            if (string.IsNullOrWhiteSpace(value) || !value.StartsWith("{\"schema_version\":2,", StringComparison.Ordinal))
                return null;

            var snapshot = JsonConvert.DeserializeObject<ClientProfileSnapshot>(value, SerializerSettings);

            if (snapshot == null || snapshot.SchemaVersion != 2)
                return null;

            if (!string.Equals(snapshot.DatabaseName.Trim(), (databaseName ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                return null;

            snapshot.Normalize();
            return snapshot;
        }

        /// <summary>
        /// "[" is replaced first so the brackets added for "%" and "_" are not escaped again;
        /// "schema_version" becomes "schema[_]version".
        /// </summary>
        private static string EscapeLike(string value)
        {
            return value.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// Dapper fills these properties from the Value and DatabaseName column aliases in the
        /// LoadLastAsync query.
        /// </summary>
        private sealed class StoreRow
        {
            public string Value { get; set; }
            public string DatabaseName { get; set; }
        }
    }
}
