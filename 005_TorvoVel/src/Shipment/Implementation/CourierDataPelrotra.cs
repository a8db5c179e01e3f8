/*
 * Groups receiver and sender into parallel eight-field blocks, adds label and service strings, and
 * links the record to a package by Id and PackageId.
 */
using System.Collections.Generic;

namespace TorvoVel.Shipment.Implementation
{
    /// <summary>
    /// Shipment data for the Pelrotra courier: receiver and sender details, label settings and the
    /// list of sub-parcels.
    /// </summary>
    public class CourierDataPelrotra : ICourierDataPelrotra
    {
        public string ReceiverName { get; set; }
        public string ReceiverAddress { get; set; }
        public string ReceiverCity { get; set; }
        public string ReceiverPostCode { get; set; }
        public string ReceiverCountryCode { get; set; }
        public string ReceiverPerson { get; set; }
        public string ReceiverContact { get; set; }
        public string ReceiverEmail { get; set; }

        public string SenderName { get; set; }
        public string SenderAddress { get; set; }
        public string SenderCity { get; set; }
        public string SenderPostCode { get; set; }
        public string SenderCountryCode { get; set; }
        public string SenderPerson { get; set; }
        public string SenderContact { get; set; }
        public string SenderEmail { get; set; }

        /// <summary>
        /// Typed as LabelImageFormatPelrotra rather than a free string like the other label fields.
        /// </summary>
        public LabelImageFormatPelrotra LabelFormat { get; set; }
        public string LabelReferenceNumber { get; set; }
        public string AdditionalServices { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Not initialized. It stays null until assigned.
        /// </summary>
        public List<SubParcelPelrotra> Items { get; set; }
        public int Id { get; set; }
        public int PackageId { get; set; }
    }
}
