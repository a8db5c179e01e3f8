/*
 * Holds a sales document's number, content bytes and file name, linked to an order either by
 * numeric id or by order number. Every property except ShopDocumentId has a private setter, so the
 * constructors set the values. Each constructor fills only one of the two order links.
 */
namespace TorvoVel.Document.DocumentOrder.Models
{
    public class OrderSalesDocumentModel
    {
        public string DocumentNumber { get; private set; }

        /// <summary>
        /// Zawartość dokumentu.
        /// </summary>
        public byte[] DocumentData { get; private set; }

        /// <summary>
        /// Id Uwaga: preferowane jest pary (DocumentOrderNumber, DocumentOrderNumber)
        /// </summary>
        public int DocumentOrderId { get; private set; }

        /// <summary>
        /// Uwaga: preferowane jest pary identyfikatorów (DocumentOrderNumber, DocumentOrderNumber)
        /// </summary>
        public string DocumentOrderNumber { get; private set; }

        public string DocumentFileName { get; private set; }

        /// <summary>
        /// This is the only property with a public setter, so it can be changed after the object is
        /// built.
        /// </summary>
        public string ShopDocumentId { get; set; }

        /// <summary>
        /// DocumentOrderNumber stays null when the object is built through this constructor.
        /// </summary>
        public OrderSalesDocumentModel(string documentNumber, byte[] docuemntData, int documentOrderId, string documentFileName, string shopDocumentId)
        {
            this.DocumentNumber = documentNumber;
            this.DocumentData = docuemntData;
            this.DocumentOrderId = documentOrderId;
            this.DocumentFileName = documentFileName;
            this.ShopDocumentId = shopDocumentId;
        }

        /// <summary>
        /// This calls the id constructor with id 0, so an object built from an order number has
        /// DocumentOrderId 0 and a set DocumentOrderNumber.
        /// </summary>
        public OrderSalesDocumentModel(string documentNumber, byte[] docuemntData, string documentOrderNumber, string documentFileName, string shopDocumentId)
            : this(documentNumber, docuemntData, 0, documentFileName, shopDocumentId)
        {
            this.DocumentOrderNumber = documentOrderNumber;
        }
    }
}
