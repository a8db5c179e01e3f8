// Optima.Utils.DynamicLanguage.DynamicVariables.DynamicVariable: the variable of the ERP's newer dynamic language library
// (Optima.Utils, in no part), as DynamicExpressions/DynamicExpressionHandler.cs reads it (its value type: UtilsDynamicVariables.cs).
namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    /// <summary>
    /// Zmienna dynamiczna: nazwa, wartość i jej typ.
    /// </summary>
    public class DynamicVariable
    {
        public DynamicVariable(string name, object value, DynamicVariableValueType valueType)
        {
            Name = name;
            Value = value;
            ValueType = valueType;
        }

        public string Name { get; }

        public object Value { get; }

        public DynamicVariableValueType ValueType { get; }
    }
}
