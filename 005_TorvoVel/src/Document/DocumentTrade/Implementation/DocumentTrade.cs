/*
 * A plain data holder for a trade document: header fields, buyer and shipping addresses, items and
 * attributes. Unlike Document, its setters do not report changes to an entity state.
 */
using TorvoVel.Address;
using TorvoVel.Attribute;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Document.DocumentTrade.Implementation
{
    public class DocumentTrade : IDocumentTrade, IDocumentTradeHeader, IDocument
    {
        #region Pola prywatne

        /// <summary>
        /// OptionalField lets data written without this field still deserialize; the field is then
        /// left null.
        /// </summary>
        [OptionalField]
        private string _shipmenWaybill;

        #endregion
        #region Właściowści

        public List<IAttribute> AttributeList { get; set; }
        public List<IDocumentTradeItem> ItemList { get; set; }
        public IAddress AddressBuyer { get; set; }
        public IAddress AddressShipTo { get; set; }
        public IAddress AddressBillTo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? StorageDate { get; set; }
        public string Description { get; set; }
        public string ForeignNumber { get; set; }
        public string SourceWarehouseCode { get; set; }
        public int? SourceWarehouseId { get; set; }
        public string DestinationWarehouseCode { get; set; }
        public int? DestinationWarehouseId { get; set; }
        public int? Id { get; set; }
        public string DocumentNumber { get; set; }
        public string FGUID { get; set; }
        public bool IsChecked { get; set; }
        public bool IsSelected { get; set; }
        public int? DocumentTypeId { get; set; }
        public string Waybill { get; set; }
        /// <summary>
        /// The only property with an explicit backing field, which is the field marked optional
        /// above.
        /// </summary>
        public string ShipmentWaybill { get => _shipmenWaybill; set => _shipmenWaybill = value; }

        #endregion
    }
}
