namespace TorvoVel.Shipment
{
    /// <summary>
    /// A delivery type of a courier.
    /// </summary>
    public class CouriersDeliveryType
    {
        public int DeliveryTypeId { get; set; }
        public string DeliveryTypeName { get; set; }
    }
}
