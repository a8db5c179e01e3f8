/*
 * ICostLimit declares no members for implementers to supply.
 */
namespace TorvoVel.Customer
{
    public interface ICostLimit
    {
    }
}
