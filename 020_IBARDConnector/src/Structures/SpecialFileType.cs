/*
 * Kinds of special folder, numbered 0 to 4, that are passed to GetSpecialFolder.
 */
namespace IBARDConnector.Structures
{
    public enum SpecialFileType {
        RootDir = 0,
        HomeDir = 1,
        SyncDir = 2,
        MobileDir = 3,
        AppDataDir = 4
    }
}
