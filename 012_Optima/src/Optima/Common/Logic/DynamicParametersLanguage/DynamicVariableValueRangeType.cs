/*
 * Takes the three base values of DynamicVariableValueRange, 0, 100 and 1000, so casts between the
 * two enums keep them.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public enum DynamicVariableValueRangeType
    {
        Global = DynamicVariableValueRange.Global,
        Local = DynamicVariableValueRange.Local,
        Runtime = DynamicVariableValueRange.Runtime
    }
}
