using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Printing;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Cascade.Services;
using Optima.Printing.Parameters;
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki.Web.Services
{
    /// <summary>
    /// Dostarcza wszelkie informacje na temat definicji wydruków itp. silnikowi kaskadowemu
    /// </summary>
    public interface IPrintoutParametersProvider :
        ICascadeSubPrintoutParametersProviderExtended
    {
        /// <summary>
        /// Przekazuje silnikowi informacje na temat tego, jak odczytać parametry danego wydruku
        /// </summary>
        IPrintoutParameters GetPrintoutParameters(PrintoutDefinitionInfo printoutDefinitionInfo);
    }

    /// <summary>
    /// Adds dynamic variables to the cascade sub-print provider so dynamic markers in sub-print
    /// names can be resolved.
    /// </summary>
    public interface ICascadeSubPrintoutParametersProviderExtended
    : ICascadeSubPrintoutParametersProvider
    {
        /// <summary>
        /// Ustawia informacje o wartościach zmiennych przy zastosowaniu znacznika dynamicznego w nazwie podwydruku kaskadowego
        /// </summary>
        /// <param name="dynamicVariables">Mapa zmiennych z ich wartościami</param>
        void SetDynamicVariables(IDictionary<string, DynamicVariable> dynamicVariables);
    }
}
