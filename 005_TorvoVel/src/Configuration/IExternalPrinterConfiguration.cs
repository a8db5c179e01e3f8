/*
 * IExternalPrinterConfiguration is an empty interface that only names a type.
 */
namespace TorvoVel.Configuration
{
    public interface IExternalPrinterConfiguration
    {
    }
}
