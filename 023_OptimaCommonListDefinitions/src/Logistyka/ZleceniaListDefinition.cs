/*
 * Describes the SrsZlecenia list keyed by SrZ_SrZId, with no mandatory filter, joined to device,
 * category, warehouse and stage definition.
 */
using Optima.Common.ListDefinitions.Logistyka;

namespace Optima.Common.ListDefinitions.Logistyka
{
    public class ZleceniaListDefinition : ListDefinitionBase
    {
        private const string KeyField = "SrZ_SrZId";
        /// <summary>
        /// All four joins are outer and each follows one column of A, so an order with no device,
        /// category, warehouse or stage still appears. The leading space in the text adds only
        /// whitespace.
        /// </summary>
        private const string From =
            @" CDN.SrsZlecenia A 
		  LEFT OUTER JOIN CDN.SrsUrzadzenia B ON B.SrU_SrUId = A.SrZ_SrUId 
		  LEFT OUTER JOIN CDN.Kategorie C ON C.Kat_KatID = A.SrZ_KatID 
		  LEFT OUTER JOIN CDN.Magazyny D ON D.Mag_MagId = A.SrZ_MagId 
		  LEFT OUTER JOIN CDN.DefEtapy E ON E.DeT_DeTID = A.SrZ_EtapId";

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
            return ProcedureId.ZleceniaLista;
        }
    }
}
