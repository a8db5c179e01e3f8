/*
 * Plain settings bag for a two-step warehouse release: configured warehouse, source, packing
 * warehouse code, reservation and merge flags, realization types and realization states. It holds
 * no logic. The symbol list starts null and both realization types are nullable, so readers must
 * handle null.
 */
using System.Collections.Generic;

namespace TorvoVel.Configuration.Implementation
{
   public class TwoStepReleaseDefinition
    {
        public int ConfiguredWarehouseId { get; set; }
        public bool IsTwoStepRelease { get; set; }
        public int SourceId { get; set; }
        public string PackingWarehouseCode { get; set; }
        public bool GenerateCompletationReservation { get; set; }
        public string WelbelioWMS_CompletationMagSymbol { get; set; }
        public List<string> WelbelioWMS_ReleaseWarehouseStockSymbol { get; set; }
        public int? WMSIntegration_DefaultMPDocumentRealizationType{ get; set; }
        public int? WMSIntegration_DefaultMPMMDocumentRealizationType{ get; set; }
        public bool AllowPartialOrderFulfilment { get; set; }
        public bool WMSIntegration_GenerateReleaseMPTryMergeMP { get; set; }
        public int RealizationState_MPMM { get; set; }
        public int RealizationState_MP { get; set; }
        public bool IsSplitArticlesBySetOnMissingStock { get; set; }
        public bool SkipHighRackCompletion { get; set; }
    }
}
