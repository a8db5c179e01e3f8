/*
 * VatFlags has no named members, so its default 0 is unnamed.
 */
namespace TorvoVel.Enums
{
    public enum VatFlags
    {
    }
}
