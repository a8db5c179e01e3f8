/*
 * Extension helpers for warehouse documents. They assign source and destination warehouses,
 * splitting a virtual warehouse into its parent's physical id plus its own virtual id. They
 * classify MP relocation documents from a process type id or from the localization masks of the
 * first item, and filter items and documents. Each method reads or writes only the objects passed
 * in, and none keeps state between calls.
 */
using TorvoVel.Article;
using TorvoVel.Enums;
using TorvoVel.Stocks.Warehouse;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Document.DocumentStorage
{
    public static class DocumentStorageExtension
    {
        /// <summary>
        /// Ustawia magazyn źródłowy dla dokumentu magazynowego
        /// </summary>
        /// <param name="document">dokument magazynowy</param>
        /// <param name="warehouse">magazyn źródłowy</param>
        public static void SetSourceWarehouse(this IDocumentStorage document, IWarehouse warehouse)
        {
            // Only the warehouse is checked for null; the document must be non-null or the
            // assignments below throw.
            if (warehouse == null)
                throw new ArgumentNullException(nameof(warehouse));

            // A virtual warehouse is stored as two ids, so the physical id is set in both
            // branches. For example, a virtual warehouse with Id 12 and ParentWarehouseId 3 gives
            // SourceWarehouseId 3 and SourceVirtualWarehouseId 12.
            if (warehouse.IsVirtual)
            {
                document.SourceVirtualWarehouseId = warehouse.Id;
                document.SourceWarehouseId = warehouse.ParentWarehouseId;
            }
            else
            {
                document.SourceWarehouseId = warehouse.Id;
                // Clearing the virtual id stops a virtual warehouse set earlier from staying
                // paired with the new physical one.
                document.SourceVirtualWarehouseId = null;
            }
        }

        /// <summary>
        /// Ustawia magazyn docelowy dla dokumentu magazynowego
        /// </summary>
        /// <param name="document">dokument magazynowy</param>
        /// <param name="warehouse">magazyn docelowy</param>
        public static void SetDestinationWarehouse(this IDocumentStorage document, IWarehouse warehouse)
        {
            if (warehouse == null)
                throw new ArgumentNullException(nameof(warehouse));

            // Same splitting as SetSourceWarehouse, applied to the destination pair of ids.
            if (warehouse.IsVirtual)
            {
                document.DestinationVirtualWarehouseId = warehouse.Id;
                document.DestinationWarehouseId = warehouse.ParentWarehouseId;
            }
            else
            {
                document.DestinationWarehouseId = warehouse.Id;
                document.DestinationVirtualWarehouseId = null;
            }
        }

        /// <summary>
        /// Sprawdza czy dokument wewnętrzny jest przeniesieniem z HighRack=>ASC
        /// </summary>
        public static bool IsHighRackAssemblingMP(this IDocumentStorage document)
        {
            // A missing document, any type other than MP, or an empty item list all count as "not
            // this kind of relocation".
            if (document == null
                || document.DocumentStorageType != DocumentStorageTypes.MP
                || document.DocumentItems == null
                || document.DocumentItems.Count == 0)
                return false;

            // When a process type id is present it alone decides the result, comparing it with 1,
            // and the item masks are not consulted.
            if (document.DocumentProcessTypeId != null)
                return document.DocumentProcessTypeId == 1;

            // Only the first item is inspected; the other items have no effect on the result.
            var firstDocumentItem = document.DocumentItems.FirstOrDefault();
            // Both the source location object and the destination location id must be present
            // before the masks are read.
            if (firstDocumentItem.SourceWarehouseLocation == null
                || firstDocumentItem.DestinationWarehouseLocationId == null)
                return false;

            // HasFlag lets a mask carry other flags as well, and "?. == true" makes a null mask
            // count as false instead of throwing.
            return
                (firstDocumentItem.SourceWarehouseLocalizationMask?.HasFlag(LocalizationFieldType.HighRackField) == true
                && firstDocumentItem.DestinationWarehouseLocalizationMask?.HasFlag(LocalizationFieldType.AssemblingField) == true);
        }

        /// <summary>
        /// Sprawdza czy dokument wewnętrzny jest przeniesieniem z Delivery=>ASC
        /// </summary>
        public static bool IsSupplyAssemblingMP(this IDocumentStorage document)
        {
            if (document == null
                || document.DocumentStorageType != DocumentStorageTypes.MP
                || document.DocumentItems == null
                || document.DocumentItems.Count == 0)
                return false;

            // Unlike IsHighRackAssemblingMP, there is no process-type shortcut here, so the first
            // item's masks always decide.
            var firstDocumentItem = document.DocumentItems.FirstOrDefault();
            if (firstDocumentItem.SourceWarehouseLocation == null
                || firstDocumentItem.DestinationWarehouseLocationId == null)
                return false;

            return
                (firstDocumentItem.SourceWarehouseLocalizationMask?.HasFlag(LocalizationFieldType.DeliveryField) == true
                && firstDocumentItem.DestinationWarehouseLocalizationMask?.HasFlag(LocalizationFieldType.AssemblingField) == true);
        }

        /// <summary>
        /// Sprawdza czy dokument wewnętrzny jest przeniesieniem na tym samym magazynie
        /// </summary>
        /// <param name="document">Dokument magazynowy</param>
        public static bool IsInternalMP(this IDocumentStorage document)
        {
            // Both physical ids must be set and equal. Because SetSourceWarehouse and
            // SetDestinationWarehouse store a virtual warehouse's parent as the physical id, a
            // move between two virtual warehouses of the same parent also counts as internal.
            return document != null
                && document.DocumentStorageType == DocumentStorageTypes.MP
                && document.SourceWarehouseId != null
                && document.DestinationWarehouseId != null
                && document.SourceWarehouseId == document.DestinationWarehouseId;
        }

        /// <summary>
        /// Pobiera pozycje, które nie zostały w pełni zrealizowane
        /// </summary>
        /// <param name="document">Dokument magazynowy</param>
        public static IEnumerable<IDocumentStorageItem> GetItemsNotRealized(this IDocumentStorage document)
        {
            // A null document gives an empty sequence, but the document's DocumentItems must not
            // be null.
            if (document == null) return Enumerable.Empty<IDocumentStorageItem>();

            // The filter is lazy and runs when the result is enumerated. Any item whose realized
            // quantity differs from its quantity is returned, including one realized above its
            // quantity.
            return document.DocumentItems.Where(x => x.Quantity != x.QuantityRealized);
        }

        /// <summary>
        /// Pobiera listę dokumentów magazynowych dla podanego magazynu (wirtualnego)
        /// </summary>
        /// <param name="documents">Lista dokumentów magazynowych</param>
        /// <param name="warehouse">Magazyn (wirtualny)</param>
        public static IEnumerable<IDocumentStorage> GetDocumentsBySourceWarehouse(this IEnumerable<IDocumentStorage> documents, IWarehouse warehouse)
        {
            // Returns null rather than an empty sequence, so callers must check the result.
            if (documents == null || warehouse == null)
                return null;

            // A virtual warehouse matches only documents with both its parent id and its own
            // virtual id. A physical warehouse matches every document with that physical id,
            // including those that name a virtual sub-warehouse.
            if (warehouse.IsVirtual)
            {
                return documents.Where(d => d.SourceWarehouseId == warehouse.ParentWarehouseId
                && d.SourceVirtualWarehouseId == warehouse.Id);
            }
            else
            {
                return documents.Where(d => d.SourceWarehouseId == warehouse.Id);
            }
        }

        /// <summary>
        /// Overwrites both payment fields, even with null values, and returns the same instance so
        /// calls can be chained; a null document is returned unchanged.
        /// </summary>
        public static IDocumentStorage SetPaymentMethod(this IDocumentStorage document, string paymentMethod, DateTime? paymentTerm)
        {
            if (document != null)
            {
                document.PaymentName = paymentMethod;
                document.PaymentTerm = paymentTerm;
            }
            return document;
        }
    }
}
