// Optima.Printing.sPrint.Base.Parameters: the parameters every sPrint printout of the web printing engine gets
// (the Optima.Printing library is in no part). Written from its callers: Wydruki/Web/sPrint/Parameters/
// SPrintDesktopPrintoutParameters.cs (its base call) and SPrintDesktopPrintout.cs (the members it reads).
using System.Collections.Generic;
using Optima.Printing.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Printing.sPrint.Base.Parameters
{
    /// <summary>
    /// Parametry wydruku sPrint: baza danych firmy, definicja wydruku, serwer licencji i zmienne dynamiczne.
    /// </summary>
    public class SPrintPrintoutParameters : IPrintoutParameters
    {
        public SPrintPrintoutParameters(DataStoreDatabaseInfo dataStoreDatabaseInfo, PrintoutDefinitionInfo printoutDefinitionInfo,
            LicenseServerInfo licenseServerInfo, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            DataStoreDatabaseInfo = dataStoreDatabaseInfo;
            PrintoutDefinitionInfo = printoutDefinitionInfo;
            LicenseServerInfo = licenseServerInfo;
            DynamicVariables = dynamicVariables;
        }

        public DataStoreDatabaseInfo DataStoreDatabaseInfo { get; }

        public PrintoutDefinitionInfo PrintoutDefinitionInfo { get; }

        public LicenseServerInfo LicenseServerInfo { get; }

        public IDictionary<string, DynamicVariable> DynamicVariables { get; }
    }
}
