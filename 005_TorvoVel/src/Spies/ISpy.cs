/*
 * Empty interface for spies; implementing it requires no members at all.
 */
namespace TorvoVel.Spies
{
    public interface ISpy
    {
    }
}
