/*
 * Reads an XL instance's SQL settings from its configuration file, checks the XL database for the
 * columns, procedures, change tracking and version rows the integration needs, applies a migration
 * script, and runs time-boxed diagnostic queries. XlDatabaseSettings is the shared input, and
 * asking it for a connection string also validates it. XlSchema.ValidationSql returns an issue
 * list and procedure parameter metadata. Validate turns any issue into an XlSchemaException.
 * XlDatabaseUpdate checks prerequisites, then Apply wraps a pre-check, the script and a post-check
 * in one transaction. DiagnosticSqlSession spreads one fifteen-second budget over opening the
 * connection and all of its queries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace NorvoNor
{
    /// <summary>
    /// Wraps missing or unusable configuration and failed connections, keeping the original failure
    /// as the inner exception when there is one.
    /// </summary>
    public sealed class XlDatabaseUnavailableException : InvalidOperationException
    {
        public XlDatabaseUnavailableException(string message, Exception inner = null)
            : base(message, inner) { }
    }

    public sealed class XlDatabaseSettings
    {
        public const string ConfigurationFileName = "WelbelioXlGalneVexAtomStoreSOAP.exe.config";
        public string Server { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool TrustedConnection { get; set; }
        public int WsId { get; set; }

        /// <summary>
        /// Builds the connection string and doubles as the settings check: a blank Server or
        /// Database, or a WsId of zero or less, throws before any connection is tried. With a
        /// trusted connection, User and Password are emptied.
        /// </summary>
        public string ConnectionString(int connectTimeout = 15)
        {
            if (string.IsNullOrWhiteSpace(Server) ||
                string.IsNullOrWhiteSpace(Database) ||
                WsId <= 0)
                throw new XlDatabaseUnavailableException(
                    "Niepelna konfiguracja SQL lub IdWs instancji XL.");
            return new SqlConnectionStringBuilder
            {
                DataSource = Server,
                InitialCatalog = Database,
                IntegratedSecurity = TrustedConnection,
                UserID = TrustedConnection ? "" : User,
                Password = TrustedConnection ? "" : Password,
                ConnectTimeout = connectTimeout,
                ApplicationName = "NorvoNor",
            }.ConnectionString;
        }

        /// <summary>
        /// Turns a missing file or folder, malformed XML and bad arguments into
        /// XlDatabaseUnavailableException; other IO errors pass through unchanged.
        /// </summary>
        public static XlDatabaseSettings Load(string instanceDirectory)
        {
            try
            {
                return LoadConfiguration(instanceDirectory);
            }
            catch (IOException exception) when (exception is FileNotFoundException ||
                exception is DirectoryNotFoundException)
            {
                throw new XlDatabaseUnavailableException(
                    "Brak konfiguracji Webservice XL.", exception);
            }
            catch (System.Xml.XmlException exception)
            {
                throw new XlDatabaseUnavailableException(
                    "Niepoprawny XML konfiguracji Webservice XL.", exception);
            }
            catch (ArgumentException exception)
            {
                // This also covers what ToDictionary throws for two settings with the same name or
                // one without a name attribute, and what Path.GetFullPath throws for a null or
                // malformed directory.
                throw new XlDatabaseUnavailableException(
                    "Niepoprawne ustawienia konfiguracji Webservice XL.", exception);
            }
        }

        private static XlDatabaseSettings LoadConfiguration(string instanceDirectory)
        {
            var configuration = XDocument.Load(Path.Combine(
                Path.GetFullPath(instanceDirectory), ConfigurationFileName));
            var section = configuration.Root?.Element("userSettings")?
                .Element("WelbelioXlGalneVexAtomStoreSOAP.SettingsMain");
            if (section == null)
                throw new XlDatabaseUnavailableException(
                    "Brak sekcji konfiguracji Webservice XL.");
            // Maps setting names to their value text; a missing setting or value element reads as
            // null, so the checks below decide what is required.
            var values = section.Elements("setting")
                .ToDictionary(x => (string)x.Attribute("name"),
                    x => (string)x.Element("value"));
            Func<string, string> value = name => values.ContainsKey(name) ? values[name] : null;
            int wsId;
            bool trusted;
            // A missing or unparsable IdWs or SQLTrustedConnection fails here; the boolean accepts
            // True or false in any letter case.
            if (!int.TryParse(value("IdWs"), out wsId) ||
                !bool.TryParse(value("SQLTrustedConnection"), out trusted))
                throw new XlDatabaseUnavailableException(
                    "Brak poprawnych ustawien IdWs lub SQLTrustedConnection.");
            var result = new XlDatabaseSettings
                {
                    Server = value("SQLServerName"),
                    Database = value("SQLDatabase"),
                    User = value("SQLUserID"),
                    Password = value("SQLPassword"),
                    TrustedConnection = trusted,
                    WsId = wsId,
                };
            // Called only for its checks, so incomplete settings fail at load time rather than at
            // the first connection.
            result.ConnectionString();
            return result;
        }
    }

    public sealed class XlSchemaException : Exception
    {
        public XlSchemaException(string message) : base(message) { }
    }

    public static class XlSchema
    {
        public const string ValidationSql = @"
SET NOCOUNT ON;
DECLARE @Issues TABLE (Issue nvarchar(400));
DECLARE @Columns TABLE (TableName sysname, ColumnName sysname);
INSERT INTO @Columns VALUES
('WELBELIO_ArticleStock','ID'),('WELBELIO_ArticleStock','WsId'),('WELBELIO_ArticleStock','Code'),
('WELBELIO_ArticleStock','EAN'),('WELBELIO_ArticleStock','Quantity'),('WELBELIO_ArticleStock','Unit'),
('WELBELIO_ArticleStock','Warehouse'),('WELBELIO_ArticleStock','LastUpdate'),('WELBELIO_ArticleStock','ArticleId'),
('WELBELIO_SyncObjectsVersion','ID'),('WELBELIO_SyncObjectsVersion','LastVersion'),('WELBELIO_SyncObjectsVersion','TypeId'),('WELBELIO_SyncObjectsVersion','WsId'),
('WELBELIO_SyncObjectsTypes','ID'),('WELBELIO_SyncObjectsTypes','Description'),('WELBELIO_SyncObjectsTypes','TypeId'),('WELBELIO_SyncObjectsTypes','TableName'),
('WELBELIO_SyncObjects','ID'),('WELBELIO_SyncObjects','FId1'),('WELBELIO_SyncObjects','FId2'),
('WELBELIO_SyncObjects','TypeId'),('WELBELIO_SyncObjects','ObjectId'),('WELBELIO_SyncObjects','ObjectTypeId'),
('WELBELIO_SyncObjects','Object2Id'),('WELBELIO_SyncObjects','Object2TypeId');
INSERT INTO @Issues
SELECT N'Brak kolumny CDN.' + TableName + '.' + ColumnName FROM @Columns
WHERE COL_LENGTH(N'CDN.' + TableName, ColumnName) IS NULL;
IF OBJECT_ID(N'CDN.WELBELIO_AddOrUpdateArticleStock', N'P') IS NULL
 INSERT INTO @Issues VALUES (N'Brak procedury CDN.WELBELIO_AddOrUpdateArticleStock');
IF OBJECT_ID(N'CDN.WELBELIO_GetSyncObjects', N'P') IS NULL
 INSERT INTO @Issues VALUES (N'Brak procedury CDN.WELBELIO_GetSyncObjects');
IF NOT EXISTS (SELECT 1 FROM sys.change_tracking_databases WHERE database_id = DB_ID())
 INSERT INTO @Issues VALUES (N'Brak Change Tracking bazy');
IF NOT EXISTS (SELECT 1 FROM sys.change_tracking_tables WHERE object_id = OBJECT_ID(N'CDN.TwrZasoby'))
 INSERT INTO @Issues VALUES (N'Brak Change Tracking CDN.TwrZasoby');
IF NOT EXISTS (SELECT 1 FROM sys.change_tracking_tables WHERE object_id = OBJECT_ID(N'CDN.Rezerwacje'))
 INSERT INTO @Issues VALUES (N'Brak Change Tracking CDN.Rezerwacje');
IF COL_LENGTH(N'CDN.WELBELIO_SyncObjectsVersion','WsId') IS NOT NULL
 AND COL_LENGTH(N'CDN.WELBELIO_SyncObjectsVersion','TypeId') IS NOT NULL
 AND COL_LENGTH(N'CDN.WELBELIO_SyncObjectsVersion','LastVersion') IS NOT NULL
BEGIN
 INSERT INTO @Issues EXEC sys.sp_executesql
 N'SELECT N''Brak jednoznacznego wpisu wersji dla IdWs i TypeId '' + CONVERT(nvarchar(10),t.TypeId)
 FROM (VALUES (1),(2)) t(TypeId)
 WHERE (SELECT COUNT(*) FROM CDN.WELBELIO_SyncObjectsVersion v WHERE v.WsId=@id AND v.TypeId=t.TypeId) <> 1',
 N'@id int', @id=@WsId;
END;
SELECT Issue FROM @Issues;
SELECT OBJECT_NAME(p.object_id) AS ProcedureName, p.parameter_id AS Position, p.name AS Name,
 TYPE_NAME(p.system_type_id) AS TypeName, p.max_length AS MaxLength, p.precision AS Precision,
 p.scale AS Scale, p.is_output AS IsOutput
FROM sys.parameters p WHERE p.object_id IN
 (OBJECT_ID(N'CDN.WELBELIO_AddOrUpdateArticleStock'), OBJECT_ID(N'CDN.WELBELIO_GetSyncObjects'));
";

        /// <summary>
        /// Reads the two result sets of ValidationSql in order and reports all SQL issues and
        /// parameter mismatches together in one XlSchemaException. WELBELIO_GetSyncObjects is
        /// always checked, WELBELIO_AddOrUpdateArticleStock only with requireCurrentProcedure.
        /// </summary>
        public static void Validate(System.Data.DataSet schema, bool requireCurrentProcedure)
        {
            var issues = schema.Tables[0].Rows.Cast<System.Data.DataRow>()
                .Select(r => (string)r[0]).ToList();
            var parameters = schema.Tables[1];
            CheckParameters(parameters, "WELBELIO_GetSyncObjects",
                new[] { "@Version:bigint", "@TypeId:int" }, issues);
            if (requireCurrentProcedure)
                CheckParameters(parameters, "WELBELIO_AddOrUpdateArticleStock",
                    new[] { "@WsId:int", "@Code:varchar:40", "@EAN:varchar:40",
                        "@Quantity:decimal", "@Unit:varchar:40", "@Warehouse:varchar:40",
                        "@ArticleId:int" }, issues);
            if (issues.Count > 0)
                throw new XlSchemaException("Wymagana osobna naprawa bazy XL: " +
                    string.Join("; ", issues));
        }

        /// <summary>
        /// Adds at most one issue per procedure. The parameter count must match exactly, so a
        /// missing procedure, having no rows, adds a mismatch issue besides its missing-procedure
        /// issue.
        /// </summary>
        private static void CheckParameters(System.Data.DataTable table, string procedure,
            string[] expected, List<string> issues)
        {
            var rows = table.Rows.Cast<System.Data.DataRow>()
                .Where(r => (string)r["ProcedureName"] == procedure)
                .OrderBy(r => Convert.ToInt32(r["Position"])).ToArray();
            bool ok = rows.Length == expected.Length;
            for (int i = 0; ok && i < expected.Length; i++)
            {
                // An entry such as @Code:varchar:40 means name @Code, type varchar and max length
                // 40 bytes; @WsId:int has no length part, so its length is not compared. Output
                // parameters never match.
                var parts = expected[i].Split(':');
                ok = (string)rows[i]["Name"] == parts[0] && (string)rows[i]["TypeName"] == parts[1] &&
                    !Convert.ToBoolean(rows[i]["IsOutput"]);
                if (parts.Length == 3) ok &= Convert.ToInt32(rows[i]["MaxLength"]) == int.Parse(parts[2]);
                // Every decimal parameter must be declared decimal(18,4).
                if (parts[1] == "decimal") ok &= Convert.ToInt32(rows[i]["Precision"]) == 18 &&
                    Convert.ToInt32(rows[i]["Scale"]) == 4;
            }
            if (!ok) issues.Add("Niezgodne parametry CDN." + procedure);
        }

        /// <summary>
        /// Runs ValidationSql on an open connection, inside transaction unless it is null; current
        /// selects the stricter parameter check in Validate.
        /// </summary>
        internal static void Check(SqlConnection connection, SqlTransaction transaction,
            int wsId, bool current)
        {
            using (var command = new SqlCommand(ValidationSql, connection, transaction)
                { CommandTimeout = 30 })
            using (var adapter = new SqlDataAdapter(command))
            {
                command.Parameters.Add("@WsId", System.Data.SqlDbType.Int).Value = wsId;
                var data = new System.Data.DataSet();
                adapter.Fill(data);
                Validate(data, current);
            }
        }
    }

    public sealed class XlDatabaseUpdate
    {
        public const string ScriptFileName = "TalderixXLWebService_UpdateScript.sql";
        private readonly XlDatabaseSettings settings;
        private readonly string script;
        public string ScriptHash { get; private set; }

        /// <summary>
        /// Reads the file once as bytes so the script text and its hash come from the same
        /// contents. Incomplete settings, an unreadable file or a blank script fail here.
        /// </summary>
        public XlDatabaseUpdate(XlDatabaseSettings settings, string scriptPath)
        {
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
            settings.ConnectionString();
            var bytes = File.ReadAllBytes(Path.GetFullPath(scriptPath));
            using (var reader = new StreamReader(new MemoryStream(bytes)))
                script = reader.ReadToEnd();
            if (string.IsNullOrWhiteSpace(script))
                throw new InvalidOperationException("Pusty skrypt aktualizacji bazy XL.");
            // Upper-case hexadecimal SHA-256 of the raw bytes, with BitConverter's dashes removed;
            // any byte change, including encoding or line endings, changes it.
            using (var sha = SHA256.Create())
                ScriptHash = BitConverter.ToString(sha.ComputeHash(bytes)).Replace("-", "");
        }

        /// <summary>
        /// Checks reachability and the pre-migration schema, without the article stock procedure
        /// signature. Connection failures become XlDatabaseUnavailableException, schema problems
        /// XlSchemaException.
        /// </summary>
        public void CheckPrerequisites()
        {
            using (var connection = new SqlConnection(settings.ConnectionString()))
            {
                try { connection.Open(); }
                catch (SqlException exception)
                {
                    throw new XlDatabaseUnavailableException(
                        "Nie udalo sie polaczyc z baza XL. Sprawdz konfiguracje i dostepnosc SQL.",
                        exception);
                }
                XlSchema.Check(connection, null, settings.WsId, false);
            }
        }

        /// <summary>
        /// Runs only if the copy at copiedScriptPath hashes the same as the loaded script.
        /// Pre-check, script and post-check share one transaction, which is rolled back on any
        /// failure. A connection failure here is not wrapped.
        /// </summary>
        public void Apply(string copiedScriptPath, Action<string> log)
        {
            var copied = new XlDatabaseUpdate(settings, copiedScriptPath);
            if (copied.ScriptHash != ScriptHash)
                throw new InvalidOperationException("Skopiowany skrypt XL rozni sie od skryptu w paczce.");
            var timer = System.Diagnostics.Stopwatch.StartNew();
            log?.Invoke("XL database migration started; SHA256=" + ScriptHash);
            using (var connection = new SqlConnection(settings.ConnectionString()))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        XlSchema.Check(connection, transaction, settings.WsId, false);
                        // The script goes to the server as one command with up to 600 seconds, so
                        // it must be a single batch.
                        using (var command = new SqlCommand(script, connection, transaction) { CommandTimeout = 600 })
                            command.ExecuteNonQuery();
                        // The post-check also requires the article stock procedure signature;
                        // failing it rolls the migration back.
                        XlSchema.Check(connection, transaction, settings.WsId, true);
                        transaction.Commit();
                    }
                    catch
                    {
                        // A failed rollback is ignored so the original exception is the one
                        // rethrown.
                        try { transaction.Rollback(); }
                        catch (SqlException) { }
                        catch (InvalidOperationException) { }
                        throw;
                    }
                }
            }
            log?.Invoke("XL database migration completed; elapsedMs=" + timer.ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// Runs diagnostic queries under one budget of BudgetSeconds, counted from construction and
    /// shared by connecting and all queries. Call OpenAsync before QueryAsync.
    /// </summary>
    public sealed class DiagnosticSqlSession : IDisposable
    {
        public const int BudgetSeconds = 15;
        private readonly CancellationTokenSource cancellation =
            new CancellationTokenSource(TimeSpan.FromSeconds(BudgetSeconds));
        private readonly SqlConnection connection;
        private readonly System.Diagnostics.Stopwatch timer =
            System.Diagnostics.Stopwatch.StartNew();

        public DiagnosticSqlSession(XlDatabaseSettings settings)
        {
            connection = new SqlConnection(settings.ConnectionString(BudgetSeconds));
        }

        public long ElapsedMilliseconds { get { return timer.ElapsedMilliseconds; } }
        public Task OpenAsync() { return connection.OpenAsync(cancellation.Token); }

        public async Task<System.Data.DataSet> QueryAsync(string sql, params SqlParameter[] parameters)
        {
            cancellation.Token.ThrowIfCancellationRequested();
            using (var command = new SqlCommand(sql, connection))
            {
                // Gives the server the remaining budget rounded up, at least one second: after 3.2
                // seconds, 15 - 3.2 = 11.8 becomes 12.
                command.CommandTimeout = Math.Max(1, (int)Math.Ceiling(BudgetSeconds - timer.Elapsed.TotalSeconds));
                command.Parameters.AddRange(parameters);
                // When the budget expires the running command is cancelled too; errors from
                // cancelling it are ignored.
                using (cancellation.Token.Register(() => { try { command.Cancel(); }
                    catch (InvalidOperationException) { } catch (SqlException) { } }))
                using (var reader = await command.ExecuteReaderAsync(cancellation.Token).ConfigureAwait(false))
                {
                    var data = new System.Data.DataSet();
                    // Copies each result set, empty ones included, into its own table with the
                    // reader's column names and field types.
                    do
                    {
                        var table = new System.Data.DataTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                            table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                        while (await reader.ReadAsync(cancellation.Token).ConfigureAwait(false))
                        {
                            var values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            table.Rows.Add(values);
                        }
                        data.Tables.Add(table);
                    } while (await reader.NextResultAsync(cancellation.Token).ConfigureAwait(false));
                    // Data finished after the budget expired is reported as cancellation, not
                    // returned.
                    cancellation.Token.ThrowIfCancellationRequested();
                    return data;
                }
            }
        }

        /// <summary>
        /// True once the budget has expired.
        /// </summary>
        public bool TimedOut { get { return cancellation.IsCancellationRequested; } }
        public void Dispose() { cancellation.Dispose(); connection.Dispose(); }
    }

}
