/*
 * Empty interface for skin elements; implementing it requires no members.
 */
namespace TorvoVel.Skin
{
    public interface ISkinElement
    {
    }
}
