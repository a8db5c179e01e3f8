using System;
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
    /// <summary>
    /// Interfejs wszelkich źródeł, z których można zainicjować 
    /// zawartość słownika zmiennych dynamicznych.
    /// </summary>
    public interface IDynamicVariablesSource : IDisposable
    {
        /// <summary>
        /// Wypełnienie słownika zmiennych dynamicznych zmiennymi z tego źródła.
        /// </summary>
        void Apply(IDictionary<string, DynamicVariable> dictionary);
    }
}
