/*
 * VatTypes declares no named values; apart from default, a value needs a cast.
 */
namespace TorvoVel.Enums
{
    public enum VatTypes
    {
    }
}
