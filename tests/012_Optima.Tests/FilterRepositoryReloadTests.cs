/*
 * Builds filter repositories over hand-made inputs and checks whether each keeps or rebuilds a
 * filter's SQL. Context assembles a FilterContext without running its constructor, filling its
 * private fields by reflection. It then hands that context to DatabaseFilterRepository, which
 * reads rows through a mocked IDataContext whose config connection is the scripted one wrapped in
 * Connection and Command, or to RegistryFilterRepository, which reads values from a per-run key
 * under HKEY_CURRENT_USER. Both tests enumerate the repository once and compare name, IsModified
 * and SQLExpression.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Win32;
using Moq;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.Logic.Filters;
using Optima.Common.View.WinForms.Filters.Parser;
using Optima.ERP;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// A list's filters read from CDN.Filtry (the configuration database answered by a scripted connection) and from the
    /// operator's registry, their symbolic form parsed by the program's DevExFilterParser.
    /// </summary>
    public class FilterRepositoryReloadTests
    {
        /// <summary>
        /// Adapts a plain DbConnection to the OpDbConnection the repository expects; each command
        /// it creates is wrapped in Command, so the SQL reaches the scripted connection.
        /// </summary>
        private sealed class Connection : OpDbConnection
        {
            public Connection(DbConnection connection) : base(connection) { }
            protected override OpDbCommand CreateCommandCore() => new Command(InnerConnection.CreateCommand());
            public override OpDbCredential Credential { get; set; }
            public override string ServerName => "scripted";
        }

        private sealed class Command : OpDbCommand
        {
            public Command(DbCommand command) : base(command) { }
        }

        /// <summary>The filter context of one list, with its columns and operators as the list gives them.</summary>
        private static FilterContext Context(IDataContext data, string listName = "Kontrahenci")
        {
            var entities = new DatabaseEntityInfoCollection();
            entities.Tables.Add(new FilterDatabaseEntityInfo(new TableInfo
            {
                Name = "CDN.Kontrahenci",
                Columns = new[] { new ColumnInfo { Name = "Knt_Nazwa1", TypeSerializable = "varchar(50)" } }
            }));
            // GetUninitializedObject skips every constructor, so only the fields listed below are
            // set; GetField returns null for a name the class lacks, and the SetValue call then
            // throws.
            var context = (FilterContext)FormatterServices.GetUninitializedObject(typeof(FilterContext));
            var fields = new Dictionary<string, object>
            {
                ["dataContext"] = data, ["parser"] = new DevExFilterParser(), ["listId"] = 1, ["listName"] = listName,
                ["tables"] = "CDN.Kontrahenci", ["databaseEntityInfoCollection"] = entities, ["operatorzyIdKod"] = new Dictionary<int, string>()
            };
            foreach (var field in fields)
                typeof(FilterContext).GetField(field.Key, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(context, field.Value);
            return context;
        }

        [Fact]
        public void AFilterWhoseSymbolicFormFailsToParseKeepsItsStoredSql()
        {
            var db = new ScriptedDbConnection().Answer("CDN.Filtry", ScriptedDbConnection.Table(
                new[] { "FIL_Lp", "FIL_StaTyp", "FIL_StaNumer", "FIL_Nazwa", "FIL_FiltrSym", "FIL_FiltrSQL", "FIL_Domyslny" },
                new[] { typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(string), typeof(int) },
                new object[] { 1, 0, 0, "Alfa", "F|Knt_Nazwa1\\\\\\\\|01Alfa\\\\\\\\|", "Knt_Nazwa1 = 'Alfa'", 0 },
                // 19 is no comparison the parser knows
                new object[] { 2, 0, 0, "Beta", "F|Knt_Nazwa1\\\\\\\\|19Beta\\\\\\\\|", "Knt_Nazwa1 LIKE 'Beta%'", 0 }));
            var data = new Mock<IDataContext>();
            // Each call yields a new Connection over a new ScriptedDbConnection built on the same
            // script, so the repository can open and dispose connections as it likes.
            data.Setup(d => d.CreateConfigConnection()).Returns(() => new Connection(new ScriptedDbConnection(db)));
            data.Setup(d => d.Query).Returns(() => new MsSqlQueryBuilder());

            var filters = new DatabaseFilterRepository(Context(data.Object), new FilterCache(), new Mock<IKeyGenerator>().Object).ToList();

            Assert.Equal(new[] { "Alfa", "Beta" }, filters.Select(f => f.Name));
            // The test expects Alfa's parsable symbolic form to give SQL naming 'Alfa' and a
            // modified filter, while Beta, whose form fails to parse, keeps its stored
            // FIL_FiltrSQL verbatim and stays unmodified.
            Assert.True(filters[0].IsModified);
            Assert.Contains("'Alfa'", filters[0].SQLExpression);
            Assert.False(filters[1].IsModified);
            Assert.Equal("Knt_Nazwa1 LIKE 'Beta%'", filters[1].SQLExpression);
        }

        [Fact]
        public void AnOperatorsFilterWhoseSymbolicFormFailsToParseKeepsItsStoredSql()
        {
            // A new GUID, formatted as 32 hex digits without dashes, makes the list name and so
            // the registry key unique to this run, so leftovers from another run cannot add
            // filters and break Single.
            string listName = "Kontrahenci" + Guid.NewGuid().ToString("N");
            string path = ErpResources.ApplicationRegistryPathRoot + "\\Wspólne\\Filtry\\" + default(ProcedureId) + "\\" + listName;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                {
                    // The values carry the same name, symbolic form and SQL as the Beta row above,
                    // under names beginning Filtr1_.
                    key.SetValue("Filtr1_Nazwa", "Beta");
                    key.SetValue("Filtr1_FiltrSym", "F|Knt_Nazwa1\\\\\\\\|19Beta\\\\\\\\|");
                    key.SetValue("Filtr1_FiltrSQL", "Knt_Nazwa1 LIKE 'Beta%'");
                }

                // No data context is given: the filters come from the registry key alone.
                IFilter filter = new RegistryFilterRepository(Context(null, listName), new FilterCache(), new Mock<IKeyGenerator>().Object).Single();

                Assert.False(filter.IsModified);
                Assert.Equal("Knt_Nazwa1 LIKE 'Beta%'", filter.SQLExpression);
            }
            finally
            {
                // Passing false for throwOnMissingSubKey keeps cleanup quiet when the key was
                // never created, so a failure inside try is not masked by one here.
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }
    }
}
