/*
 * Only 1 and -1 are named, so default(KntTypeEnum), which is 0, matches no member.
 */
namespace Optima.Common.DataAccess.Slowniki.Enums
{
    public enum KntTypeEnum
    {
        Dluznicy = 1,
        Wierzyciele = -1
    }
}
