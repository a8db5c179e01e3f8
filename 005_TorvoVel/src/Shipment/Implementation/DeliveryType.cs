/*
 * Ties an account and a courier delivery type id to an ERP delivery name, an optional ERP id, a
 * printer and a label format.
 */
namespace TorvoVel.Shipment.Implementation
{
    public class DeliveryType
    {
        public int Id { get; set; }
        public int AccountId { get; set; }
        public int CourierDeliveryTypeId { get; set; }
        public string ErpDeliveryName { get; set; }
        public string PrinterName { get; set; }
        public string LabelFormat { get; set; }
        public int? ErpDeliveryId { get; set; }
    }
}
