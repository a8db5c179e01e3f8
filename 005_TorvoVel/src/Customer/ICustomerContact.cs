/*
 * ICustomerContact declares no members, so any class may implement it.
 */
namespace TorvoVel.Customer
{
    public interface ICustomerContact
    {
    }
}
