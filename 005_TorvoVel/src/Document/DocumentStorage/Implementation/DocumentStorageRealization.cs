/*
 * Plain data holder for one scan made while carrying out a storage document. It records the
 * document, item and article involved, the scan status, the scanning user, the raw scan text and
 * its date, the planned, scanned, collected and realized quantities, the source and destination
 * locations with their colours, lot data, and links to a parent scan and an execution scan. It has
 * no logic and no serialization attributes; any meaning comes from whoever fills and reads it.
 */
using System;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
  public class DocumentStorageRealization:IDocumentStorageRealization
  {
    public int Id { get; set; }
    public int? DocumentStorageId { get; set; }
    public int? DocumentStorageTypeId { get; set; }
    public int? DocumentStorageItemId { get; set; }
    public int? ArticleId { get; set; }
    public int ScanStatusId { get; set; }
    public int? SourceWarehouseLocationId { get; set; }
    public int? DestinationWarehouseLocationId { get; set; }
    public int UserId { get; set; }
    public string ScanText { get; set; }
    public DateTime ScanDate { get; set; }
    public decimal? Quantity { get; set; }
    /// <summary>
    /// Unlike DocumentStorageItem, where PackingNumber is a string, the packing number here is an
    /// int.
    /// </summary>
    public int PackingNumber { get; set; }
    public decimal? QuantityRealized { get; set; }
    public string ArticleCode { get; set; }
    public string ArticleEAN { get; set; }
    public string ArticleName { get; set; }
    public string ArticleUnitCode { get; set; }
    public decimal? QuantityCollected { get; set; }
    public decimal? ScanQuantity { get; set; }
    public string SourceWarehouseLocation { get; set; }
    public string DestinationWarehouseLocation  { get; set; }
    public string SourceWarehouseLocationBackgroundColor { get; set; }
    public string DestinationWarehouseLocationBackgroundColor { get; set; }
    /// <summary>
    /// Nullable here, whereas DocumentStorageItem keeps ArticleLotEnabled as a plain bool.
    /// </summary>
    public bool? ArticleLotEnabled { get; set; }
    public int? ArticleLotId { get; set; }
    public DateTime? ArticleLotExpirationDate { get; set; }
    public string ArticleLotSerialNumber { get; set; }
    public string Description { get; set; }
    public int? ParentScanId { get; set; }
    public int? ExecutionScanId { get; set; }
    public int? GroupedItemId { get; set; }
  }
}
