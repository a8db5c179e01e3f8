/*
 * Lists, for each PracEtaty record, every cdn.ETeczki entry, left-joined to the matching
 * PracTeczki document, so each employee and folder pair appears even without a document. The
 * database holding ETeczki is named by two system values read once in the constructor.
 * MandatoryFilter limits rows to etats in force today and to the current operator's OpeId from
 * ZakazyDoWydzialowView, and it may hide one folder name depending on CheckIsHRM. ProcessRow
 * builds a Key3 per row, GetRowKey returns it, and CreateKeyFilter turns it back into a filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.ProviderResources;
using System.Data.SqlClient;
using CDNBase;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class PRTListaDataProvider : ListDataProviderBase
    {
        #region Private Fields
        private int pracownikId;
        /// <summary>
        /// Both flags are overwritten as a side effect on every CheckIsHRM call.
        /// </summary>
        private bool isKSH;
        private bool isOWP;
        /// <summary>
        /// This field has the same name as the inherited one and is assigned first in the
        /// constructor, because LoadSystemValues reads it.
        /// </summary>
        private readonly IDataContext dataContext;
        /// <summary>
        /// Loaded once in the constructor and spliced into From as the first and second parts of
        /// the four-part name of ETeczki. A NULL value becomes empty, and each "]" is doubled so
        /// the value stays inside its brackets.
        /// </summary>
        private string sWymagajPodpisu;
        private string nadawanieTeczki;
        #endregion

        #region Constructors
        public PRTListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            using (Tracer tracer = new Tracer())
            {
                this.dataContext = dataContext;
                
                LoadSystemValues();

                // PRT_PrtId alone is NULL for pairs without a document, so rows are identified by
                // all three ids, packed into the Key3 from ProcessRow.
                KeyFields = new string[] { "PRE_PraId", "ETE_EteId", "PRT_PrtId" };

                //Tablica nazw pól
                AddFields(new string[] { "PRT_NumerPelny", "PRT_DataDok",
                                        "PRT_PraId", "PRT_NumerNr", "PRT_NumerString", "PRT_EteId", "PRT_Tytul", "PRT_Opis", 
                                        "ETE_EteId", "ETE_Nazwa", "PRT_DkmId", "PRE_Pesel"});

                // Yields the surname, the first name and the employee code in square brackets.
                AddExpression("C.PRE_Nazwisko + ' ' + C.PRE_Imie1 + ' [' + C.PRE_Kod + ']'", "sPracownik");
                AddExpression("B.ETE_Nazwa", "sNazwa");
                AddExpression("C.PRE_Kod", "sKod");
                // Picks the latest signature date and the latest export date among the document's
                // PracTeczkiDokumenty rows; NULL when there are none, including rows with no
                // PracTeczki document.
                AddExpression("(SELECT TOP 1 PTD_DataPodpisu FROM CDN.PracTeczkiDokumenty WHERE PTD_PrtId = PRT_PrtId ORDER BY PTD_DataPodpisu DESC)", "PTD_DataPodpisu");
                AddExpression("(SELECT TOP 1 PTD_DataEksportu FROM CDN.PracTeczkiDokumenty WHERE PTD_PrtId = PRT_PrtId ORDER BY PTD_DataEksportu DESC)", "PTD_DataEksportu");


                this.EnableRowProcessing = true;

                //Deklaracja nowych pól
                this.DeclareCustomFields(new string[] { "sTytul" });
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns 0 when no login is available, which makes MandatoryFilter ask for OpeId = 0.
        /// </summary>
        private int UserId
        {
            get
            {
                ILogin loginInfo = Context.OptimaAccess.LoginInfo;
                int userid = 0;
                if (loginInfo != null)
                {
                    userid = loginInfo.OperatorID;
                }
                return userid;
            }
        }
        #endregion

        private void LoadSystemValues()
        {
            // Runs on every construction; the two values are used only as name parts in From.
            SqlUtils sqlUtils = this.dataContext.SqlUtils;
            nadawanieTeczki = sqlUtils.GetSqlString("select sys_wartosc from cdn.systemcdn where sys_id = 1002", false);
            sWymagajPodpisu = sqlUtils.GetSqlString("select sys_wartosc from cdn.systemcdn where sys_id = 1001", false);
        }

        /// <summary>
        /// Sprawdza, czy w bazie istnieje tabela CDN.Ep_System lub czy w cdn.Firma ustawiona jest wartość o numerze 2225.
        /// </summary>
        public bool CheckIsHRM()
        {
            // Runs both queries on every call and returns true when either holds. IsNull makes a
            // NULL Fir_Wartosc count the same as an empty one. MandatoryFilter calls this each
            // time it is read.
            SqlUtils sqlUtils = this.dataContext.SqlUtils;
            string sqlQuery = @"IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA  = 'CDN' AND TABLE_NAME = 'Ep_System') SELECT 1 ELSE SELECT 0";
            isKSH = sqlUtils.GetSqlInt(sqlQuery, false) == 1;
            string query2 = @"IF (IsNull((SELECT Fir_Wartosc FROM cdn.Firma WHERE Fir_Numer = 2225), '') = '') SELECT 0 ELSE SELECT 1";
            isOWP = sqlUtils.GetSqlInt(query2, false) == 1;
            if (!isKSH && !isOWP)
                return false;
            return true;
        }
        #region Overrides

        public int PracownikId
        {
            set
            {
                pracownikId = value;
            }
        }
        // złączenie 
        protected override string From { get { return "cdn.PracEtaty C cross join [" + (sWymagajPodpisu ?? string.Empty).Replace("]", "]]") +"].[" + (nadawanieTeczki ?? string.Empty).Replace("]", "]]") + "].cdn.ETeczki B left outer join cdn.PracTeczki A on C.PRE_PraId = A.PRT_PraId and B.ETE_EteId = A.PRT_EteId JOIN CDN.ZakazyDoWydzialowView ON C.PRE_DzlId = DzlId"; } }

        /// <summary>
        /// Keeps the three key ids and the document columns in every load, since ProcessRow casts
        /// and reads them.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            fields.AddIfNotContains("PRT_PraId");
            fields.AddIfNotContains("PRT_NumerPelny");
            fields.AddIfNotContains("PRE_PraId");
            fields.AddIfNotContains("ETE_EteId");
            fields.AddIfNotContains("PRT_PrtId");
            fields.AddIfNotContains("PRT_DkmId");
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            table.Columns.AddIfNotContains("sPracownik");
            table.Columns.AddIfNotContains("sNazwa");
            table.Columns.AddIfNotContains("sKod");
            table.Columns.AddIfNotContains("sTytul");
            table.Columns.AddIfNotContains("PRT_DkmId");
            table.Columns.AddIfNotContains("PRT_Tytul");
            table.Columns.AddIfNotContains("PRT_Opis");
            // MyKey stores Key3 objects, so the column is typed to Key3 rather than left at the
            // default string type.
            table.Columns.AddIfNotContains("MyKey", typeof(Key3));
        }

        protected override string MandatoryFilter
        {
            get
            {
                bool isHRM = CheckIsHRM();

                // The etat must cover the start of today and belong to the current operator. With
                // AppendIf.IsFalse tied to isHRM, folders named "Do zatwierdzenia" are excluded
                // only when isHRM is false.
                return DataContext.Where.BetweenFields("C.PRE_DataOd", "C.PRE_DataDo", DateTime.Now.ToDayStart()).And.Equals("OpeId", UserId).And.NotEquals("ETE_Nazwa", "Do zatwierdzenia", AppendIf.IsFalse, isHRM).ToString();
            }
        }
        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // No null check here: PRE_PraId comes from the driving table C.
            int praId = (int)args.Row["PRE_PraId"];

            int eteId = 0;
            if (args.Row["ETE_EteId"] != DBNull.Value)
            {
                eteId = (int)args.Row["ETE_EteId"];
            }

            int prtId = 0;
            if (args.Row["PRT_PrtId"] != DBNull.Value)
            {
                prtId = (int)args.Row["PRT_PrtId"];
            }

            // A prtId of 0 marks a pair with no PracTeczki document; its title shows the resource
            // text for that case instead of staying empty.
            if (prtId.IsNullOrDBNull() || prtId == 0)
            {
                args.Row["PRT_Tytul"] = AllItemDataProviderResources.brak_dokumentow;
            }

            // Example: employee 15, folder 3 and no document give Key3(15, 3, 0).
            args.Row["MyKey"] = new Key3(praId, eteId, prtId);
        }

        public override object GetRowKey(DataRow row)
        {
            return row["MyKey"];
        }

        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            // Reverses the key built in ProcessRow.
            Key3 key = (Key3)value;

            if (key.Id3 == 0) // ID3 jest naszą identyfikatorem prtId -> ewidencji dokumentu, jeśli brak id to zwracamy tylko warunki na id1 i id2
            {
                // Key3(15, 3, 0) becomes PRE_PraId 15, ETE_EteId 3 and a NULL PRT_PrtId, matching
                // the pair without a document rather than a document with id 0.
                return DataContext.Where.Equals("PRE_PraId", key.Id1)
                                        .And.Equals("ETE_EteId", key.Id2)
                                        .And.Equals("PRT_PrtId", DBNull.Value);
            }
           

            return DataContext.Where.Equals("PRE_PraId", key.Id1)
                                        .And.Equals("ETE_EteId", key.Id2)
                                        .And.Equals("PRT_PrtId", key.Id3);
        }

        protected override bool UseFiltersInLoadRows
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
