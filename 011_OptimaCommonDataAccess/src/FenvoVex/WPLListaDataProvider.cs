/*
 * Defines list providers over CDN.Wyplaty and related tables, each setting its key and stored
 * fields in the constructor and its FROM clause in From. The three Wyplaty providers differ mainly
 * in joins: one reads only CDN.Wyplaty, one adds CDN.PracKod and CDN.ListyPlac, one adds only
 * CDN.ListyPlac. All three force WPL_Tryb and WPL_Wartosc into each load and zero WPL_Wartosc in
 * ProcessRow when WPL_Tryb is 1. The remaining two list CDN.Pracidx rows sorted by PRI_Kod and the
 * names in CDN.DefinicjaZmian.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.Helpers;

// ReSharper disable once CheckNamespace
namespace Optima.Common.DataAccess.FenvoVex
{
    public class WPLListaDataProvider : ListDataProviderBase
    {
        private const string KeyFieldDatabase = "WPL_WplId";

        public WPLListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = KeyFieldDatabase;
            AddFields(new[]
                {
                    "WPL_Nazwa",
                    "WPL_PraId",
                    "WPL_Wartosc",
                    "WPL_Zamknieta",
                    "WPL_Tryb",
                    "WPL_DataOd",
                    "WPL_DataDo",
                    "WPL_LplId",
                    "WPL_Archiwalna"
                });
            EnableRowProcessing = true;
        }

        /// <summary>
        /// WPL_Tryb and WPL_Wartosc must be present because ProcessRow reads the first and writes
        /// the second; the other fields are loaded even when the view leaves them out.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("WPL_Tryb");
            fields.AddIfNotContains("WPL_Zamknieta");
            fields.AddIfNotContains("WPL_PraId");
            fields.AddIfNotContains("WPL_LplId");
            fields.AddIfNotContains("WPL_Wartosc");
            fields.AddIfNotContains("WPL_Archiwalna");
        }

        protected override string From
        {
            get { return "CDN.Wyplaty A"; }
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // Overwrites the amount in the loaded row for WPL_Tryb 1: Tryb 1 with Wartosc 150.00
            // shows 0, while Tryb 0 keeps 150.00. The Contains test comes first so the column is
            // read only when it was requested.
            if ((args.RequiredFields.Contains("WPL_Tryb")) && (System.Convert.ToInt32(args.Row["WPL_Tryb"]) == 1))
            {
                args.Row["WPL_Wartosc"] = 0;
            }
        }
    }

    /// <summary>
    /// Lists Wyplaty rows together with PRA_ fields from CDN.PracKod and LPL_ fields from the
    /// owning CDN.ListyPlac row.
    /// </summary>
    public class WPLListaWszystkichEtatowDataProvider : ListDataProviderBase
    {
        public WPLListaWszystkichEtatowDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "WPL_WplId";
            AddFields(new[]
                {
                    "WPL_Nazwa",
                    "WPL_NumerPelny",
                    "WPL_Rok",
                    "WPL_PraId",
                    "WPL_Wartosc",
                    "WPL_Zamknieta",
                    "WPL_DataDok",
                    "WPL_Tryb",
                    "WPL_Miesiac",
                    "PRA_Kod",
                    "WPL_DataOd",
                    "WPL_DataDo",
                    "WPL_LplId",
                    "PRA_ParentId",
                    "PRA_Nadrzedny",
                    "PRA_Archiwalny",
                    "LPL_KprId",
                    "LPL_DekId",
                    "PRA_PraId",
                    "WPL_Archiwalna",
                    "WPL_PraId",
					"LPL_Zaksiegowana"
                });
            EnableRowProcessing = true; 
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("PRA_Archiwalny");
            fields.AddIfNotContains("PRA_Nadrzedny");
            fields.AddIfNotContains("PRA_ParentId");
            fields.AddIfNotContains("WPL_Zamknieta");
            fields.AddIfNotContains("WPL_Tryb");
            fields.AddIfNotContains("WPL_Wartosc");
            fields.AddIfNotContains("WPL_LplId");
            fields.AddIfNotContains("WPL_DataDo");
            fields.AddIfNotContains("LPL_KprId");
            fields.AddIfNotContains("LPL_DekId");
            fields.AddIfNotContains("PRA_PraId");
            fields.AddIfNotContains("WPL_Archiwalna");
            fields.AddIfNotContains("WPL_PraId");
			fields.AddIfNotContains("LPL_Zaksiegowana");
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // Same Tryb 1 rule as in WPLListaDataProvider, repeated because each provider has its
            // own override.
            if ((args.RequiredFields.Contains("WPL_Tryb")) && (System.Convert.ToInt32(args.Row["WPL_Tryb"]) == 1))
            {
                args.Row["WPL_Wartosc"] = 0;
            }
        }

        protected override string From
        {
            get
            {
                // Both joins are LEFT OUTER, so a Wyplaty row with no PracKod row or no matching
                // WPL_LplId still appears, with NULL PRA_ or LPL_ columns.
                return "CDN.Wyplaty A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_PraId = A.WPL_PraId left outer join CDN.ListyPlac C on A.WPL_LplId = C.LPL_LplId";
            }
        }

        /// <summary>
        /// Newest WPL_DataDo first; WPL_WplId breaks ties so rows with the same end date keep a
        /// fixed order between loads.
        /// </summary>
        protected override string[] DefaultSorting { get { return new [] { "WPL_DataDo desc", "WPL_WplId" }; } }
    }

    /// <summary>
    /// Same as the previous provider but without the CDN.PracKod join, so it carries no PRA_
    /// fields.
    /// </summary>
    public class WPLListaWszystkichWyplatDataProvider : ListDataProviderBase
    {
        public WPLListaWszystkichWyplatDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "WPL_WplId";
            AddFields(new[]
                {
                    "WPL_Nazwa",
                    "WPL_NumerPelny",
                    "WPL_Rok",
                    "WPL_PraId",
                    "WPL_Wartosc",
                    "WPL_Zamknieta",
                    "WPL_DataDok",
                    "WPL_Tryb",
                    "WPL_Miesiac",
                    "WPL_DataOd",
                    "WPL_DataDo",
                    "WPL_LplId",
                    "LPL_KprId",
                    "LPL_DekId",
                    "WPL_Archiwalna",
                    "WPL_PraId",
					"LPL_Zaksiegowana"
                });
            EnableRowProcessing = true; 
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("WPL_Zamknieta");
            fields.AddIfNotContains("WPL_Tryb");
            fields.AddIfNotContains("WPL_Wartosc");
            fields.AddIfNotContains("WPL_DataDok");
            fields.AddIfNotContains("WPL_LplId");
            fields.AddIfNotContains("WPL_DataDo");
            fields.AddIfNotContains("LPL_KprId");
            fields.AddIfNotContains("LPL_DekId");
            fields.AddIfNotContains("WPL_Archiwalna");
            fields.AddIfNotContains("WPL_PraId");
			fields.AddIfNotContains("LPL_Zaksiegowana");
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            if ((args.RequiredFields.Contains("WPL_Tryb")) && (System.Convert.ToInt32(args.Row["WPL_Tryb"]) == 1))
            {
                args.Row["WPL_Wartosc"] = 0;
            }
        }

        protected override string From
        {
            get
            {
                // The left join keeps Wyplaty rows whose WPL_LplId has no ListyPlac row, leaving
                // their LPL_ columns NULL.
                return "CDN.Wyplaty A left outer join CDN.ListyPlac B on A.WPL_LplId = B.LPL_LplId";
            }
        }

        protected override string[] DefaultSorting { get { return new[] { "WPL_DataDo desc", "WPL_WplId" }; } }
    }

    /// <summary>
    /// Lists CDN.Pracidx rows with no joins, sorted by PRI_Kod.
    /// </summary>
    public class WPLPracListaDataProvider : ListDataProviderBase
    {
        public WPLPracListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Keyed by PRI_PraId, so each row is identified by that id even though PRI_PriId is
            // also loaded as a field.
            KeyField = "PRI_PraId";
            AddFields(new[]
                {
                    "PRI_Kod",
                    "PRI_Pesel",
                    "PRI_Nazwisko",
                    "PRI_Imie1",
                    "PRI_Typ",
                    "PRI_PriId",
                    "PRI_Archiwalny",
                    "PRI_ParentId",
                    "PRI_Nadrzedny"
                });
            EnableRowProcessing = true;
            DeclareCustomFields(new[] { "nSuma", "nSumaBrutto", "tStatus", "nSumaWal"  });
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("PRI_Archiwalny");
            fields.AddIfNotContains("PRI_Nadrzedny");
            fields.AddIfNotContains("PRI_ParentId");
            fields.AddIfNotContains("PRI_Typ");
        }

        protected override void AddCustomColumns(DataTable table, System.Collections.Generic.IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
        }

        protected override string From
        {
            get { return "CDN.Pracidx A"; }
        }

        protected override string[] DefaultSorting { get { return new[] { "PRI_Kod" }; } }
    }

    /// <summary>
    /// Smallest provider here: key DFZ_DFZId and the single field DFZ_Nazwa from
    /// CDN.DefinicjaZmian, with no row processing and no custom sorting.
    /// </summary>
    public class DefinicjeZmianDataProvider: ListDataProviderBase
    {
        public DefinicjeZmianDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "DFZ_DFZId";
            AddFields(new[]
                {
                    "DFZ_Nazwa"
                });
        }
        protected override string From
        {
            get { return "CDN.DefinicjaZmian A"; }
        }

    }
}
