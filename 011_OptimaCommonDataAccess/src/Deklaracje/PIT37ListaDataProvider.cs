
/*
 * Lists declarations with DkN_TypDeklar 35 from CDN.DeklNag, adding the employee code from
 * CDN.PracKod. It also pulls in values from five CDN.DeklElem rows, each joined under its own
 * alias on one DkE_Numer. Two expressions combine those rows into display columns.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class PIT37ListaDataProvider : DeklaracjeCommonDataProvider
    {
        public PIT37ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.AddFields(new string[]{
                "DKN_Praid",
                "PRA_Kod"
            });
            // Joins the texts from D, C and E with single spaces, but only when D's text is
            // non-empty. A NULL or empty D gives an empty string.
            this.AddExpression("CASE WHEN D.DkE_WartoscTekst <> '' THEN (D.DkE_WartoscTekst + ' ' + C.DkE_WartoscTekst + ' ' + E.DkE_WartoscTekst) ELSE '' END", "PodatnikEx");
            // Uses F's value when it is nonzero and otherwise the negated value of G. For example,
            // F 0 and G 150 give -150. A NULL F also falls through to the negated G.
            this.AddExpression("CASE WHEN F.DkE_WartoscL <> 0 THEN F.DkE_WartoscL ELSE -G.DkE_WartoscL END", "KwotaEx");
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_Praid = A.DKN_Praid LEFT OUTER JOIN CDN.DeklElem AS C ON C.DkE_DkNID = A.DkN_DkNID AND C.DkE_Numer=2160 LEFT OUTER JOIN CDN.DeklElem AS D ON D.DkE_DkNID = A.DkN_DkNID AND D.DkE_Numer=2150 LEFT OUTER JOIN CDN.DeklElem AS E ON E.DkE_DkNID = A.DkN_DkNID AND E.DkE_Numer=2120 LEFT OUTER JOIN CDN.DeklElem AS F ON F.DkE_DkNID = A.DkN_DkNID AND F.DkE_Numer=21010 LEFT OUTER JOIN CDN.DeklElem AS G ON G.DkE_DkNID = A.DkN_DkNID AND G.DkE_Numer=21080 ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                return string.Format("DkN_TypDeklar = {0}", 35);
            }
        }
    }
}
