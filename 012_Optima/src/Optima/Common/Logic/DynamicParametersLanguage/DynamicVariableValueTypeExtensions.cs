/*
 * Converts the local value type enum to the Utils enum by casting the number, so both enums must
 * keep identical numeric values.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public static class DynamicVariableValueTypeExtensions
    {
        public static Optima.Utils.DynamicLanguage.DynamicVariables.DynamicVariableValueType
            ToUtilsValueType(this DynamicVariableValueType valueType)
        {
            return (Optima.Utils.DynamicLanguage.DynamicVariables.DynamicVariableValueType) valueType;
        }
    }
}
