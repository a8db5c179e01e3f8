/*
 * ISources declares no members, so implementing it requires nothing.
 */
namespace TorvoVel.Connector
{
    public interface ISources
    {
    }
}
