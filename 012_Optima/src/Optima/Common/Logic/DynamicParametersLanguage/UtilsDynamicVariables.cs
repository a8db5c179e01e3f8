// Optima.Utils.DynamicLanguage.DynamicVariables: the dynamic-variable types of the ERP's newer
// dynamic language library (Optima.Utils, not in this repository), as far as 012 names them.
// Written from DynamicVariableSource.cs and DynamicVariableValueTypeExtensions.cs.
namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    /// <summary>
    /// Typ wartości zmiennej dynamicznej. DynamicVariableValueTypeExtensions.ToUtilsValueType
    /// rzutuje na ten typ wartość Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType,
    /// więc składowe mają te same nazwy i wartości liczbowe.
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
