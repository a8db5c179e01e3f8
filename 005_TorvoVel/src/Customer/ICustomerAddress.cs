/*
 * Customer address that adds no members to the IAddress it extends.
 */
using TorvoVel.Address;

namespace TorvoVel.Customer
{
    public interface ICustomerAddress : IAddress
    {
    }
}
