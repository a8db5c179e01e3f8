/*
 * Parameter value kinds, None 0 to Complex 8; unlike DynamicVariableValueType, it keeps Time and
 * DateTime apart.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public enum DynamicParameterValueType
    {
        None,
        Text,
        IntegerNumber,
        DecimalNumber,
        Date,
        Time,
        DateTime,
        Boolean,
        Complex
    }
}
