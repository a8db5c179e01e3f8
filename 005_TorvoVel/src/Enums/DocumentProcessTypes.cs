/*
 * DocumentProcessTypes declares no named values, and its default 0 is unnamed.
 */
namespace TorvoVel.Enums
{
    public enum DocumentProcessTypes
    {
    }
}
