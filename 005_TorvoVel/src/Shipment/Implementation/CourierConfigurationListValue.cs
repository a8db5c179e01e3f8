/*
 * One text and value choice in a select list, linked by CourierConfigurationId.
 */
namespace TorvoVel.Shipment.Implementation
{
    public class CourierConfigurationListValue : ICourierConfigurationListValue
    {
        public int Id { get; set; }
        public int CourierConfigurationId { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
