/*
 * Selects whether a lookup yields the object itself, its key or its displayed value.
 */
namespace Optima.Common.View.WinForms.Lookups
{
    public enum LookupValueType
    {
        Object,
        Key,
        DisplayValue
    }
}
