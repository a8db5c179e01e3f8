/*
 * IAuth0AppMetadata declares no members, so implementers owe it nothing.
 */
namespace TorvoVel.Authorization
{
    public interface IAuth0AppMetadata
    {
    }
}
