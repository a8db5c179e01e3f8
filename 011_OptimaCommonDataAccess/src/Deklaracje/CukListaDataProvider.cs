/*
 * Lists declarations of the CUK1Z enum type. It adds a fee total taken from each header's element
 * numbered 137 through a left join.
 */
using L = Optima.Common.ViewResources.CommonResources;

namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji CUK-1 i CUK-1/U.
    /// </summary>
    public class CukListaDataProvider : DeklaracjeCommonDataProvider
    {
        public CukListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            // When a header has no element 137, the B columns are NULL and ISNULL reports a total
            // of 0. The declaration still appears because the join is a left join.
            AddExpression(@"ISNULL(B.DKE_WartoscL,0)", "SumaOplat");
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.DeklElem AS B ON B.DkE_DkNID = A.DkN_DkNID AND B.DkE_Numer=137 ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return "DkN_TypDeklar=" + (int)TypDeklaracji.CUK1Z;
            }
        }
    }
}
