/*
 * SaveResultStatuses has no named members, so default(SaveResultStatuses) is unnamed.
 */
namespace TorvoVel.Enums
{
    public enum SaveResultStatuses
    {
    }
}
