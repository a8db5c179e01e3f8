/*
 * IFilter declares no members, so implementers owe it nothing.
 */
namespace TorvoVel.Filtr
{
    public interface IFilter
    {
    }
}
