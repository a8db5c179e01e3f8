/*
 * Numbering starts at 1, so default(MruContext), which is 0, names no member.
 */
namespace Optima.Common.View.MRU
{
    public enum MruContext
    {
        Currency = 1,
        CountryCode = 2,
    }
}
