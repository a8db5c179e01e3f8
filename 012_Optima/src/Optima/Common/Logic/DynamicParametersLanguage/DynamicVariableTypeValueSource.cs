/*
 * Companion source whose name is the base name with "_Typ" appended, so "X" becomes "X_Typ". Its
 * type is always IntegerNumber.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public class DynamicVariableTypeValueSource : DynamicVariableSource
    {
        public DynamicVariableTypeValueSource(IDynamicVariableSourceFactory factory, INamedValue parent) : base(factory, parent)
        {
            
        }

        public override string Name => base.Name + "_Typ";
        public override DynamicVariableValueType Type => DynamicVariableValueType.IntegerNumber;

    }
}
