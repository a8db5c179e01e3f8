/*
 * Lists variable sources and gives each one a default name, value type and format text.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public interface IDynamicVariableSourceFactory
    {
        string GetDefaultName(DynamicVariableSource source);
        /// <summary>
        /// Aliases share numbers, so a returned Text equals String, and Date equals Time or
        /// DateTime.
        /// </summary>
        DynamicVariableValueType GetDefaultType(DynamicVariableSource source);
        string GetDefaultFormatParameters(DynamicVariableSource source);

        IEnumerable<DynamicVariableSource> DynamicVariableSources { get; }
    }
}
