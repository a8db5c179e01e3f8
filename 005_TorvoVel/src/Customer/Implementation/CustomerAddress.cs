using System;
using TorvoVel.Address.Implementation;
using TorvoVel.Enums;

namespace TorvoVel.Customer.Implementation
{
    /// <summary>
    /// Adres odbiorcy karty kontrahenta.
    /// </summary>
    [Serializable]
    public class CustomerAddress : Address.Implementation.Address, ICustomerAddress
    {
        /// <summary>
        /// PESEL.
        /// </summary>
        public string Pesel { get; set; }

        /// <summary>
        /// REGON.
        /// </summary>
        public string Regon { get; set; }

        /// <summary>
        /// Czy jest to adres domyślny do wysyłki.
        /// </summary>
        public bool IsShipmentAddress { get; set; }

        /// <summary>
        /// Id kontrahenta.
        /// </summary>
        public int? CustomerId { get; set; }

        /// <summary>
        /// Symbol kontrahenta.
        /// </summary>
        public string CustomerCode { get; set; }
    }
}
