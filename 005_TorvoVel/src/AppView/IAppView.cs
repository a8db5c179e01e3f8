/*
 * Application view with id, name, description and optional default print definition.
 */
namespace TorvoVel.AppView
{
    public interface IAppView
    {
        int Id { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        int? DefaultPrintDefinitionId { get; set; }
    }
}
