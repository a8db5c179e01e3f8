/*
 * Document realization states: Unset is 0, DocumentStorageCanceled 1 and DeletedInErp 2.
 */
namespace TorvoVel.Enums
{
    public enum DocumentStorageRealizationStates
    {
        Unset,
        DocumentStorageCanceled,
        DeletedInErp
    }
}
