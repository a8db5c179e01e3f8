/*
 * IConfigurationDefinition declares no members for implementers to supply.
 */
namespace TorvoVel.Configuration
{
    public interface IConfigurationDefinition
    {
    }
}
