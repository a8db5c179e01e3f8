
/*
 * Lists declarations with DkN_TypDeklar 15, 2 or 41, joined to CDN.PracKod for the employee code.
 * WersjaEx reports version 2 for a type 2 declaration stored as version 1 and keeps DkN_Wersja
 * otherwise.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class PIT5ListaDataProvider : DeklaracjeCommonDataProvider
    {
        public PIT5ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.AddFields(new string[]{
                "DKN_Praid",
                "PRA_Kod"

            });
            this.AddExpression("CASE WHEN DkN_TypDeklar = 2 AND DkN_Wersja=1 THEN 2 ELSE DkN_Wersja END", "WersjaEx");

        }

        protected override string From
        {
            get
            {
                // The left join keeps declarations whose DKN_Praid has no match; PRA_Kod is then
                // NULL.
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_Praid = A.DKN_Praid";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return string.Format("DkN_TypDeklar IN ({0}, {1}, {2})", 15, 2, 41);
            }
        }
    }
}
