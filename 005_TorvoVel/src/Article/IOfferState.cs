/*
 * IOfferState has no members, so implementing it adds no obligations.
 */
namespace TorvoVel.Article
{
    public interface IOfferState
    {
    }
}
