/*
 * Describes the TrwaleHist list keyed by SrH_SrHID, with no mandatory filter, joined to category,
 * the Trwale record and Zaklady.
 */
using Optima.Common.ListDefinitions.Ksiegowosc;

namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class SrHListDefinition : ListDefinitionBase
    {
        private const string KeyField = "SrH_SrHID";
        /// <summary>
        /// All three joins are outer, so a history row whose category, asset or Zaklady link finds
        /// no match still appears with NULL columns.
        /// </summary>
        private const string From =
            @"CDN.TrwaleHist A
				LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.SrH_KatID
				LEFT OUTER JOIN CDN.Trwale C ON C.SrT_SrTID = A.SrH_SrTID
				LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = A.SrH_ZakID";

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
            return ProcedureId.SrHLista;
        }
    }
}
