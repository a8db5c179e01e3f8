/*
 * Pairs a courier's id and name with an optional delivery type, and builds a display label and an
 * id pair from them.
 */
using System.Collections.Generic;

namespace TorvoVel.Shipment.Implementation
{
    public class Courier : ICourier
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public CouriersDeliveryType DeliveryType { get; set; }
        public string DisplayName 
        { 
            get 
            {
                // Example: Name "X" with delivery type name "Express" gives "X - Express". With no
                // delivery type the label is just "X".
                if(this.DeliveryType != null)
                    return this.Name + " - " + this.DeliveryType?.DeliveryTypeName;
                else
                    return this.Name;

            }
        }

        public KeyValuePair<int, int> CourierDeliveryTypeIdPair 
        {
            get {
                // Without a delivery type the pair's value is 0, so courier 5 yields (5, 0).
                return new KeyValuePair<int, int>(this.Id, this.DeliveryType?.DeliveryTypeId ?? 0);
            }
        }
    }
}
