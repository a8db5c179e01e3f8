/*
 * Customer statuses, with UnsetOrDefault as 0 and therefore the default value.
 */
namespace TorvoVel.Enums
{
    public enum CustomerStatuses
    {
        UnsetOrDefault,
        OdbiorcaFinalny,
        PodmiotGospodarczy
    }
}
