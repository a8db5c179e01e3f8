/*
 * Storage operation kinds, with Unset as 0 and the default.
 */
namespace TorvoVel.Enums
{
    public enum DocumentStorageOperationTypes
    {
        Unset,
        Inbound,
        Outbound,
        Relocation
    }
}
