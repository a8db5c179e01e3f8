/*
 * StatusOfReadyForProcessing has no named members, and its default 0 is unnamed.
 */
namespace TorvoVel.Enums
{
    public enum StatusOfReadyForProcessing
    {
    }
}
