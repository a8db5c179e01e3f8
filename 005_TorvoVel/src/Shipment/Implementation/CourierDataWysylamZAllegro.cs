/*
 * A shipment record with three parallel address blocks: receiver, pickup and sender. Each block
 * has street, number, postcode, city, country code, state, email, name, company and phone.
 * Delivery method, command and credentials are referenced by string ids. It also holds insurance
 * currency, label format and reference, additional services, cash-on-delivery account details, a
 * description and the item list. Id and PackageId tie the record to a package.
 */
using System.Collections.Generic;

namespace TorvoVel.Shipment.Implementation
{
    public class CourierDataWysylamZAllegro : ICourierDataWysylamZAllegro
    {
        public string ReceiverStreet { get; set; }
        public string ReceiverStreetNumber { get; set; }
        public string ReceiverPostCode { get; set; }
        public string ReceiverCity { get; set; }
        public string ReceiverCountryCode { get; set; }
        public string ReceiverState { get; set; }
        public string ReceiverEmail { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverCompany { get; set; }
        public string ReceiverPhone { get; set; }
        /// <summary>
        /// Receiver and pickup each carry a point id. The sender's point id is declared last, as
        /// SenderPointId.
        /// </summary>
        public string ReceiverPointId { get; set; }

        public string PickupStreet { get; set; }
        public string PickupStreetNumber { get; set; }
        public string PickupPostCode { get; set; }
        public string PickupCity { get; set; }
        public string PickupCountryCode { get; set; }
        public string PickupState { get; set; }
        public string PickupEmail { get; set; }
        public string PickupName { get; set; }
        public string PickupCompany { get; set; }
        public string PickupPhone { get; set; }
        public string PickupPointId { get; set; }

        public string SenderStreet { get; set; }
        public string SenderStreetNumber { get; set; }
        public string SenderPostCode { get; set; }
        public string SenderCity { get; set; }
        public string SenderCountryCode { get; set; }
        public string SenderState { get; set; }
        public string SenderEmail { get; set; }
        public string SenderName { get; set; }
        public string SenderCompany { get; set; }
        public string SenderPhone { get; set; }
        /// <summary>
        /// Kept as a string, like CommandId and CredentialsId below.
        /// </summary>
        public string DeliveryMethodId { get; set; }
        public string CommandId { get; set; }
        public string InsuranceCurrency { get; set; }
        public string LabelFormat { get; set; }
        public string LabelReferenceNumber { get; set; }
        public string AdditionalServices { get; set; }
        /// <summary>
        /// Paired with CashOnDeliveryOwnerName, the account holder for the cash-on-delivery payout.
        /// </summary>
        public string CashOnDeliveryIban { get; set; }
        public string CashOnDeliveryOwnerName { get; set; }
        public string Description { get; set; }
        public string CredentialsId { get; set; }
        /// <summary>
        /// Not initialized. It stays null until assigned.
        /// </summary>
        public List<SubParcelWysylamZAllegro> Items { get; set; }
        public int Id { get; set; }
        public int PackageId { get; set; }
        /// <summary>
        /// Completes the sender block declared above.
        /// </summary>
        public string SenderPointId { get; set; }
    }
}
