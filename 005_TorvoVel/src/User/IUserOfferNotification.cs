/*
 * Empty interface for user offer notifications; it declares no members.
 */
namespace TorvoVel.User
{
    public interface IUserOfferNotification
    {
    }
}
