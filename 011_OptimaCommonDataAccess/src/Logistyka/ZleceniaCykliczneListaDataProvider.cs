/*
 * Builds the list query for recurring orders: rows come from CDN.SrsCyklNag joined to
 * CDN.SrsUrzadzenia, are keyed by SrW_SrWId and are sorted by SrW_Kod by default. The constructor
 * registers plain columns and then SQL expressions that the base class exposes under alias names,
 * deriving the principal's and recipient's code, name and street from the stored SrW_ columns.
 * UpdateRequiredFields adds the principal type, principal id and inactive flag to whatever the
 * base class marks as required.
 */
using System.ComponentModel;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class ZleceniaCykliczneListaDataProvider : ListDataProviderBase
	{
		public ZleceniaCykliczneListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
            KeyField = "SrW_SrWId";

            AddFields(
                "SrW_Kod",
                "SrW_Nazwa",
                "SrW_Opis",
                "SrW_DataKolejnego",
                "SrW_PodmiotTyp", 
                "SrW_PodmiotId",
                "SrW_PodMiasto",
                "SrW_PodAdres2",
                "SrW_Telefon",
                "SrW_OdbiorcaTyp", 
                "SrW_OdbID",
                "SrW_OdbMiasto",
                "SrW_OdbAdres2",
                "SrW_OdbTelefon",
                "SrU_Kod",
                "SrW_Nieaktywny",
                "SrW_Automat"
                );

            // Each expression is raw SQL evaluated per row and returned under the alias given as
            // the second argument; the principal and recipient sets mirror each other, differing
            // only in the Pod/Odb column prefixes.
            AddExpression(KontrahentKod, "KontrahentKod");
            AddExpression(KontrahentNazwa, "Kontrahent");
            AddExpression(KontrahentUlica, "KontrahentUlica");
            AddExpression(OdbiorcaKod, "OdbiorcaKod");
            AddExpression(OdbiorcaNazwa, "Odbiorca");
            AddExpression(OdbiorcaUlica, "OdbiorcaUlica");
		}

	    protected override string From
	    {
	        get
	        {
                StringBuilder sb = new StringBuilder("CDN.SrsCyklNag A");
                // A left outer join keeps recurring orders that have no device; for those rows
                // SrU_Kod comes back NULL.
                sb.Append(" LEFT OUTER JOIN CDN.SrsUrzadzenia B ON B.SrU_SrUId = A.SrW_SrUId");

                return sb.ToString();
	        }	   
	    }

	    protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
	    {
	        base.UpdateRequiredFields(fields);

            // AddIfNotContains skips names already in the list, so these additions never duplicate
            // a field the base class already required.
            fields.AddIfNotContains("SrW_PodmiotTyp");
            fields.AddIfNotContains("SrW_PodmiotId");
            fields.AddIfNotContains("SrW_Nieaktywny");
	    }

        #region expressions

        [Localizable(false)]
        private static string KontrahentKod
        {
            get { return "cdn.KodPodmiotu(SrW_PodmiotTyp, SrW_PodmiotId)"; }
        }

        [Localizable(false)]
        private static string KontrahentNazwa
        {
            get { return "LTRIM(SrW_PodNazwa1) + SPACE(1) + LTRIM(SrW_PodNazwa2) + SPACE(1) + LTRIM(SrW_PodNazwa3)"; }
        }

        [Localizable(false)]
        private static string KontrahentUlica
        {
            // Gives street, a space, the house number, then '/' and the unit number only when Len
            // of the unit is non-zero; house 12 with unit 4 ends in '12/4', with an empty unit
            // just '12'.
            get { return "SrW_PodUlica " + " + SPACE(1) + SrW_PodNrDomu " + " + CASE Len(SrW_PodNrLokalu) WHEN " + " 0 THEN '' ELSE " + "'/' + SrW_PodNrLokalu END"; }
        }

        [Localizable(false)]
        private static string OdbiorcaKod
        {
            get { return "cdn.KodPodmiotu(SrW_OdbiorcaTyp, SrW_OdbId)"; }
        }

        [Localizable(false)]
        private static string OdbiorcaNazwa
        {
            get { return "LTRIM(SrW_OdbNazwa1) + SPACE(1) + LTRIM(SrW_OdbNazwa2) + SPACE(1) + LTRIM(SrW_OdbNazwa3)"; }
        }

	    [Localizable(false)]
	    private static string OdbiorcaUlica
	    {
            get { return "SrW_OdbUlica " + " + SPACE(1) + SrW_OdbNrDomu " + " + CASE Len(SrW_OdbNrLokalu) WHEN " + " 0 THEN '' ELSE " + "'/' + SrW_OdbNrLokalu END"; }
	    }

        [Localizable(false)]
        private static string Auta
        {
            get { return "GetDate()"; }
        }

        #endregion

        protected override string[] DefaultSorting
		{
			get { return new [] {"SrW_Kod"}; }
		}
    }
}
