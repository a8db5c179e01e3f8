
/*
 * Configures a list provider for the history rows of a single fixed-asset record. It sets the key
 * column and the history and asset columns, joins the history table to the asset table, and limits
 * rows to SrtId. SrtId defaults to 0, so callers set it before the base class runs its query.
 */
namespace Optima.Common.DataAccess.SrodkiTrwale
{
    public class SrHKListaDataProvider : ListDataProviderBase
	{
        private int srtId;

        public SrHKListaDataProvider(IDataContext dataContext) : base(dataContext)
        { 
            KeyField = "SrHK_SrHKId";
            AddFields(
            "SrHK_DataOd",
            "SrHK_DataDo",
            "SrHK_Bilansowa",
            "SrHK_Stawka",
            "SrHK_StawkaBil",
            "SrHK_CzestotliwoscOdpisuJpk",
            "SrHK_KPRID",
            "SrHK_KRST",
            "SrHK_Reklasyfikacja",
            "SrT_Nazwa",
            "SrT_Grupa",
            "SrT_NrInwent");
        }

        public int SrtId
	    {
	        get { return srtId; }
	        set { srtId = value; }
	    }

        protected override string From
        {
            get
            {
                // The left outer join keeps history rows with no matching asset row, leaving their
                // SrT_ columns null.
                return
                    "CDN.TrwaleHistoriaKarty A LEFT OUTER JOIN CDN.Trwale B " +
                    "ON B.SrT_SrTID = A.SrHK_SrTID ";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // The int is concatenated as text, so SrtId 15 yields "SrHK_SrtId = 15".
                return "SrHK_SrtId = " + SrtId.ToString();
            }
        }
	}
}
