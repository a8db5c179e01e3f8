/*
 * Empty interface; any business object class may implement it freely.
 */
namespace TorvoVel.Main
{
    public interface IWelbelioBusinessObject
    {
    }
}
