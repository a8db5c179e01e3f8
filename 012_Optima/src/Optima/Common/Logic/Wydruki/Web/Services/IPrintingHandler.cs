using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Parameters;
using Optima.Results;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Optima.Common.Logic.Wydruki.Web.Services
{
    /// <summary>
    /// Określa metody do wykorzystania przez observer-a.
    /// </summary>
    public interface IPrintingHandler
    {
        /// <summary>
        /// Drukuje wydruk.
        /// </summary>
        /// <param name="printoutInfo">Informacje o wydruku.</param>
        /// <param name="dynamicVariables">Zmienne dynamiczne.</param>
        /// <param name="dynamicParameters">Parametry dynamiczne.</param>
        /// <param name="devicePrintingSettings">Parametry wydruku.</param>
        /// <param name="options">Opcje wydruku.</param>
        Result PrintToDevice(PrintoutDefinitionInfo printoutInfo, IDictionary<string, DynamicVariable> dynamicVariables, IDictionary<string, DynamicParameter> dynamicParameters, DevicePrintingSettings devicePrintingSettings, PrintingOptions options = null);

        /// <summary>
        /// Generuje podgląd wydruku.
        /// </summary>
        /// <param name="printoutInfo">Informacje o wydruku.</param>
        /// <param name="dynamicVariables">Zmienne dynamiczne.</param>
        /// <param name="dynamicParameters">Parametry dynamiczne.</param>
        /// <param name="options">Opcje wydruku.</param>
        Result Preview(PrintoutDefinitionInfo printoutInfo, IDictionary<string, DynamicVariable> dynamicVariables, IDictionary<string, DynamicParameter> dynamicParameters, PrintingOptions options = null);

        /// <summary>
        /// Eksportuje wydruk do plik.
        /// </summary>
        /// <param name="printoutInfo">Informacje o wydruku.</param>
        /// <param name="dynamicVariables">Zmienne dynamiczne.</param>
        /// <param name="dynamicParameters">Parametry dynamiczne.</param>
        /// <param name="filepath">Ścieżka pliku docelowego.</param>
        /// <param name="options">Opcje wydruku.</param>
        Result ExportToFile(PrintoutDefinitionInfo printoutInfo, IDictionary<string, DynamicVariable> dynamicVariables, IDictionary<string, DynamicParameter> dynamicParameters, string filepath, PrintingOptions options = null);
    }
}
