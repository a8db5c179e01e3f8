/*
 * IAttributeClass declares no members for implementers to supply.
 */
namespace TorvoVel.Attribute
{
    public interface IAttributeClass
    {
    }
}
