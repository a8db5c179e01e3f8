/*
 * Empty interface for Udi lot feature maps; it declares no members.
 */
namespace TorvoVel.Udi
{
    public interface IUdiLotFeatureMap
    {
    }
}
