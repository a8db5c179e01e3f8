/*
 * Describes the ZapisyKPR list keyed by KPR_KPRID, with a single table, no joins, and an empty
 * mandatory filter, giving KPRLista as its procedure id through the base class.
 */
using Optima.Common.ListDefinitions.Ksiegowosc;

namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class KPRListDefinition : ListDefinitionBase
    {
        private const string KeyField = "KPR_KPRID";
        private const string From = "cdn.ZapisyKPR";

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
            return ProcedureId.KPRLista;
        }
    }
}
