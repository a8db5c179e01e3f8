/*
 * IAttributeClassValue is empty and only names a type.
 */
namespace TorvoVel.Attribute
{
    public interface IAttributeClassValue
    {
    }
}
