/*
 * Builds the parameter sets that printing engines need for a printout definition. When no engine
 * type is given, it is read from the CDN.Wydruki table. The switch then assembles database
 * connection data for both supported engines, and adds license server and sPrint installation
 * details for sPrint desktop. Dynamic variables from SetDynamicVariables are converted once and
 * copied into each parameter set, so they must be set before GetPrintoutParameters is called.
 */
using System;
using System.Linq;
using Dalnerix.BI.sPrint.Integration;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki.LegacySPrint;
using Optima.Common.Logic.Wydruki.Web.sPrint.Parameters;
using Optima.Core.Abstractions;
using Optima.ERP;
using Optima.Licensing.Hasp;
using Optima.Printing;
using Optima.Printing.Cascade.Parameters;
using Optima.Printing.Cascade.Services;
using Optima.Printing.Enums;
using Optima.Printing.Parameters;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Security;
using Dapper;
using Optima.Printing.Abstractions.Services;
using System.Globalization;
using log4net;
using Optima.Common.Logic.Wydruki.Web.Extensions;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.DevicePrinting;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using SqlDataAccess;
using DynamicVariable = Optima.Utils.DynamicLanguage.DynamicVariables.DynamicVariable;

namespace Optima.Common.Logic.Wydruki.Web.Services
{
    public class PrintoutParametersProvider : IPrintoutParametersProvider, ICascadeSubPrintoutParametersProviderExtended
    {
        private readonly IOptimaDbConnectionFactory _dbConnectionFactory;
        private readonly OptimaContext _optimaContext;

        /// <summary>
        /// Starts empty, so parameter sets built before SetDynamicVariables carry no variables.
        /// </summary>
        private IDictionary<string, DynamicVariable> _dynamicVariables = new Dictionary<string, DynamicVariable>();

        public PrintoutParametersProvider(IOptimaDbConnectionFactory dbConnectionFactory)
        {
            _dbConnectionFactory = dbConnectionFactory;

            _optimaContext = OptimaContext.Instance;
        }

        public IPrintoutParameters GetPrintoutParameters(PrintoutDefinitionInfo printoutDefinitionInfo, PrintoutEngineType engineType)
        {
            // Each call gets its own copy of the current variables rather than the shared
            // dictionary.
            var dynamicVariables = new Dictionary<string, DynamicVariable>(_dynamicVariables);

            switch (engineType)
            {
                // sPrint desktop needs database, license and installation details, while COM gets
                // only the database info. Any other engine type throws NotSupportedException.
                case PrintoutEngineType.SPrintDesktop:
                    return new SPrintDesktopPrintoutParameters(GetDataStoreInfo(), printoutDefinitionInfo, GetLicenseServerInfo(), GetSPrintSpecificInfo(), dynamicVariables);

                case PrintoutEngineType.COM:
                    return new CascadePrintoutParameters(GetDataStoreInfo(), printoutDefinitionInfo, dynamicVariables);

                default:
                    throw new System.NotSupportedException($"Unsupported print engine type: {engineType}");
            }
        }

        public void SetDynamicVariables(IDictionary<string, DynamicParametersLanguage.DynamicVariable> dynamicVariables)
        {
            // Replaces the whole set and converts each variable to the utils type; a null
            // dictionary throws from ToDictionary.
            _dynamicVariables = dynamicVariables.ToDictionary(x => x.Key, x => x.Value.ToUtilsDynamicVariable());
        }

        public IPrintoutParameters GetPrintoutParameters(PrintoutDefinitionInfo printoutDefinitionInfo)
        {
            var engineType = GetEngineTypeFromPrintoutDefinitionInfo(printoutDefinitionInfo);

            return GetPrintoutParameters(printoutDefinitionInfo, engineType);
        }

        private PrintoutEngineType GetEngineTypeFromPrintoutDefinitionInfo(PrintoutDefinitionInfo printoutDefinitionInfo)
        {
            // Looks the printout up by id and standard flag. The Wdr_Typ value is converted
            // straight to PrintoutEngineType, so its number decides the branch taken in the
            // switch.
            var query = "SELECT Wdr_Typ FROM CDN.Wydruki WHERE Wdr_ID=@Id AND Wdr_Standardowy=@Standard";

            // Standard definitions match Wdr_Standardowy = 1, and any other type matches 0.
            var standardTypeParam = printoutDefinitionInfo.Type == PrintoutDefinitionType.Standard ? 1 : 0;

            var queryParams = new
            {
                Id = printoutDefinitionInfo.Id,
                Standard = standardTypeParam
            };

            using (var connection = _dbConnectionFactory.CreateConfigConnection())
            {
                return connection.ExecuteScalar<PrintoutEngineType>(query, queryParams);
            }
        }

        private DataStoreDatabaseInfo GetDataStoreInfo()
        {
            var server = _optimaContext.LoginData.Login.Firm.Server;
            var database = _optimaContext.LoginData.Login.Firm.Database;
            // Connection data comes from the firm of the current login, and Trusted_Connection is
            // converted with Convert.ToBoolean.
            var trustedConnection = Convert.ToBoolean(_optimaContext.LoginData.Login.Firm.Trusted_Connection);

            var sqlDataAccessor = new SqlDataAccessor(server, database, trustedConnection);

            // A null user name is sent as an empty string.
            var dbUser = sqlDataAccessor.GetUserName() ?? String.Empty;

            var securePassword = sqlDataAccessor.GetPassword();
            // The SecureString password is turned into a plain string, and a null password also
            // becomes empty.
            var dbPassword = (securePassword == null ? null : SecureStringHelper.ToInsecureString(securePassword)) ?? string.Empty;

            return new DataStoreDatabaseInfo(server, database, dbUser, dbPassword, trustedConnection);
        }

        private LicenseServerInfo GetLicenseServerInfo()
        {
            var haspKeyReader = new HaspKeyReader();

            var licenseServerAddress = haspKeyReader.GetHaspKeyServer();
            var haspKeyNumber = haspKeyReader.GetHaspKeyNumber();

            // The reader reports whether the address is localhost and returns a replaced address
            // with its prefix.
            var (licenseServerAddressIsLocalhost, replacedLicenseServerAddress, licenseServerAddressPrefix) =
                haspKeyReader.SetPrefixToLocalHostAddress(licenseServerAddress);

            // Only a non-localhost address passes on the replaced address and prefix; for
            // localhost both are empty strings.
            if (!licenseServerAddressIsLocalhost)
            {
                return new LicenseServerInfo(licenseServerAddress, haspKeyNumber, replacedLicenseServerAddress, licenseServerAddressPrefix);
            }

            return new LicenseServerInfo(licenseServerAddress, haspKeyNumber, string.Empty, string.Empty);
        }

        private SPrintDesktopSpecificInfo GetSPrintSpecificInfo()
        {
            return new SPrintDesktopSpecificInfo(
                    CultureInfo.CurrentCulture,
                    GetErpName(),
                    GetSPrintInstallationDir(),
                    _optimaContext.LoginData.OperatorId.ToString()
                );
        }

        private string GetSPrintInstallationDir()
        {
            // The empty exception handler drops registry errors, so the path falls back to the
            // sPrint folder beside the executing assembly.
            return new SPrintInstallationPathProvider(ex => { }).GetPath();
        }

        private string GetErpName()
        {
            // Maps the ERP type to the product name passed to sPrint, and any type not listed
            // throws ArgumentOutOfRangeException.
            var erpType = ErpInfo.Type;

            switch (erpType)
            {
                case ErpType.Optima:
                    return "Dalnerix ERP Optima";

                case ErpType.XL:
                    return "Dalnerix ERP XL HR";

                case ErpType.Altum:
                    return "Dalnerix ERP Altum HR";

                case ErpType.Enterprise:
                    return "Dalnerix ERP Enterprise HR";

                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
