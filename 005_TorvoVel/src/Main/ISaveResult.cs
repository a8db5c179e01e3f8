/*
 * Empty interface for save results; implementers need supply no members.
 */
namespace TorvoVel.Main
{
    public interface ISaveResult
    {
    }
}
