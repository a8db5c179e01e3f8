namespace Optima.Common.DataAccess.Handel
{
    /// <summary>
    /// Transaction history of products at element level, one row per document line, keyed by
    /// TrE_TrEId.
    /// </summary>
    public class TwrHistoriaDataProvider : ListDataProviderBase
    {
        public TwrHistoriaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "TrE_TrEId";

            AddFields(
                "Tre_TrnId", "Pod_Kod", "TrE_DataDok", "TrE_DataOpe", "TrN_VaNID", "TrN_DekID", "TrE_TwrId", "Pod_Grupa"
            );


            AddExpression("CDN.TypDokumentu(TrE_TypDokumentu)", "TypDokumentu");
            AddExpression("TrE_Ilosc", "Ilosc");
            AddExpression("TrE_WartoscNetto", "Wartosc");
            // A zero quantity would divide by zero, so the net value itself is shown as the price:
            // value 50 with quantity 0 gives 50; 50 with quantity 4 gives 12.5.
            AddExpression("CASE TrE_Ilosc WHEN 0 THEN TrE_WartoscNetto ELSE TrE_WartoscNetto/TrE_Ilosc END", "Cena");
            // Style 120 with VARCHAR(10) keeps only the date part as yyyy-mm-dd.
            AddExpression("CONVERT(VARCHAR(10), TrE_DataDok, 120)", "DataDok");
            AddExpression("CONVERT(VARCHAR(10), TrE_DataOpe, 120)", "DataOpe");
            AddExpression("TrN_NumerPelny", "NumerPelny");
            AddExpression("TrN_OdbDocID", "OdbDocID");
            AddExpression("Mag_Symbol", "MagSymbol");
            AddExpression("TrN_Bufor", "Bufor");

        }

        protected override string From
        {
            // Inner joins drop lines that have no matching party or warehouse. The warehouse join
            // takes the source warehouse, or the target warehouse when no source warehouse matches,
            // so each line yields one row.
            get { return "CDN.TraElem B JOIN CDN.TraNag C ON B.TrE_TrNId = C.TrN_TrNId JOIN CDN.PodmiotyView D ON D.Pod_PodId = B.TrE_PodId AND D.Pod_PodmiotTyp = B.TrE_PodmiotTyp JOIN CDN.Magazyny A ON A.Mag_MagId = C.TrN_MagZrdId OR (A.Mag_MagId = C.TrN_MagDocId AND NOT EXISTS (SELECT 1 FROM CDN.Magazyny M WHERE M.Mag_MagId = C.TrN_MagZrdId)) "; }
        }
    }
}
