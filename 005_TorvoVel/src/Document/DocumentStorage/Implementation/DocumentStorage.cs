/*
 * A warehouse document that holds its items and attributes and derives display strings, counts and
 * percentages from them on every read. Only DocumentItemsAdd reports a change through
 * SetEntityState. Clone copies the object shallowly, so the lists are shared with the copy.
 */
using TorvoVel.Attribute;
using TorvoVel.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
    /// <summary>
    /// KnownType lets the data contract serializer handle the concrete classes stored behind
    /// interface-typed members.
    /// </summary>
    [KnownType(typeof(Document.DocumentStorage.Implementation.DocumentStorageItem))]
    [KnownType(typeof(Attribute.Implementation.Attribute))]
    [KnownType(typeof(Stocks.Implementation.Warehouse.Warehouse))]
    [KnownType(typeof(DocumentStorageShipment))]
    [Serializable]
    public class DocumentStorage : DocumentStorageHeader, IDocumentStorage
    {
        #region Pola prywatne

        private List<IDocumentStorageItem> _documentItems;

        #endregion
        #region Konstruktory

        public DocumentStorage()
        {
            // The constructor makes both lists non-null, but the setters still accept null, which
            // is why the getters below check for it.
            DocumentItems = new List<IDocumentStorageItem>();
            AttributeList = new List<IAttribute>();
        }

        #endregion
        #region Właściwości publiczne

        public List<IAttribute> AttributeList { get; set; }

        public string AttributeCodeListDisplay
        {
            get
            {
                if (AttributeList != null)
                {
                    // Only attributes with a non-blank ValueDisplay are listed, one code per line;
                    // for example, codes A and B with values give "A" and "B" on separate lines.
                    return string.Join(Environment.NewLine, AttributeList.Where(a => !string.IsNullOrWhiteSpace(a.ValueDisplay)).Select(a => $"{a.Code}"));
                }
                else { return ""; }
            }
        }

        public string AttributeListDisplay
        {
            get
            {
                if (AttributeList != null)
                {
                    // Same filter as AttributeCodeListDisplay, but each line is
                    // "Code=ValueDisplay".
                    return string.Join(Environment.NewLine, AttributeList.Where(a => !string.IsNullOrWhiteSpace(a.ValueDisplay)).Select(a => $"{a.Code}={a.ValueDisplay}"));
                }
                else { return ""; }
            }
        }

        public string ShipmentContactDisplay
        {
            get
            {
                if (Shipment != null)
                {
                    return $"{Shipment.ContactFirstName} {Shipment.ContactLastName}";
                }
                else { return ""; }
            }
        }

        public string ShipmentEmailDisplay
        {
            get
            {
                if (Shipment != null)
                {
                    return Shipment.Email;
                }
                else { return ""; }
            }
        }

        public string ShipmentAddressDisplay
        {
            get
            {
                if (Shipment != null)
                {
                    return Shipment.City;
                }
                else { return ""; }
            }
        }

        public string ShipmentTargetPointDisplay
        {
            get
            {
                if (AttributeList != null)
                {
                    // Gives the Value of the first attribute coded "PUNKT ODBIORU". The result is
                    // null when no attribute has that code, and an empty string only when the list
                    // itself is null.
                    return AttributeList?.FirstOrDefault(x => x.Code == "PUNKT ODBIORU")?.Value;
                }
                else { return ""; }
            }
        }

        public string ShipmentDeliveryNameDisplay
        {
            get
            {
                // The attribute value wins. Without it the shipment's ErpDeliveryName is used, and
                // without a shipment the result is an empty string.
                return AttributeList?.FirstOrDefault(x => x.Code == "SPOSÓB DOSTAWY")?.Value ?? (Shipment != null ? Shipment.ErpDeliveryName : string.Empty);
            }
        }

        /// <summary>
        /// The count is always taken from the live item list, and the setter discards assigned
        /// values, so it cannot drift from the items.
        /// </summary>
        public override int DocumentItemsCount
        {
            get
            {
                return DocumentItems?.Count() ?? 0;
            }
            set
            {
            }
        }

        public string DocumentItemsRealizationCountDisplay
        {
            get { return string.Format("{0}/{1}", DocumentItemsRealizedCount, DocumentItemsCount); }
        }

        public int DocumentItemsRealizationPercent
        {
            // Math.Round rounds halves to even by default; for example, 1 of 8 items realized
            // gives 12.5, which becomes 12, while 3 of 8 gives 37.5, which becomes 38.
            get { return (DocumentItemsCount != 0 && DocumentItemsRealizedCount != 0) ? (int)Math.Round((100 * DocumentItemsRealizedCount) / (double)DocumentItemsCount) : 0; }
        }

        public int DocumentItemsCollectedPercent
        {
            get { return (DocumentItemsCount != 0 && DocumentItemsCollectedCount != 0) ? (int)Math.Round((100 * DocumentItemsCollectedCount) / (double)DocumentItemsCount) : 0; }
        }

        public int DocumentItemsRealizedCount
        {
            // Counts by realization state, not by comparing quantities, unlike
            // GetItemsNotRealized.
            get { return DocumentItems?.Count(a => a.ItemRealizationState == DocumentStorageItemRealizationStates.DocumentStorageItemRealized) ?? 0; }
        }

        public int DocumentItemsCollectedCount
        {
            // An item counts only when both quantities are positive and exactly equal, so an
            // over-collected item is not counted.
            get { return DocumentItems?.Count(a => (a.QuantityCollected > 0m && a.Quantity > 0) && a.QuantityCollected == a.Quantity) ?? 0; }
        }

        public bool IsAnyItemHasLotEnabled
        {
            get { return DocumentItems?.Any(x => x.ArticleLotEnabled) ?? false; }
        }

        /// <summary>
        /// A document deleted in the ERP system is treated the same as one canceled in the
        /// warehouse.
        /// </summary>
        public bool IsCanceled => DocumentStorageRealizationState == DocumentStorageRealizationStates.DocumentStorageCanceled || DocumentStorageRealizationState == DocumentStorageRealizationStates.DeletedInErp;

        #endregion
        #region Metody publiczne

        public void ResetItemRealization(Func<IDocumentStorageItem, bool> filter)
        {
            if (DocumentItems == null)
                return;

            // ToList takes the matching items before they are changed; each selected item's
            // realized quantity goes back to zero while its other fields are kept.
            DocumentItems.Where(filter).ToList()
                .ForEach(x => x.QuantityRealized = 0);
        }

        #endregion

        #region IDocumentStorage

        public List<IDocumentStorageItem> DocumentItems
        {
            get { return _documentItems; }
            set { _documentItems = value; }
        }

        public void DocumentItemsAdd(IDocumentStorageItem documentStorageItem)
        {
            // DocumentItems must be non-null here. Adding through this method marks the item list
            // as modified, while adding directly to DocumentItems does not.
            DocumentItems.Add(documentStorageItem);
            SetEntityState(EntityStateType.Modified, nameof(DocumentItems));
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // The copy is shallow, so the item and attribute lists are shared with the original.
            return MemberwiseClone();
        }
        #endregion

    }
}
