/*
 * Empty interface for settlements; implementing it requires no members at all.
 */
namespace TorvoVel.Settlements
{
    public interface ISettlement
    {
    }
}
