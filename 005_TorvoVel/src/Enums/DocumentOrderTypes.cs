/*
 * DocumentOrderTypes has no named members; apart from default, a value needs a cast.
 */
namespace TorvoVel.Enums
{
    public enum DocumentOrderTypes
    {
    }
}
