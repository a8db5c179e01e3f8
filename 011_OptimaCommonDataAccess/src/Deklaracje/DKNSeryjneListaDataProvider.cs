/*
 * Lists declarations together with the employee they belong to, joining CDN.DeklNag to CDN.PracKod
 * and CDN.PracIdx, and MandatoryFilter restricts the rows to PRI_Typ = 1. The constructor
 * registers header and employee columns, several constant empty-string columns, and SQL-computed
 * year, correction, status and delete-description values. UpdateRequiredFields forces the columns
 * that always load. AddCustomColumns and ProcessRow add nothing beyond the base class.
 */
using System.Collections.Generic;
using System.Data;
using Optima.Common.Helpers;
 

namespace Optima.Common.DataAccess.Deklaracje
{
    public class DKNSeryjneListaDataProvider : ListDataProviderBase
    {
        public DKNSeryjneListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "DKN_Dknid";
            this.AddFields("DKN_TS_Zal", "DKN_EDekl_Datawyslania", "DKN_Zablokowana", "DKN_Dekid", "DKN_Rokmiesiac", "DKN_TypDeklar", "DKN_Wersja", "DKN_EDekl_Statusopis", 
                "DKN_EDekl_Status", "DKN_Numer", "DKN_Praid", "PRA_Kod", "PRI_Nazwisko", "PRI_Imie1", "PRI_DzlId");
            // Each of these expressions is an empty string in every row, so the named columns
            // still exist in the result.
            this.AddExpression("''", "CHECK1");
            this.AddExpression("''", "sPracownik");
            this.AddExpression("DKN_RokMiesiac/100", "lEkrRok");
            this.AddExpression("''", "gridOkresOd");
            this.AddExpression("''", "gridOkresDo");
            this.AddExpression("''", "iWersja");

            // Number 0 gives an empty string, and a number such as 1 gives '1'.
            this.AddExpression("CASE DkN_Numer WHEN 0 THEN '' ELSE CAST(DkN_Numer AS VARCHAR(3)) END", "Korekta");

            // Only 1 and 0 are mapped here. Any other value, or NULL, gives NULL.
            this.AddExpression(@"CASE DKN_Zablokowana
                    WHEN 1 THEN 'zamknięta'
                    WHEN 0 THEN 'obliczona'
                END", "sEkrStatus");

            this.AddExpression("''", "sEStatusOpis");
            // Under the default SQL Server setting CONCAT_NULL_YIELDS_NULL, a NULL first name or
            // surname makes the whole text NULL.
            this.AddExpression("' - deklaracja pracownika: ' + PRI_Imie1 + ' ' + PRI_Nazwisko", "DeleteDesc");
            this.DeclareCustomFields("Rodzaj");
            this.EnableRowProcessing = true;
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("DKN_Numer");
            fields.AddIfNotContains("DKN_Wersja");
            fields.AddIfNotContains("DKN_TypDeklar");
            fields.AddIfNotContains("DKN_Rokmiesiac");
            fields.AddIfNotContains("DKN_Praid");
            fields.AddIfNotContains("DKN_Zablokowana");
            fields.AddIfNotContains("DKN_EDekl_Status");
            fields.AddIfNotContains("DKN_DekId");
            fields.AddIfNotContains("PRI_DzlId");
        }

        #region RowProcessing
        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
        }
        #endregion RowProcessing

        protected override string From
        {
            get
            {
                // The INNER JOIN compares a column of the left-joined PracKod, so a declaration
                // with no PracKod or PracIdx match does not appear in the list.
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_Praid = A.DKN_Praid "+
                    " INNER JOIN CDN.PracIdx C ON B.PRA_PraId = C.PRI_PraId ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return "PRI_Typ = 1"; //pracownik albo zleceniobiorca
            }
        }
    }
}
