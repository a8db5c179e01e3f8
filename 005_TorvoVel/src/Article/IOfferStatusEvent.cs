/*
 * IOfferStatusEvent declares no members and acts only as a type.
 */
namespace TorvoVel.Article
{
    public interface IOfferStatusEvent
    {
    }
}
