/*
 * Byte-backed codes: Netto is 1 and Brutto is 2, and no member has the value zero.
 */
namespace Optima.Common.DataAccess.Handel.Enums
{
    public enum MetodyLiczenia : byte
    {
        Netto = 1,
        Brutto = 2
    }
}
