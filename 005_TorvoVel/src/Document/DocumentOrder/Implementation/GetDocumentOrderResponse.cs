using System;
using System.Collections.Generic;
using TorvoVel.Integration.ShopErp;

namespace TorvoVel.Document.DocumentOrder.Implementation
{
    /// <summary>
    /// Result of reading one customer order. DocumentOrderId stays null when the order has no DMS
    /// id.
    /// </summary>
    [Serializable]
    public class GetDocumentOrderResponse : Order.IGetDocumentOrderResponse
    {
        public Order.IDocumentOrder DocumentOrder { get; set; }

        /// <summary>
        /// Id zamówienia odbiorcy w DMS.
        /// </summary>
        public int? DocumentOrderId { get; set; }

        /// <summary>
        /// Name or path of the file the order was read from, when it came from a file.
        /// </summary>
        public string DocumentOrderSourceFile { get; set; }

        /// <summary>
        /// Lista wiadomości z dziennika ze sklepu, skojarzonych z zamówieniem odbiorcy.
        /// </summary>
        public List<IShopErpIntegrationSiteJournalOrders> SiteJournalOrderList { get; set; }
    }
}
