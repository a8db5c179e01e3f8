/*
 * Holds one shop payment record: amount and currency, the customer, the payment and
 * last-modification dates, and the linked order and payment document numbers. It also carries the
 * payment form, a foreign number, a description, and the shop payment and source ids. Every value
 * and id is nullable, so a partially filled record is allowed.
 */
using System;

namespace TorvoVel.Shop.Implementation;

public class ShopPaymentItem : IShopPaymentItem
{
    public decimal? Amount { get; set; }
    public string CurrencyCode { get; set; }
    public string CustomerCode { get; set; }
    public int? CustomerId { get; set; }
    public string CustomerEmail { get; set; }
    public DateTime? DateLastModification { get; set; }
    public DateTime? DatePayment { get; set; }
    public int? DocumentOrderId { get; set; }
    public string DocumentOrderNumber { get; set; }
    public int? Id { get; set; }
    public string DocumentPaymentNumber { get; set; }
    public string PaymentFormName { get; set; }
    public string ForeginNumber { get; set; }
    public string Description { get; set; }
    public int? ShopPaymentId { get; set; }
    public int? SourceId { get; set; }
}
