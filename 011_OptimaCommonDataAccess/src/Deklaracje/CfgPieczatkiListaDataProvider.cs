/*
 * Lists rows of CDN.Pieczatki keyed by PC_PCID. The columns and computed expressions match the
 * PCJS list: a start date that is NULL for early years, a copy of PC_DataDo, and a tax number
 * prefixed with the country part when one exists.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy pieczątek
    /// </summary>
    public class CfgPieczatkiListaDataProvider : ListDataProviderBase
    {
        public CfgPieczatkiListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "PC_PCID";
            AddFields(new[]{
                              "PC_DataOd",
                              "PC_DataDo",
                              "PC_Nazwa1",
                              "PC_NipKraj",
                              "PC_NipE",
                              "PC_UlicaNrDomLok",
                              "PC_KodP",
                              "PC_Miasto",
                              "PC_Poczta"
            });

            // Years up to and including 1900 turn PC_DataOd into NULL in exprDataOd; later dates
            // pass through unchanged.
            AddExpression("CASE WHEN YEAR(PC_DataOd)>1900 THEN PC_DataOd ELSE null END", "exprDataOd");
            AddExpression("PC_DataDo", "exprDataDo");
            // With country 'PL' and PC_NipE '123' the result is 'PL123'. An empty or NULL
            // PC_NipKraj leaves only PC_NipE.
            AddExpression("CASE WHEN IsNull(PC_NipKraj, '')<>'' THEN PC_NipKraj + PC_NipE ELSE PC_NipE END", "exprNIP");
        }

        #region Protected methods

        protected override string From
        {
            get
            {
                return "CDN.Pieczatki A";
            }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // PC_DataDo is appended when missing, so the field list holds it whatever columns the
            // caller asked for.
            fields.AddIfNotContains("PC_DataDo");
        }

        #endregion
    }
}
