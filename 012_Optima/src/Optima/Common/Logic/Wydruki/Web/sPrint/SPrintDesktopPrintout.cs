/*
 * Implements a printout backed by one document printer, built in the constructor from the desktop
 * parameters and the definition bytes. Each output path builds a PackageModification from the
 * dynamic parameters, the printout query and the database connection, and passes it to the
 * printer. The paths are file export, in-memory stream and device printing. A failed
 * OperationResult is turned into an exception. The stream path reuses file export through a
 * temporary file, and the data provider shares the same printer instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration.Models;
using DatabaseConnectionMappings;
using DevicePrintingMappings;
using FileFormatConversions;
using LicenseConversion;
using Microsoft.Extensions.Logging;
using Optima.Common.Logic.Wydruki.Web.sPrint.Exceptions;
using Optima.Common.Logic.Wydruki.Web.sPrint.Extensions;
using Optima.Common.Logic.Wydruki.Web.sPrint.Parameters;
using Optima.Printing.Enums;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Helpers.IO;
using Optima.Printing.sPrint.Base;
using Optima.Printing.sPrint.Base.Document;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.Services;
using Optima.Results;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Printing.Printouts;
using SPrintLogging;

namespace Optima.Common.Logic.Wydruki.Web.sPrint
{
    public class SPrintDesktopPrintout : SPrintPrintout
    {
        private readonly DatabaseConnectionInfo _connectionDetails;
        private readonly Dalnerix.BI.sPrint.Integration.SPrintDocumentPrinter _sPrintDocumentPrinter;

        public SPrintDesktopPrintout(SPrintDesktopPrintoutParameters parameters, PrintoutData printoutData, IDynamicLanguageFactory dynamicLanguageFactory, ILogger<SPrintPrintout> logger) : base(parameters, printoutData, dynamicLanguageFactory, logger)
        {
            _connectionDetails = parameters.DataStoreDatabaseInfo.CreateDatabaseConnectionInfo();
            // The printer reads PrintoutData and Logger inherited from the base class, so it is
            // built in the constructor body, which runs after the base constructor.
            _sPrintDocumentPrinter = CreateSPrintDocumentPrinter(parameters);
        }

        protected override ISPrintDataProvider CreateDataProvider()
        {
            return new SPrintDesktopDataProvider(_sPrintDocumentPrinter);
        }

        protected override async Task<Result<Stream>> CreateStreamAsyncCore(PrintoutFileFormat printoutFileType, IDictionary<string, DynamicParameter> dynamicParameters,
            CancellationToken cancellationToken = default)
        {
            // The file contents are copied into a MemoryStream before the temporary file is
            // disposed, so the returned stream outlives it. The export's Result is not inspected;
            // a failure arrives as the exception from HandleSPrintOperationResult.
            using (var tempFile = new TemporaryFile())
            {
                await ExportToFileAsyncCore(printoutFileType, tempFile.Filepath, dynamicParameters, cancellationToken);

                MemoryStream memoryStream = await tempFile.ToMemoryStreamAsync(cancellationToken);
                return Result.Ok<Stream>(memoryStream);
            }
        }

        protected override async Task<Result> ExportToFileAsyncCore(PrintoutFileFormat printoutFileType, string outputFile, IDictionary<string, DynamicParameter> dynamicParameters,
            CancellationToken cancellationToken = default)
        {
            // A null transaction id is passed, here and on the device path.
            PackageModification parameters = CreatePackageModification(dynamicParameters, null);

            OperationResult result = await _sPrintDocumentPrinter.PrintToFile(
                parameters,
                outputFile,
                FileFormatExtensions.ToFileFormat(printoutFileType)
            );

            // Throws on failure, so the Ok below is reached only when the printer reported
            // success.
            HandleSPrintOperationResult(result);

            return Result.Ok();
        }

        protected override async Task<Result> PrintToDeviceAsyncCore(DevicePrintingSettings settings, IDictionary<string, DynamicParameter> dynamicParameters,
            CancellationToken cancellationToken = default)
        {
            var printingSettings = settings.ToPrintingSettings();
            PackageModification package = CreatePackageModification(dynamicParameters, null);

            OperationResult result = await _sPrintDocumentPrinter.PrintToDevice(
                printingSettings,
                package
            );

            HandleSPrintOperationResult(result);

            return Result.Ok();
        }

        /// <summary>
        /// Builds the printer from the installation path, client info, converted license, the
        /// definition's UniqueId, the user id and the raw definition bytes. The printer's log
        /// messages reach this printout's Logger through the SPrintLogger adapter.
        /// </summary>
        private Dalnerix.BI.sPrint.Integration.SPrintDocumentPrinter CreateSPrintDocumentPrinter(SPrintDesktopPrintoutParameters parameters)
        {
            var installation = parameters.SPrintDesktopSpecificInfo.CreateSPrintInstallation();
            var clientInfo = parameters.SPrintDesktopSpecificInfo.CreateClientInfo();
            var license = LicenseInfoExtensions.ToLicenseInfo(parameters.LicenseServerInfo);
            var printoutId = parameters.PrintoutDefinitionInfo.UniqueId;
            var logger = new SPrintLogger(Logger);
            return new Dalnerix.BI.sPrint.Integration.SPrintDocumentPrinter(
                installation: installation,
                clientInfo: clientInfo,
                license: license,
                definitionId: printoutId,
                userId: parameters.SPrintDesktopSpecificInfo.SPrintUserId,
                definition: PrintoutData.PrintoutDefinitionBytes,
                logger: logger
            );
        }

        private PackageModification CreatePackageModification(IDictionary<string, DynamicParameter> dynamicParameters, int? transactionId)
        {
            // Select is lazy, so the conversion to document parameters runs only when the sequence
            // is enumerated.
            var documentParameters = MapDynamicParametersToDocumentParameters(dynamicParameters, transactionId).Select(p => p.ToDocumentParameter());
            return new PackageModification(GetPrintoutQuery(), documentParameters, _connectionDetails);
        }

        /// <summary>
        /// Returns at once on success. Otherwise it starts from a fixed message, adds a hint for
        /// three error kinds, appends any ErrorDetails, then throws SPrintOperationFailedException.
        /// A null error becomes Unknown and, like any other kind, adds no hint. For example,
        /// MissingParameters with names a and b ends with "Missing parameters: a, b."
        /// </summary>
        private void HandleSPrintOperationResult(OperationResult result)
        {
            if (result.Result)
            {
                return;
            }

            DetailedError detailedError = result.DetailedError ?? DetailedError.Unknown;
            string errorMessage = "An error has occured while making a sPrint printout.";
            switch (detailedError)
            {
                case DetailedError.InvalidQuery:
                    errorMessage += " Invalid SQL query.";
                    break;
                case DetailedError.MissingParameters:
                    // A null MissingParameters list gives an empty list in the message.
                    var notAddedParameters = string.Join(", ", result.MissingParameters ?? new string[] { });
                    errorMessage += $" Not all parameters have been set. Missing parameters: {notAddedParameters}.";
                    break;
                case DetailedError.NoLicense:
                    errorMessage += " No license.";
                    break;
            }

            if (!string.IsNullOrEmpty(result.ErrorDetails))
            {
                errorMessage += $" Details: {result.ErrorDetails}";
            }

            throw new SPrintOperationFailedException(errorMessage);
        }
    }
}
