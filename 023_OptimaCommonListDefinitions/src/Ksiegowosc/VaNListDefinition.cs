/*
 * Describes the VatNag list keyed by VaN_VaNID, with no joins and an empty mandatory filter,
 * giving VaNLista as its procedure id through the base class.
 */
using Optima.Common.ListDefinitions.Ksiegowosc;

namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class VaNListDefinition : ListDefinitionBase
    {
        private const string KeyField = "VaN_VaNID";
        private const string From = "CDN.VatNag";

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
            return ProcedureId.VaNLista;
        }
    }
}
