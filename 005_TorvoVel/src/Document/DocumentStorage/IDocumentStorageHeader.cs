/*
 * Storage document header with a foreign id, source and destination warehouses and virtual
 * warehouses, storage type, process type id, and payment name and term.
 */
using System;
using TorvoVel.Enums;

namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageHeader
    {
        int? ForeignId { get; set; }
        int? SourceWarehouseId { get; set; }
        int? DestinationWarehouseId { get; set; }
        int? SourceVirtualWarehouseId { get; set; }
        int? DestinationVirtualWarehouseId { get; set; }
        /// <summary>
        /// Not nullable, so an unassigned type reads as Unset, the zero value.
        /// </summary>
        DocumentStorageTypes DocumentStorageType { get; set; }
        int? DocumentProcessTypeId { get; set; }
        string PaymentName { get; set; }
        DateTime? PaymentTerm { get; set; }
    }
}
