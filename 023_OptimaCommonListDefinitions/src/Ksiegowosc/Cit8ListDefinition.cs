/*
 * Describes a list over DeklNag with no joins, keyed by DkN_DkNID and held to three DkN_TypDeklar
 * values.
 */
using Optima.Common.ListDefinitions.Ksiegowosc;

namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class Cit8ListDefinition : ListDefinitionBase
    {
        private const string KeyField = "DkN_DkNID";
        private const string From = @"CDN.DeklNag";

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
            // The IN list admits exactly the types 8, 17 and 40; a declaration of any other type
            // is left out.
            return "DkN_TypDeklar IN (8, 17, 40)";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.CIT8Lista;
        }
    }
}
