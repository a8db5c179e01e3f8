/*
 * Describes the Kontrahenci list keyed by Knt_KntId, with no mandatory filter, joined to two
 * categories and to KRD.
 */
using Optima.Common.ListDefinitions.Slowniki;

namespace Optima.Common.ListDefinitions.Slowniki
{
    public class KntListDefinition : ListDefinitionBase
    {
        private const string KeyField = "Knt_KntId";
        /// <summary>
        /// Kategorie is joined twice, as B on Knt_KatID and as D on Knt_KatZakID, so the two
        /// categories stay separate; E follows KRD_KntID.
        /// </summary>
        private const string From =
            @"CDN.Kontrahenci A 
                LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.Knt_KatID 
                LEFT OUTER JOIN CDN.Kategorie D ON D.Kat_KatID = A.Knt_KatZakID 
                LEFT OUTER JOIN CDN.KRD E ON E.KRD_KntID = A.Knt_KntId ";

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
            return ProcedureId.KntLista;
        }
    }
}
