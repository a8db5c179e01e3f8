using System.Collections.Generic;

namespace TorvoVel.Document.DocumentOrder.Models
{
    /// <summary>
    /// Model danych do uzupełnienia na dokumencie na podstawie listu przewozowego.
    /// </summary>
    public class OrderWaybillModel
    {
        /// <summary>
        /// Id zamówienie odbiorcy DMS.
        /// </summary>
        public int DocumentOrderId { get; set; }

        /// <summary>
        /// Firma kurierska.
        /// </summary>
        public string CourierName { get; set; }

        /// <summary>
        /// List przewozowy.
        /// </summary>
        public string Waybill { get; set; }

        /// <summary>
        /// List przewozowy zwrotny.
        /// </summary>
        public string ReturnWaybill { get; set; }

        /// <summary>
        /// Nowy status dla zamówienia odbiorcy sklepu.
        /// </summary>
        public string NewDocumentOrderStatus { get; set; }

        /// <summary>
        /// Wersja dokumentu w sklepie, używana przy przesyłania statusu do sklepu.
        /// </summary>
        public int? ShopDocumentVersion { get; set; }

        /// <summary>
        /// Numer zamówienia odbiorcy w systemie integracji.
        /// </summary>
        public string DocumentOrderNumber { get; set; }

        /// <summary>
        /// Internal so that callers go through Create, which sets exactly one of DocumentOrderId or
        /// DocumentOrderNumber.
        /// </summary>
        internal OrderWaybillModel(string courierName, string waybill, string returnWaybill, string newDocumentOrderStatus,
            int? shopDocumentVersion)
        {
            this.CourierName = courierName;
            this.Waybill = waybill;
            this.NewDocumentOrderStatus = newDocumentOrderStatus;
            this.ShopDocumentVersion = shopDocumentVersion;
            this.ReturnWaybill = returnWaybill;
        }

        /// <summary>
        /// Sets the id and leaves DocumentOrderNumber null; SetOrderNumberBasedOnOrderId can fill
        /// it in later.
        /// </summary>
        public static OrderWaybillModel Create(int documentOrderId, string courierName, string waybill, string returnWaybill, string newDocumentOrderStatus,
            int? shopDocumentVersion)
        {
            OrderWaybillModel orderWaybillModel = new OrderWaybillModel(courierName, waybill, returnWaybill, newDocumentOrderStatus, shopDocumentVersion);
            orderWaybillModel.DocumentOrderId = documentOrderId;
            return orderWaybillModel;
        }

        /// <summary>
        /// Sets the number and leaves DocumentOrderId at 0, which SetOrderNumberBasedOnOrderId
        /// treats as no id.
        /// </summary>
        public static OrderWaybillModel Create(string documentOrderNumber, string courierName, string waybill, string returnWaybill, string newDocumentOrderStatus,
            int? shopDocumentVersion)
        {
            OrderWaybillModel orderWaybillModel = new OrderWaybillModel(courierName, waybill, returnWaybill, newDocumentOrderStatus, shopDocumentVersion);
            orderWaybillModel.DocumentOrderNumber = documentOrderNumber;
            return orderWaybillModel;
        }

        /// <summary>
        /// Wykorzystywać tylko gdzie brak możliwości użycia numeru.
        /// </summary>
        public void SetOrderNumberBasedOnOrderId()
        {
            // An existing number is never overwritten, and id 0 counts as unset. Example: id 1542
            // with no number gives "1542".
            if (this.DocumentOrderNumber == null && this.DocumentOrderId != 0)
            {
                this.DocumentOrderNumber = this.DocumentOrderId.ToString();
            }
        }
    }
}
