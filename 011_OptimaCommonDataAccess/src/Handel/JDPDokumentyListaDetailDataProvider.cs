/*
 * Supplies the per-subject rows of an offer, each OfertyKnt entry joined to its subject and its
 * offer. Each row carries the offer currency and four values from CDN.OfertaWartoscKontrahenta,
 * and RelationKey names the column linking it to its offer.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Optima.Common.DataAccess.Handel
{
    /// <summary>
    /// Detal
    /// </summary>
    public class JDPDokumentyListaDetailDataProvider : ListDataProviderBase, IDetailListDataProvider
    {
        private int kntID;

        public JDPDokumentyListaDetailDataProvider(IDataContext dataContext, int KntID, string SystemCurrencySymbol)
            : base(dataContext)
        {
            kntID = KntID;

            KeyField = "OfK_OfKID";
            AddFields("OfK_OfDId");
            AddFields("OfK_PodmiotTyp");
            AddFields("OfK_PodID");
            AddFields("OfK_PodNazwa1");

            AddExpression("CDN.PodmiotyView.Pod_Kod", "PodKod");
            var currencyLiteral = (SystemCurrencySymbol ?? string.Empty).Replace("'", "''");
            // Escapes quotes in the symbol the same way as the master list.
            AddExpression("(CASE CDN.OfertyDok.OfD_Waluta WHEN NULL THEN '" + currencyLiteral + "' WHEN '' THEN '" +
                          currencyLiteral + "' ELSE OfD_Waluta END)", "Waluta");

            // Each of these four calls passes the offer id and row id, and only the last argument
            // differs per column.
            AddExpression("[CDN].[OfertaWartoscKontrahenta] (OfK_OfDId, OfK_OfKID, 0)", "WartoscNetto");
            AddExpression("[CDN].[OfertaWartoscKontrahenta] (OfK_OfDId, OfK_OfKID, 1)", "WartoscBrutto");
            AddExpression("[CDN].[OfertaWartoscKontrahenta] (OfK_OfDId, OfK_OfKID, 2)", "WartoscNettoWal");
            AddExpression("[CDN].[OfertaWartoscKontrahenta] (OfK_OfDId, OfK_OfKID, 3)", "WartoscBruttoWal");
        }

        protected override string From
        {
            get
            {
                // INNER joins drop rows whose subject has no PodmiotyView entry or whose offer is
                // missing.
                return
                    "CDN.OfertyKnt INNER JOIN CDN.PodmiotyView ON OfK_PodID = Pod_PodId AND OfK_PodmiotTyp = Pod_PodmiotTyp " +
                    " INNER JOIN CDN.OfertyDok ON Ofd_OfdId = OfK_OfDId";
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                // Sorts by subject name ascending, and a new array is returned on every call.
                return new string[] { "OfK_PodNazwa1 ASC" };
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // The Contains check keeps OfK_OfDId from being added twice. It must load because it
            // is the RelationKey column.
            if (!fields.Contains("OfK_OfDId"))
                fields.Add("OfK_OfDId");
        }

        [Localizable(false)]
        public string RelationKey
        {
            // Through the From join, OfK_OfDId equals Ofd_OfdId, the id of the offer each row
            // belongs to.
            get { return "OfK_OfDId"; }
        }
    }
}
