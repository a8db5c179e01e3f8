/*
 * One line of a storage document: the article by id, code, EAN and unit, an optional lot, source
 * and destination locations with their parent localization, quantities, realization state and
 * links to order and grouped or split items. Only ArticleId, ArticleLotEnabled, DocumentStorageId,
 * ForeignId, Quantity, QuantityOrigin and the realization state are non-nullable; every other
 * value may be absent.
 */
using System;
using TorvoVel.Enums;

namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageItem
    {
        string ArticleCode { get; set; }
        string ArticleEAN { get; set; }
        int ArticleId { get; set; }
        bool ArticleLotEnabled { get; set; }
        int? ArticleLotId { get; set; }
        string ArticleUnitCode { get; set; }
        string DestinationParentLocalizationFullAddress { get; set; }
        int? DestinationParentLocalizationId { get; set; }
        int? DestinationWarehouseLocationId { get; set; }
        int? DestinationWarehouseLocationScanId { get; set; }
        int DocumentStorageId { get; set; }
        int? ForeignBatchId { get; set; }
        int ForeignId { get; set; }
        int? GroupedItemId { get; set; }
        bool? IsArchive { get; set; }
        string ItemDescription { get; set; }
        int? ItemRealizationPlannedOrder { get; set; }
        /// <summary>
        /// Reads as DocumentStorageItemUnrealized, the zero value, when it was never set.
        /// </summary>
        DocumentStorageItemRealizationStates ItemRealizationState { get; set; }
        DateTime? LastUpdateDate { get; set; }
        int? OrderForeignId { get; set; }
        string PackingNumber { get; set; }
        decimal Quantity { get; set; }
        /// <summary>
        /// Collected and realized quantities are nullable, so null stays distinct from a recorded
        /// zero.
        /// </summary>
        decimal? QuantityCollected { get; set; }
        decimal QuantityOrigin { get; set; }
        decimal? QuantityRealized { get; set; }
        string SourceParentLocalizationFullAddress { get; set; }
        int? SourceParentLocalizationId { get; set; }
        int? SourceWarehouseLocationId { get; set; }
        int? SourceWarehouseLocationScanId { get; set; }
        int? SplitedItemId { get; set; }
        LocalizationFieldType? DestinationWarehouseLocalizationMask { get; set; }
        LocalizationFieldType? SourceWarehouseLocalizationMask { get; set; }
        string SourceWarehouseLocation { get; set; }
    }
}
