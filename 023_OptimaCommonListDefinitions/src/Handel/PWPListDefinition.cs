/*
 * Describes the TraNag list held to TrN_TypDokumentu = 317, joined only to category and source
 * warehouse, and supplies its ProcedureId to the base class.
 */
using Optima.Common.ListDefinitions.Handel;

namespace Optima.Common.ListDefinitions.Handel
{
    public class PWPListDefinition : ListDefinitionBase
    {
        private const string KeyField = "TrN_TrNID";
        /// <summary>
        /// Because the joins are outer, a header missing a category or warehouse is still listed.
        /// </summary>
        private const string From =
            @"CDN.TraNag A 
		 LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
		 LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId ";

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
            return "TrN_TypDokumentu = 317";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.PWPLista;
        }
    }
}
