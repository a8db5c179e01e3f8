/*
 * Describes the TraNag list held to TrN_TypDokumentu = 307, joined to category, source warehouse
 * and the subject view twice, for subject and receiver.
 */
using Optima.Common.ListDefinitions.Handel;

namespace Optima.Common.ListDefinitions.Handel
{
    public class PZListDefinition : ListDefinitionBase
    {
        private const string KeyField = "TrN_TrNID";
        /// <summary>
        /// Pod follows TrN_PodId with Trn_PodmiotTyp and Odb follows TrN_OdbId with
        /// Trn_OdbiorcaTyp; both are outer joins, so a missing party leaves NULLs and does not drop
        /// the header.
        /// </summary>
        private const string From =
            @"CDN.TraNag A 
		 LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
		 LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId 
		 LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp=Pod.Pod_PodmiotTyp 
		 LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp=Odb.Pod_PodmiotTyp ";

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
            return "TrN_TypDokumentu = 307";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.PZLista;
        }
    }
}
