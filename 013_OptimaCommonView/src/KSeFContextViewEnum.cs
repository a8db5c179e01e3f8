/*
 * Four implicitly numbered choices: kcv_all, kcv_range, kcv_fa and kcv_vat.
 */
namespace Optima.Common.View
{
    public enum KSeFContextViewEnum
    {
        kcv_all,
        kcv_range,
        kcv_fa,
        kcv_vat
    }
}
