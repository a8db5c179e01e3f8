/*
 * Plain holder that pairs an order's foreign id and order date with an optional payment date and
 * the buyer's address.
 */
using System;
using TorvoVel.Address.Implementation;

namespace TorvoVel.Document.DocumentOrder.Models
{
    public class OrderBuyerData
    {
        public string OrderForeignId { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime? PaymentDate { get; set; }
        public Address.Implementation.Address BuyerAddress { get; set; }
    }
}
