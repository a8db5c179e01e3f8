/*
 * Empty interface for Udi definitions; it requires no members at all.
 */
namespace TorvoVel.Udi
{
    public interface IUdiDefinition
    {
    }
}
