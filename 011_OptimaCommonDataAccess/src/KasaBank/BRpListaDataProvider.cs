/*
 * Lists reports from CDN.BnkRaporty with their account (alias B) and the newest OCR attribute
 * (alias C). It computes turnover, opening balance and closing balance expressions whose SQL
 * depends on five private flags. UpdateSchema builds every computed column from those flags. It
 * runs in the constructor, again from each write-only setter, and from AktualizujZapytanie.
 * Setting several flags therefore rebuilds the schema several times. The final shape depends only
 * on the flag values, since each rebuild reads all of them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess.ProviderResources;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.KasaBank
{
    public class BRpListaDataProvider : ListDataProviderBase
    {
        private readonly string[] sortByFields;

        public BRpListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            // Rows are ordered by account first, then by document date within each account.
            sortByFields = new[] { "BRp_BRaID", "BRp_DataDok" };
            KeyField = "BRp_BRpId";
            AddFields(new[]
             {
                 "BRp_BRaID", 
                 "BRp_NumerPelny",
                 "BRp_NumerObcy",
                 "BRp_NumerString",
                 "BRp_NumerNr",
                 "BRp_DataDok", 
                 "BRp_DataZam", 
                 "BRp_Zamkniety", 
                 "BRp_Przychody", 
                 "BRp_Rozchody",
                 "BRp_SaldoBO", 
                 "BRp_PrzychodySys", 
                 "BRp_RozchodySys",
                 "BRp_SaldoBOSys", 
                 "BRp_RoznicaKursowaSysMW",
                 "BRp_TS_Export",
                 "BRp_DekID",
                 "BRp_NumerString",
                 "BRp_NumerNr",
                 "BRp_PreDekId",
                 "BRp_CDCWB",
                 "BRa_Symbol"
             });

            // The first build uses the field defaults: every flag is false.
            UpdateSchema();
        }

        [Localizable( false )]
        private void UpdateSchema()
        {
            BeginSchemaUpdate();

            // The external number BRp_NumerObcy wins when it is non-empty; otherwise the full
            // number is shown.
            AddExpression( "CASE WHEN BRp_NumerObcy<>'' THEN BRp_NumerObcy ELSE BRp_NumerPelny END", "Numer" );
            string roznicaKurowaSysMWAsSql;

            // When the flag is off, the literal 0 is used instead. In that case both
            // exprRoznicaKursowaSysMW and the system-currency closing balance add nothing.
            if (_WliczajRoznicaKursowaSysMW)
                roznicaKurowaSysMWAsSql = "BRp_RoznicaKursowaSysMW";
            else
                roznicaKurowaSysMWAsSql = "0";

            // _CzyWalutaSystemowa chooses the *Sys amount columns; otherwise the base amount
            // columns are used.
            if (_CzyWalutaSystemowa)
            {
                AddExpression("BRp_PrzychodySys", "exprPrzychody");
                AddExpression("BRp_RozchodySys", "exprRozchody");

                string obrotyExpr = "BRp_PrzychodySys - BRp_RozchodySys";

                AddExpression(obrotyExpr, "exprObroty");

                string saldoBOExpr;
                // If no earlier open report exists for the same account, the report's own stored
                // opening balance is used. Otherwise the subquery sums opening + income − expenses
                // + exchange difference over earlier open reports. For example, earlier open
                // reports (100, 50, 20, 0) and (0, 10, 0, 0) give 140. The exchange difference is
                // always included here, whatever _WliczajRoznicaKursowaSysMW is set to.
                string saldoBOLaczekExpr = "CASE WHEN NOT EXISTS (SELECT * FROM CDN.BnkRaporty b WHERE b.BRp_BRaID = A.BRp_BRaID " +
                                              " AND b.BRp_Zamkniety = 0 And b.BRp_DataDok < A.BRp_DataDok) " +
                                              " THEN BRp_SaldoBOSys ELSE " +
                                              " (SELECT SUM(c.BRp_SaldoBOSys + c.BRp_PrzychodySys - c.BRp_RozchodySys + c.BRp_RoznicaKursowaSysMW) FROM CDN.BnkRaporty c " +
                                                    " WHERE c.BRp_BRaID = A.BRp_BRaID AND c.BRp_Zamkniety = 0 AND c.BRp_DataDok < A.BRp_DataDok) END";


                // With the flag on, closed reports keep their stored opening balance and open
                // reports get the chained value. With the flag off, the stored value is used
                // everywhere.
                if (_WyswietlanieKwotNaRaportachOtwartych)
                    saldoBOExpr = "CASE WHEN BRp_Zamkniety=1 THEN BRp_SaldoBOSys ELSE " + saldoBOLaczekExpr + " END";
                else
                    saldoBOExpr = "BRp_SaldoBOSys";

                AddExpression(saldoBOExpr, "exprSaldoBO");

                string saldoExpr;
                // With the flag on, every report gets opening + turnover + exchange difference.
                // With it off, only closed reports get a balance and open ones show 0. For
                // example, a closed report with BO 100, income 50, expenses 20 and difference 0
                // gives 130.
                if (_WyswietlanieKwotNaRaportachOtwartych)
                    saldoExpr = saldoBOExpr + " + " + obrotyExpr + " + " + roznicaKurowaSysMWAsSql;
                else
                    saldoExpr = "CASE WHEN BRp_Zamkniety=1 THEN " + saldoBOExpr + " + " + obrotyExpr + " + " + roznicaKurowaSysMWAsSql + " ELSE 0 END";

                AddExpression(saldoExpr, "exprSaldo");
            }
            else
            {
                AddExpression("BRp_Przychody", "exprPrzychody");
                AddExpression("BRp_Rozchody", "exprRozchody");
                string obrotyExpr = "BRp_Przychody - BRp_Rozchody";

                AddExpression(obrotyExpr, "exprObroty");

                string saldoBOExpr;
                // The base-currency chain matches the system one but has no exchange-difference
                // term.
                string saldoBOLaczekExpr = "CASE WHEN NOT EXISTS (SELECT * FROM CDN.BnkRaporty b WHERE b.BRp_BRaID = A.BRp_BRaID " +
                                             " AND b.BRp_Zamkniety = 0 And b.BRp_DataDok < A.BRp_DataDok) " +
                                             " THEN BRp_SaldoBO ELSE " +
                                             " (SELECT SUM(c.BRp_SaldoBO + c.BRp_Przychody - c.BRp_Rozchody) FROM CDN.BnkRaporty c " +
                                                    " WHERE c.BRp_BRaID = A.BRp_BRaID AND c.BRp_Zamkniety = 0 AND c.BRp_DataDok < A.BRp_DataDok) END";

                if (_WyswietlanieKwotNaRaportachOtwartych)
                    saldoBOExpr = "CASE WHEN BRp_Zamkniety=1 THEN BRp_SaldoBO ELSE " + saldoBOLaczekExpr + " END";
                else
                    saldoBOExpr = "BRp_SaldoBO";

                AddExpression(saldoBOExpr, "exprSaldoBO");

                string saldoExpr;
                if (_WyswietlanieKwotNaRaportachOtwartych)
                    saldoExpr = saldoBOExpr + " + " + obrotyExpr;
                else
                    saldoExpr = "CASE WHEN BRp_Zamkniety=1 THEN " + saldoBOExpr + " + " + obrotyExpr + " ELSE 0 END";

                AddExpression(saldoExpr, "exprSaldo");
            }

            // This column is added outside both branches. It is the column itself or 0, depending
            // only on _WliczajRoznicaKursowaSysMW.
            AddExpression(roznicaKurowaSysMWAsSql, "exprRoznicaKursowaSysMW");

            //sumuj raporty z wszystkich walut
            if (_WszystkieRejestry)
                AddExpression("CASE WHEN BRa_Waluta = '' THEN " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " ELSE BRa_Waluta END", "exprWaluta");
            else
                AddExpression(_Waluta.ToSql(), "exprWaluta");

            // 'E' marks reports with an export timestamp.
            AddExpression("CASE WHEN BRp_TS_Export Is Not Null THEN 'E' ELSE '' END", "exprE");

            // IsNull treats a missing BRp_CDCWB as 0. The labels come from
            // AllItemDataProviderResources.
            AddExpression(
                "CASE WHEN IsNull(BRp_CDCWB, 0) <> 0 THEN " + AllItemDataProviderResources.pobranoW.ToSql() + " ELSE " +
                    AllItemDataProviderResources.niePobranoW.ToSql() + " END", "exprCDCWB");

            // 'Tak' appears whenever BRp_PreDekId is set.
            AddExpression("CASE WHEN BRp_PreDekId IS NULL THEN '' ELSE 'Tak' END", "BRp_PRED");

            // When a report has no OCR attribute, OUTER APPLY supplies NULLs, so '-' is shown.
            AddExpression("CASE WHEN Dat_WartoscTxt IS NOT NULL THEN Dat_WartoscTxt ELSE '-' END", "exprOCR");

            EndSchemaUpdate(true);
        }

        protected override string From
        {
            get
            {
                // The inner JOIN drops reports without an account. OUTER APPLY takes the single
                // OCR attribute with the highest DAt_DAtID per report, and keeps reports that have
                // none.
                return
                    "CDN.BnkRaporty A JOIN CDN.BnkRachunki B ON B.BRa_BRaID = A.BRp_BRaID " +
                    "OUTER APPLY(SELECT TOP 1 C.* FROM cdn.DokAtrybuty C WHERE C.DAt_BRpID = A.BRp_BRpID AND C.DAt_Kod = 'OCR' ORDER BY C.DAt_DAtID DESC) C";

            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("BRp_NumerPelny");
            fields.AddIfNotContains("BRp_BRaID");
            fields.AddIfNotContains("BRa_Symbol");
            fields.AddIfNotContains("BRp_DekID");
            fields.AddIfNotContains("BRp_Zamkniety");
            fields.AddIfNotContains("BRp_PreDekId");
        }

        protected override string[] DefaultSorting
        {
            get { return sortByFields; }
        }

        /// <summary>
        /// Each setter below stores its value and immediately runs a full UpdateSchema.
        /// </summary>
        private bool _WszystkieRejestry = false;

        public bool WszystkieRejestry
        {
            set
            {
                _WszystkieRejestry = value;
                UpdateSchema();
            }
        }

        private bool _CzyWalutaSystemowa = false;

        public bool CzyWalutaSystemowa
        {
            set
            {
                _CzyWalutaSystemowa = value;
                UpdateSchema();
            }
        }

        private string _Waluta = string.Empty;

        public string Waluta
        {
            set
            {
                _Waluta = value;
                UpdateSchema();
            }
        }

        private bool _WliczajRoznicaKursowaSysMW = false;

        public bool WliczajRozKurMW
        {
            set
            {
                _WliczajRoznicaKursowaSysMW = value;
                UpdateSchema();
            }
        }

        private bool _WyswietlanieKwotNaRaportachOtwartych = false;

        public bool WyswietlanieKwotNaRaportachOtwartych
        {
            set
            {
                _WyswietlanieKwotNaRaportachOtwartych = value;
                UpdateSchema();
            }
        }

        /// <summary>
        /// Rebuilds the schema with the current settings. The system currency symbol is re-read
        /// only when _WszystkieRejestry is set.
        /// </summary>
        public void AktualizujZapytanie()
        {
            UpdateSchema();
        }

    }
}
