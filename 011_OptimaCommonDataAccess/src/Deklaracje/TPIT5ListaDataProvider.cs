
/*
 * Lists declarations of the single type passed to the constructor, joined to CDN.PracKod for the
 * employee code. MandatoryFilter formats that stored number into an IN list. WersjaEx reports
 * version 2 for a type 2 declaration stored as version 1.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class TPIT5ListaDataProvider : DeklaracjeCommonDataProvider
    {
        private int typDeklaracji;
        /// <summary>
        /// typDeklaracji is assigned only here, so the filter stays the same for the life of the
        /// instance.
        /// </summary>
        public TPIT5ListaDataProvider(IDataContext dataContext, int _typDeklaracji)
            : base(dataContext)
        {
            this.typDeklaracji = _typDeklaracji;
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
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_Praid = A.DKN_Praid";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return string.Format("DkN_TypDeklar IN ({0})", typDeklaracji);
            }
        }
    }
}
