/*
 * Plain link between a user and an offer stock price by their ids.
 */
namespace TorvoVel.User.Implementation
{
    public class UserOfferNotification : IUserOfferNotification
    {
        public int Id { get; set; }

        public int OfferStockPriceId { get; set; }

        public int UserId { get; set; }
    }
}
