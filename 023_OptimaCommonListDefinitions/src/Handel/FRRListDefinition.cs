/*
 * Describes the TraNag list held to TrN_TypDokumentu = 350, joined to category, source warehouse,
 * relation rows and the subject view, with a ProcedureId the base class turns into an int id.
 */
using Optima.Common.ListDefinitions.Handel;

namespace Optima.Common.ListDefinitions.Handel
{
    public class FRRListDefinition : ListDefinitionBase
    {
        private const string KeyField = "TrN_TrNID";
        /// <summary>
        /// The TrR_FaTyp test sits in the ON clause, so headers with no matching relation still
        /// appear with NULL D columns; in a WHERE clause it would remove them.
        /// </summary>
        private const string From =
            @"CDN.TraNag A 
		 LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
		 LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId 
     LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp=301
		 LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp=Pod.Pod_PodmiotTyp ";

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
            return "TrN_TypDokumentu = 350";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.FRRLista;
        }
    }
}
