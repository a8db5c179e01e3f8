/*
 * Describes the PlikiJPK list, keyed by JPK_JPKID, that admits only two JPK_Typ values.
 */
using Optima.Common.ListDefinitions.Ksiegowosc;

namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class JpkV7ListDefinition : ListDefinitionBase
    { 
        private const string KeyField = "JPK_JPKID";
        private const string From = "CDN.PlikiJPK";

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
            // Rows pass only when JPK_Typ equals one of the two quoted literals; any other file
            // type is excluded.
            return "JPK_Typ in ('JPK_V7M', 'JPK_V7K')";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.JPKV7Lista;
        }
    }
}
