/*
 * Describes the list of BnkZdarzenia rows keyed by BZd_BZdID, with no mandatory filter, joined to
 * account, subject view, category, collection scheme and TraNag header.
 */
using Optima.Common.ListDefinitions.KasaBank;

namespace Optima.Common.ListDefinitions.KasaBank
{
    public class BZdListDefinition : ListDefinitionBase
    {
        private const string KeyField = "BZd_BZdID";
        /// <summary>
        /// Each join is LEFT OUTER, so every BnkZdarzenia row appears. F is joined only when
        /// BZd_DokumentTyp is 1; for any other type F stays NULL even if BZd_DokumentID equals some
        /// TrN_TrNID. The subject join matches both id and type.
        /// </summary>
        private const string From =
            @"CDN.BnkZdarzenia A
			LEFT OUTER JOIN CDN.BnkRachunki B ON A.BZD_Braid = B.BRA_Braid
			LEFT OUTER JOIN CDN.PodmiotyView C ON (A.BZD_Podmiotid = C.POD_Podid AND A.BZd_PodmiotTyp = C.Pod_PodmiotTyp)
			LEFT OUTER JOIN CDN.Kategorie D ON A.BZD_Katid = D.KAT_Katid
			LEFT OUTER JOIN CDN.SchematyWindykacji E ON E.SwN_SwNID = A.BZd_WindykacjaSchematID
			LEFT OUTER JOIN CDN.TraNag F ON A.BZd_DokumentTyp=1 AND F.TrN_TrNID = A.BZd_DokumentID";

        public override string GetKeyField()
        {
            return KeyField;
        }

        public override string GetFrom()
        {
            return From;
        }

        public override string GetMandatoryFilter()
        {
            return string.Empty;
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.BZdLista;
        }
    }
}
