/*
 * Lists offer documents from CDN.OfertyDok with their stage status and counterparty codes, and
 * attaches a detail provider holding one row per subject of each offer. PodmiotId, PodmiotTyp and
 * SprzedazDedykowana are read whenever From is built, so setting them changes the joins of the
 * next query.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Handel
{
    public class JDPDokumentyListaDataProvider : ListDataProviderBaseWithAttributesExpressions
    {
        private int podmiotId;
        private int podmiotTyp;
        private bool sprzedazDedykowana;

        public int PodmiotId
        {
            get { return podmiotId; }
            set { podmiotId = value; }
        }

        public int PodmiotTyp
        {
            get { return podmiotTyp; }
            set { podmiotTyp = value; }
        }

        public bool SprzedazDedykowana
        {
            get { return sprzedazDedykowana; }
            set { sprzedazDedykowana = value; }
        }

        public JDPDokumentyListaDataProvider(IDataContext dataContext, string SystemCurrencySymbol)
            : base(dataContext)
        {
            // Zero means no subject filter, which leaves the OfertyKnt join out unless
            // SprzedazDedykowana is set.
            PodmiotId = 0;
            PodmiotTyp = 0;

            KeyField = "OFD_Ofdid";

            AddFields("OFD_Nazwa", "OFD_Numerpelny", "OFD_Datadok", "OFD_DataOd", "OFD_DataDo", "OFD_Numerstring", "OFD_NumerNr", "OfD_Bufor",
                      "OFD_KntId", "OFD_Opis");

            // Treats null as empty and doubles each single quote so the symbol can sit inside a
            // quoted SQL literal; O'X becomes O''X.
            var currencyLiteral = (SystemCurrencySymbol ?? string.Empty).Replace("'", "''");
            AddExpression("(CASE OfD_Waluta WHEN NULL THEN '" + currencyLiteral + "' WHEN '' THEN '" + currencyLiteral +
                          "' ELSE OfD_Waluta END)", "OfD_Waluta");
            AddExpression("[CDN].[OfertaKontrahenci](OfD_OfDID)", "KNT_Kod");
            // The stage code and a space appear only when a stage row was joined, because a NULL
            // DeT_Kod makes that part NULL and ISNULL drops it. Code 'K' with description 'abc'
            // gives 'K abc'.
            AddExpression("ISNULL(C.[DeT_Kod] + ' ', '')  + ISNULL(OFD_StatusOpis, '')", "OFD_Status");

            // The detail provider receives subject id 0 and the same currency symbol.
            var detailProviders = new IDetailListDataProvider[]
                {
                    new JDPDokumentyListaDetailDataProvider(dataContext, 0, SystemCurrencySymbol)
                };
            AddDetailProviders(detailProviders);
        }

        protected override string From
        {
            get
            {
                string from = "CDN.OfertyDok A";
                // With PodmiotId 5 and PodmiotTyp 2, the join gains "AND B.OfK_PodID = 5 AND
                // B.OfK_PodmiotTyp=2". Since it is a LEFT join, this condition alone does not drop
                // offers that lack that subject.
                if (SprzedazDedykowana || PodmiotId > 0)
                {
                    from += " LEFT OUTER JOIN CDN.OfertyKnt B ON B.OfK_OfDId = A.OfD_OfDID";
                    if (PodmiotId > 0)
                    {
                        from += " AND B.OfK_PodID = " + PodmiotId + " AND B.OfK_PodmiotTyp=" + PodmiotTyp;
                    }
                }
                from += " LEFT OUTER JOIN CDN.DefEtapy C ON C.DeT_DeTID = A.OfD_StatusID";
                return from;
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.Add("OfD_NumerPelny");
            fields.Add("OfD_Bufor");
        }

        #region Wspomagacze

        protected override string CreateAttributeExpressionField(int attributeId)
        {
            return "DAt_WartoscTxt";
        }

        protected override string CreateAttributeExpressionFrom(int attributeId)
        {
            return "CDN.DokAtrybuty";
        }

        protected override string CreateAttributeExpressionWhere(int attributeId)
        {
            // Correlates attributes on the outer offer id.
            return String.Format("DAt_OfdId = Ofd_OfdId AND DAt_DeAId = {0}", attributeId);
        }

        #endregion

    }
}
