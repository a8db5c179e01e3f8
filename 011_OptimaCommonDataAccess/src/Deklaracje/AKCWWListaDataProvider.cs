/*
 * Lists AKC-WW and AKC-WWn declaration headers. Each header is left-joined to its element numbered
 * 3004, which decides the period column. The mandatory filter keeps only the two TypDeklaracji
 * enum values.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji VAT AKC-WW oraz AKC-WWn.
    /// </summary>
    public class AKCWWListaDataProvider : DeklaracjeCommonDataProvider
    {
        public AKCWWListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // When element 3004 is absent, the left join yields NULL, and ISNULL turns it into 0.
            // Both a missing and a zero value show 'miesięczna'; any other value shows
            // 'kwartalna'.
            AddExpression(@"case when isnull(B.DkE_WartoscL,0) = 0 then 'miesięczna' else 'kwartalna' end", "Okres");
            // Type code 401 shows 'AKC-WW'; every other type the filter admits shows 'AKC-WWn'.
            AddExpression(string.Format(@"case when DkN_TypDeklar = 401 then 'AKC-WW' else 'AKC-WWn' end"), "Rodzaj");
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.DeklElem AS B ON B.DkE_DkNID = A.DkN_DkNID AND B.DkE_Numer=3004 ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return "DkN_TypDeklar in(" + (int)TypDeklaracji.AKCWW + "," + (int)TypDeklaracji.AKCWWn + ")";
            }
        }
    }
}
