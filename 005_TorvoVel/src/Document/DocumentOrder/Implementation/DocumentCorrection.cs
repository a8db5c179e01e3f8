using System;
using TorvoVel.Document.Implementation;

namespace TorvoVel.Document.DocumentOrder.Implementation
{
    /// <summary>
    /// Dokument korygujący.
    /// </summary>
    [Serializable]
    public class DocumentCorrection : Document.Implementation.Document, IDocumentCorrection
    {
        /// <summary>
        /// Id oryginału dokumentu.
        /// </summary>
        public int DocumentId { get; set; }

        /// <summary>
        /// Data ostatniej wymiany z DMS.
        /// </summary>
        public DateTime LastModification { get; set; }

        /// <summary>
        /// Rodzaj korekty.
        /// </summary>
        public int CorrectionType { get; set; }
    }
}
