// Optima.Printing.Cascade.Parameters: the parameters a composite (cascade, COM engine) printout of the web printing
// engine gets (the Optima.Printing library is in no part). Written from its caller, Wydruki/Web/Services/
// PrintoutParametersProvider.cs (PrintoutEngineType.COM).
using System.Collections.Generic;
using Optima.Printing.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Printing.Cascade.Parameters
{
    /// <summary>
    /// Parametry wydruku złożonego: baza danych firmy, definicja wydruku i zmienne dynamiczne.
    /// </summary>
    public class CascadePrintoutParameters : IPrintoutParameters
    {
        public CascadePrintoutParameters(DataStoreDatabaseInfo dataStoreDatabaseInfo, PrintoutDefinitionInfo printoutDefinitionInfo,
            IDictionary<string, DynamicVariable> dynamicVariables)
        {
            DataStoreDatabaseInfo = dataStoreDatabaseInfo;
            PrintoutDefinitionInfo = printoutDefinitionInfo;
            DynamicVariables = dynamicVariables;
        }

        public DataStoreDatabaseInfo DataStoreDatabaseInfo { get; }

        public PrintoutDefinitionInfo PrintoutDefinitionInfo { get; }

        public IDictionary<string, DynamicVariable> DynamicVariables { get; }
    }
}
