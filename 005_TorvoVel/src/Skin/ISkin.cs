/*
 * Empty interface for skins; implementing it requires no members at all.
 */
namespace TorvoVel.Skin
{
    public interface ISkin
    {
    }
}
