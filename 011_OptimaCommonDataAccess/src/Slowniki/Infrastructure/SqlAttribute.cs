/*
 * Five value-formatting kinds. String is 0 and so is the default value.
 */
namespace Optima.Common.DataAccess.Slowniki.Infrastructure
{
    public enum SqlAttribute
    {
        String,
        StringWithNoSeparators,
        Decimal,
        DecimalWithNoStringSeparators,
        DateWithNoStringSeparators
    }
}
