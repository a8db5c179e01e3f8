/*
 * Describes the Pracidx list keyed by PRI_PriId, with no mandatory filter, joined through the
 * employee code to employment rows and on to department, centre, position data and Zaklady.
 */
using Optima.Common.ListDefinitions.Place;

namespace Optima.Common.ListDefinitions.Place
{
    public class PreListDefinition : ListDefinitionBase
    {
        private const string KeyField = "PRI_PriId";
        /// <summary>
        /// The joins chain: C depends on B, and D, E, F and Z depend on C, so when no C row matches
        /// all of them are NULL. An employee with several matching C rows appears once per row.
        /// </summary>
        private const string From =
            @"CDN.Pracidx A 
			 LEFT OUTER JOIN CDN.PracKod B ON B.PRA_PraId = A.PRI_PraId 
			 LEFT OUTER JOIN CDN.PracEtaty C ON C.PRE_PraId = B.PRA_PraId
			 LEFT OUTER JOIN CDN.Dzialy D ON C.PRE_DzlId = D.DZL_DzlId
			 LEFT OUTER JOIN CDN.Centra E ON C.PRE_CntId = E.CNT_CntId
			 left outer join cdn.danekadmod F on C.PRE_ETADkmIdStanowisko = F.DKM_DkmId
			 LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = C.PRE_ZakID";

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
            return ProcedureId.PRELista;
        }
    }
}
