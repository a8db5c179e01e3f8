/*
 * Explicitly numbered kinds from 0 to 5. All is 0 and is therefore the default value.
 */
namespace Optima.Common.DataAccess.Slowniki.Enums
{
    public enum KntRodzajEnum
    {
        All = 0,
        Odbiorca = 1,
        Dostawca = 2,
        Konkurencja = 3,
        Partner = 4,
        Potencjalny = 5
    }
}
