/*
 * Describes the TraNag list held to TrN_TypDokumentu = 308, joined to category, source warehouse,
 * document relations, Awizo records, and the subject and receiver views.
 */
using Optima.Common.ListDefinitions.Handel;

namespace Optima.Common.ListDefinitions.Handel
{
    public class ROListDefinition : ListDefinitionBase
    {
        private const string KeyField = "TrN_TrNID";
        /// <summary>
        /// REL picks relations whose parent is this header with DoR_ParentTyp 308, the same as the
        /// filter, and DoR_DokumentTyp 380. AV is reached only through REL.DoR_DokumentId, so its
        /// columns are NULL whenever REL found no row.
        /// </summary>
        private const string From =
            @"CDN.TraNag A LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
		 LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid 
		 LEFT OUTER JOIN CDN.DokRelacje REL ON REL.DoR_ParentId=A.TrN_TrNID AND REL.DoR_ParentTyp = 308 AND REL.DoR_DokumentTyp=380
		 LEFT OUTER JOIN CDN.Awizo AV ON REL.DoR_DokumentId=AV.AWZ_AWZID
		 LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp=Pod.Pod_PodmiotTyp 
		 LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp=Odb.Pod_PodmiotTyp";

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
            return "TrN_TypDokumentu = 308";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.ROLista;
        }
    }
}
