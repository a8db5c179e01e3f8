/*
 * Order header that adds a foreign id and number, and the customer and payer codes, to the base
 * document.
 */
using System;

namespace TorvoVel.Document.DocumentOrder.Implementation
{
    [Serializable]
    public class DocumentOrderHeader : Document.Implementation.Document, IDocumentOrderHeader
    {
        public int? ForeignId { get; set; }
        public string ForeignNumber { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerPayerCode { get; set; }
    }
}
