/*
 * A filter holding one courier delivery type id.
 */
namespace TorvoVel.Shipment.Implementation
{
    public class DeliveryTypeFilter
    {
        public int CourierDeliveryTypeId { get; set; }
    }
}
