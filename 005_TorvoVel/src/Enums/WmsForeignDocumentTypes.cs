/*
 * Foreign document types numbered PW 1, RW 2 and INC 3; 0 has no name.
 */
namespace TorvoVel.Enums
{
    public enum WmsForeignDocumentTypes
    {
        PW = 1,
        RW,
        INC
    }
}
