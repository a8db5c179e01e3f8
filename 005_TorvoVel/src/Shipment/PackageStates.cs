/*
 * Enum of package states with no named members; default is 0.
 */
namespace TorvoVel.Shipment
{
    public enum PackageStates
    {
    }
}
