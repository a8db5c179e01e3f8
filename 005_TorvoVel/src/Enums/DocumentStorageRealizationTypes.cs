/*
 * The only member is Unset, which is 0 and so the default.
 */
namespace TorvoVel.Enums
{
    public enum DocumentStorageRealizationTypes
    {
        Unset
    }
}
