/*
 * Customer origin: PL is 0 and therefore the default, followed by UE and NonUE.
 */
namespace TorvoVel.Enums
{
    public enum CustomerOrigins
    {
        PL,
        UE,
        NonUE
    }
}
