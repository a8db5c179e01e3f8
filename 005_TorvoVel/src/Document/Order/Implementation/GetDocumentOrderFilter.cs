/*
 * A filter for fetching orders; nullable flags and lists stay null when not supplied, which is how
 * a caller leaves an option unset.
 */
using TorvoVel.Document.DocumentOrder;
using System.Collections.Generic;

namespace TorvoVel.Document.Order.Implementation
{
    public class GetDocumentOrderFilter : IGetDocumentOrderFilter
    {
        public List<string> DeliveryNamesForWhichExtractExternalPickupPoint { get; set; }
        public bool? GetOrdersFromAllCountries { get; set; }
        public List<string> OrderStatusesToImport { get; set; }
        public string LastShopEventCode { get; set; }
        public bool? NetPrice { get; set; }
    }
}
