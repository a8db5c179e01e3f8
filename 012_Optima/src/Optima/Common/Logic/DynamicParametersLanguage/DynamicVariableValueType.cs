namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// A smaller set than the parameter value types: no Time or DateTime members.
    /// </summary>
    public enum DynamicVariableValueType
    {
        None,
        Text,
        IntegerNumber,
        DecimalNumber,
        Date,
        Boolean,
        Complex
    }
}
