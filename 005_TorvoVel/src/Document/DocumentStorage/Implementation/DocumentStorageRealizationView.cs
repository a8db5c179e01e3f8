/*
 * Builds a display form of one realization record by adding document, user and lot text fields to
 * the base realization. It also formats base values into ready-made strings for scan time,
 * locations, quantities, lot details, status and document number. Each display property computes
 * its text on every read and stores nothing.
 */
using TorvoVel.Enums;
using System;

namespace TorvoVel.Document.DocumentStorage.Implementation
{
    public class DocumentStorageRealizationView : Implementation.DocumentStorageRealization, IDocumentStorageRealizationView
    {
        public string DocumentNumber { get; set; }
        public string ScanStatusIdDescription { get; set; }
        public string UserName { get; set; }
        public string LotSerialNumber { get; set; }
        public DateTime? LotProductionDate { get; set; }
        public string LotNumber { get; set; }
        public DateTime? LotCreateDate { get; set; }
        public DateTime? LotExpirationDate { get; set; }
        /// <summary>
        /// Millisecond precision, so scans within the same second still show different times.
        /// </summary>
        public string ScanDateDisplay { get { return this.ScanDate.ToString("dd.MM.yyyy HH:mm:ss.fff"); } }
        /// <summary>
        /// Empty only when both locations are blank. If only one is set, the arrow still appears
        /// with one side empty.
        /// </summary>
        public string LocalizationDisplay { get { return string.IsNullOrWhiteSpace(this.SourceWarehouseLocation) && string.IsNullOrWhiteSpace(this.DestinationWarehouseLocation) ? "" : this.SourceWarehouseLocation + " → " + this.DestinationWarehouseLocation; } }
        public string QuantityDisplay
        {
            get
            {
                // Rows without an article show no quantity text at all.
                if (this.ArticleId == null)
                    return "";

                // Shows just Quantity when nothing or the full amount is realized, otherwise
                // "realized/planned". For example, QuantityRealized 4 and Quantity 10 give "4/10".
                // A missing Quantity prints as 0.
                string quantityDisplay = (this.QuantityRealized == null || this.QuantityRealized == this.Quantity) ? this.Quantity.GetValueOrDefault().ToString("0.####") : string.Format("{0:0.####}/{1:0.####}", this.QuantityRealized.GetValueOrDefault(), this.Quantity);
                // Adds a positive collected amount unless it matches both Quantity and
                // QuantityRealized. It is shown as "P" when it equals Quantity. For example,
                // collected 10, Quantity 10 and realized 4 give "4/10 (P)".
                if (this.QuantityCollected != null && this.QuantityCollected > 0 && (this.QuantityCollected != this.Quantity || this.QuantityCollected != this.QuantityRealized))
                    quantityDisplay += " (" + (this.QuantityCollected == this.Quantity ? "P" : this.QuantityCollected.GetValueOrDefault().ToString("0.####")) + ")";

                // A positive scan quantity is then appended. With ScanQuantity 2 and ArticleCode
                // A1, the example becomes "4/10 (P) S:2 - A1".
                if (this.ScanQuantity != null && this.ScanQuantity > 0)
                    quantityDisplay = string.Format("{0} S:{1:0.####}", quantityDisplay, this.ScanQuantity.GetValueOrDefault());

                if (!string.IsNullOrWhiteSpace(this.ArticleCode))
                    quantityDisplay += " - " + this.ArticleCode;

                return quantityDisplay;
            }
        }

        public string ArticleLotDisplay
        {
            get
            {
                // Lot fields are shown only when ArticleLotId is set. Each present part is added
                // in a fixed order (LOT, SN, EXP, PD) and followed by a trailing space.
                var articleLotDisplay = "";
                if (this.ArticleLotId == null)
                    return articleLotDisplay;

                if (!string.IsNullOrWhiteSpace(LotNumber))
                    articleLotDisplay += "LOT: " + LotNumber + " ";

                if (!string.IsNullOrWhiteSpace(LotSerialNumber))
                    articleLotDisplay += "SN: " + LotSerialNumber + " ";

                if (LotExpirationDate != null)
                    articleLotDisplay = string.Format("{0}EXP: {1:dd.MM.yyyy} ", articleLotDisplay, LotExpirationDate.GetValueOrDefault());

                if (LotProductionDate != null)
                    articleLotDisplay = string.Format("{0}PD: {1:dd.MM.yyyy} ", articleLotDisplay, LotProductionDate.GetValueOrDefault());

                return articleLotDisplay;
            }
        }

        /// <summary>
        /// Both values are shown together, for example "description (3)". A null description leaves
        /// just " (3)".
        /// </summary>
        public string StatusDisplay { get { return string.Format("{0} ({1})", this.ScanStatusIdDescription, this.ScanStatusId); } }
        public string DocumentNumberDisplay { get { return string.Format("{0} ({1})", this.DocumentNumber, this.DocumentStorageId); } }
    }
}
