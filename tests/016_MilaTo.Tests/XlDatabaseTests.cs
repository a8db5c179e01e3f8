/*
 * Tests the XL database helpers against the Sample folder. XlDatabaseSettings reads the instance's
 * configuration file into connection settings. XlSchema.Validate checks a schema snapshot given as
 * a DataSet of issues and procedure parameters. XlDatabaseUpdate refuses to run a copied script
 * that differs from the packaged one.
 */
using System.Data;
using System.IO;
using NorvoNor;
using Xunit;

namespace MilaTo.Tests
{
    public class XlDatabaseTests
    {
        [Fact]
        public void Load_reads_the_ws_instance_sql_settings()
        {
            // The instance sample holds the configuration file, and its contents give the values
            // expected below.
            var settings = XlDatabaseSettings.Load(Samples.Instance);

            Assert.Equal("127.0.0.1,1", settings.Server);
            Assert.Equal("XL_DEMO", settings.Database);
            Assert.Equal("ws", settings.User);
            Assert.False(settings.TrustedConnection);
            Assert.Equal(3, settings.WsId);
            // The test checks only that the catalog and the application name appear in the
            // generated string.
            var cs = settings.ConnectionString(5);
            Assert.Contains("Initial Catalog=XL_DEMO", cs);
            Assert.Contains("Application Name=NorvoNor", cs);
        }

        [Fact]
        public void Load_refuses_missing_or_incomplete_config()
        {
            // An empty directory has no configuration file, so the first Load must throw.
            var dir = Samples.TempDir();
            Assert.Throws<XlDatabaseUnavailableException>(() => XlDatabaseSettings.Load(dir));

            // A copy of the sample configuration with <value>3</value> replaced by 0 must also
            // make Load throw.
            File.WriteAllText(Path.Combine(dir, XlDatabaseSettings.ConfigurationFileName),
                File.ReadAllText(Path.Combine(Samples.Instance, XlDatabaseSettings.ConfigurationFileName))
                    .Replace("<value>3</value>", "<value>0</value>"));
            Assert.Throws<XlDatabaseUnavailableException>(() => XlDatabaseSettings.Load(dir));
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds the snapshot Validate reads. Table 0 lists issue texts in an Issue column. Table
        /// 1 lists procedure parameters with name, type, position, length, precision, scale and
        /// output flag. Called with no arguments, it describes a current schema with no issues.
        /// </summary>
        private static DataSet Schema(params string[] issues)
        {
            var data = new DataSet();
            var issueTable = data.Tables.Add();
            issueTable.Columns.Add("Issue", typeof(string));
            foreach (var issue in issues) issueTable.Rows.Add(issue);
            var p = data.Tables.Add();
            foreach (var c in new[] { "ProcedureName", "Name", "TypeName" }) p.Columns.Add(c, typeof(string));
            foreach (var c in new[] { "Position", "MaxLength", "Precision", "Scale" }) p.Columns.Add(c, typeof(int));
            p.Columns.Add("IsOutput", typeof(bool));
            // Row values follow the column order ProcedureName, Name, TypeName, Position,
            // MaxLength, Precision, Scale, IsOutput, so the arguments are reordered here. They
            // default to a 4-byte input parameter with precision and scale 0.
            void Add(string proc, int pos, string name, string type, int max = 4, int prec = 0, int scale = 0) =>
                p.Rows.Add(proc, name, type, pos, max, prec, scale, false);
            Add("WELBELIO_GetSyncObjects", 1, "@Version", "bigint");
            Add("WELBELIO_GetSyncObjects", 2, "@TypeId", "int");
            Add("WELBELIO_AddOrUpdateArticleStock", 1, "@WsId", "int");
            Add("WELBELIO_AddOrUpdateArticleStock", 2, "@Code", "varchar", 40);
            Add("WELBELIO_AddOrUpdateArticleStock", 3, "@EAN", "varchar", 40);
            // This is row index 5 of the parameter table, decimal(18,4) with length 9, whose
            // precision the test below changes.
            Add("WELBELIO_AddOrUpdateArticleStock", 4, "@Quantity", "decimal", 9, 18, 4);
            Add("WELBELIO_AddOrUpdateArticleStock", 5, "@Unit", "varchar", 40);
            Add("WELBELIO_AddOrUpdateArticleStock", 6, "@Warehouse", "varchar", 40);
            Add("WELBELIO_AddOrUpdateArticleStock", 7, "@ArticleId", "int");
            return data;
        }

        [Fact]
        public void Validate_passes_a_current_schema_and_lists_every_issue_otherwise()
        {
            XlSchema.Validate(Schema(), true);

            var old = Schema("Brak Change Tracking CDN.Rezerwacje");
            // Precision 19 on the @Quantity row makes its signature differ from the decimal(18,4)
            // of a current schema.
            old.Tables[1].Rows[5]["Precision"] = 19;
            // the old signature only fails once the current procedure is required
            var ex = Assert.Throws<XlSchemaException>(() => XlSchema.Validate(old, false));
            // Only the issue row is in the message, since with false the changed parameter is not
            // yet an error.
            Assert.Equal("Wymagana osobna naprawa bazy XL: Brak Change Tracking CDN.Rezerwacje", ex.Message);
            // With the issues cleared, the parameter mismatch is the only cause left once true is
            // passed.
            old.Tables[0].Rows.Clear();
            ex = Assert.Throws<XlSchemaException>(() => XlSchema.Validate(old, true));
            Assert.Equal("Wymagana osobna naprawa bazy XL: Niezgodne parametry CDN.WELBELIO_AddOrUpdateArticleStock", ex.Message);
        }

        [Fact]
        public void Apply_refuses_a_copied_script_that_differs_from_the_package()
        {
            var settings = XlDatabaseSettings.Load(Samples.Instance);
            // The update is bound to the packaged script, which is the reference the copied script
            // is compared with.
            var update = new XlDatabaseUpdate(settings, Path.Combine(Samples.Package, XlDatabaseUpdate.ScriptFileName));
            var dir = Samples.TempDir();
            var copied = Path.Combine(dir, XlDatabaseUpdate.ScriptFileName);
            // The copy differs from the packaged script only by a trailing newline, which is
            // enough for Apply to refuse it.
            File.WriteAllText(copied, File.ReadAllText(Path.Combine(Samples.Package, XlDatabaseUpdate.ScriptFileName)) + "\n");

            var ex = Assert.Throws<System.InvalidOperationException>(() => update.Apply(copied, null));
            Assert.Equal("Skopiowany skrypt XL rozni sie od skryptu w paczce.", ex.Message);
            Directory.Delete(dir, true);
        }
    }
}
