/*
 * IWmsLicence is an empty interface that only names a type.
 */
namespace TorvoVel.Authorization
{
    public interface IWmsLicence
    {
    }
}
