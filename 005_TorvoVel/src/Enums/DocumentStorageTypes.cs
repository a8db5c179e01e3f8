/*
 * Storage document type codes numbered from Unset at 0 through CMP at 14; reordering them would
 * change their numbers.
 */
namespace TorvoVel.Enums
{
    public enum DocumentStorageTypes
    {
        Unset,
        PM,
        WM,
        MP,
        INA,
        INO,
        INK,
        BO,
        KS,
        GPM,
        GWM,
        GMP,
        CPM,
        CWM,
        CMP
    }
}
