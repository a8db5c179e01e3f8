/*
 * Lists rows of CDN.PieczatkiJS keyed by PCJS_PCJSID. It returns name, address and tax-number
 * columns plus three computed columns: a start date blanked for early years, a plain copy of the
 * end date, and a tax number with an optional country prefix.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy pieczątek JST
    /// </summary>
    public class CfgPieczatkiJSListaDataProvider : ListDataProviderBase
    {
        public CfgPieczatkiJSListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "PCJS_PCJSID";
            AddFields(new[]{
                              "PCJS_DataOd",
                              "PCJS_DataDo",
                              "PCJS_Nazwa1",
                              "PCJS_NipKraj",
                              "PCJS_NipE",
                              "PCJS_UlicaNrDomLok",
                              "PCJS_KodP",
                              "PCJS_Miasto",
                              "PCJS_Poczta"
            });

            // A start date whose year is 1900 or earlier comes back as NULL, so the exprDataOd
            // column shows no date for it.
            AddExpression("CASE WHEN YEAR(PCJS_DataOd)>1900 THEN PCJS_DataOd ELSE null END", "exprDataOd");
            AddExpression("PCJS_DataDo", "exprDataDo");
            // A non-empty PCJS_NipKraj is prepended to PCJS_NipE: 'PL' and '123' give 'PL123'. A
            // NULL or empty country part returns PCJS_NipE alone.
            AddExpression("CASE WHEN IsNull(PCJS_NipKraj, '')<>'' THEN PCJS_NipKraj + PCJS_NipE ELSE PCJS_NipE END", "exprNIP");
        }

        #region Protected methods

        protected override string From
        {
            get
            {
                return "CDN.PieczatkiJS A";
            }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // After the base list is filled, PCJS_DataDo is added if absent, so it is fetched even
            // when its column is not requested.
            fields.AddIfNotContains("PCJS_DataDo");
        }

        #endregion
    }
}
