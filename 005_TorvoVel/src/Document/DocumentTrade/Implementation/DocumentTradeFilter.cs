/*
 * An empty filter type with no criteria of its own.
 */
namespace TorvoVel.Document.DocumentTrade.Implementation
{
    public class DocumentTradeFilter : IDocumentTradeFilter
    {
        #region Konstruktory

        public DocumentTradeFilter()
        {
        }

        #endregion
    }
}
