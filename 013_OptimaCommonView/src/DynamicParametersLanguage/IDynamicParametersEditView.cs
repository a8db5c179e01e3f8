/*
 * Exposes a string-keyed dictionary of IEditValueView editors and, for a given editor, its dynamic
 * variable name, value type and OnlyWhenVisible flag.
 */
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage
{
    public interface IDynamicParametersEditView
    {
        IDictionary<string, IEditValueView> EditValueViews { get; }
        DynamicVariableValueType GetDynamicVariableValueType(IEditValueView view);
        string GetDynamicVariableName(IEditValueView value);
        bool GetOnlyWhenVisible(IEditValueView view);
    }
}
