// The ERP's dynamic variable handed to the newer dynamic language library (Optima.Utils, in no part): the conversion
// Wydruki/Web/Services/PrintoutParametersProvider.cs calls, beside the first commit's ToUtilsValueType
// (DynamicVariableValueTypeExtensions.cs), whose cast keeps the value kind.
using UtilsDynamicVariable = Optima.Utils.DynamicLanguage.DynamicVariables.DynamicVariable;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public static class DynamicVariableExtensions
    {
        /// <summary>Zmienna biblioteki języka dynamicznego: nazwa tak, jak ją podano, bieżąca wartość i jej typ.</summary>
        public static UtilsDynamicVariable ToUtilsDynamicVariable(this DynamicVariable variable)
        {
            return new UtilsDynamicVariable(variable.OrgName, variable.Value, variable.ValueType.ToUtilsValueType());
        }
    }
}
