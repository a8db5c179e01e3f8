/*
 * Describes the TraNag list held to TrN_TypDokumentu = 312, joined to category and to the
 * warehouse table twice, and hands its ProcedureId to the base class.
 */
using Optima.Common.ListDefinitions.Handel;

namespace Optima.Common.ListDefinitions.Handel
{
    public class MMListDefinition : ListDefinitionBase
    {
        private const string KeyField = "TrN_TrNID";
        /// <summary>
        /// Unlike the sibling lists there is no alias C: MZrd follows TrN_MagZrdId and MDoc follows
        /// Trn_MagDocId, so both warehouses of a header can be shown.
        /// </summary>
        private const string From =
            @"CDN.TraNag A 
		 LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID 
		 LEFT OUTER JOIN CDN.Magazyny MZrd ON MZrd.MAG_Magid = A.TRN_MagZrdId 
		 LEFT OUTER JOIN CDN.Magazyny MDoc ON MDoc.Mag_MagId = A.Trn_MagDocId ";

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
            return "TrN_TypDokumentu = 312";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.MMLista;
        }
    }
}
