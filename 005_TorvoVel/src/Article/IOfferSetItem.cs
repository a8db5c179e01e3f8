/*
 * IOfferSetItem declares no members for implementers to provide.
 */
namespace TorvoVel.Article
{
    public interface IOfferSetItem
    {
    }
}
