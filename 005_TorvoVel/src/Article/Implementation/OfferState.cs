/*
 * Holds the state of one offer as three strings: its id, its validation errors and its status
 * text.
 */
namespace TorvoVel.Article.Implementation
{
    public class OfferState : IOfferState
    {
        public string OfferId { get; set; }
        public string OfferValidationErrors { get; set; }
        public string OfferStatus { get; set; }
    }
}
