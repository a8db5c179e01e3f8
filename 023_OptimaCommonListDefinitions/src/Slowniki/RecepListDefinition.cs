/*
 * Describes the ProdReceptury list keyed by PdR_PdRId, with no mandatory filter, joined to Towary
 * through PdR_TwrId.
 */
using Optima.Common.ListDefinitions.Slowniki;

namespace Optima.Common.ListDefinitions.Slowniki
{
    public class RecepListDefinition : ListDefinitionBase
    {
        private const string KeyField = "PdR_PdRId";
        /// <summary>
        /// Outer join keeps recipes whose PdR_TwrId finds no Towary row; their B columns read NULL.
        /// </summary>
        private const string From =
            @"CDN.ProdReceptury A
			LEFT OUTER JOIN CDN.Towary B ON B.Twr_TwrId = A.PdR_TwrId";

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
            return ProcedureId.RecepLista;
        }
    }
}
