/*
 * Extends the shared printout parameters with desktop-only settings. The desktop printout can then
 * reach the installation path, culture, ERP name and user id alongside the database, definition,
 * license and dynamic-variable data passed to the base class.
 */
using Optima.Printing.Parameters;
using Optima.Printing.sPrint.Base;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki.Web.sPrint.Parameters
{
    public class SPrintDesktopPrintoutParameters : SPrintPrintoutParameters
    {
        private SPrintDesktopSpecificInfo _sPrintDesktopSpecificInfo;

        public SPrintDesktopPrintoutParameters(DataStoreDatabaseInfo dataStoreDatabaseInfo, PrintoutDefinitionInfo printoutDefinitionInfo, LicenseServerInfo licenseServerInfo,
            SPrintDesktopSpecificInfo sPrintDesktopSpecificInfo,
            IDictionary<string, DynamicVariable> dynamicVariables) : base(dataStoreDatabaseInfo, printoutDefinitionInfo, licenseServerInfo, dynamicVariables)
        {
            // The setter is public, so the info can be replaced after construction; the printout
            // reads it when it builds its document printer.
            SPrintDesktopSpecificInfo = sPrintDesktopSpecificInfo;
        }

        public SPrintDesktopSpecificInfo SPrintDesktopSpecificInfo
        {
            get => _sPrintDesktopSpecificInfo;
            set => _sPrintDesktopSpecificInfo = value;
        }
    }
}
