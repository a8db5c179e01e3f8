/*
 * Exports an sPrint report to a file in a chosen format, both synchronously and asynchronously.
 * ExportToFile maps the application export format to an sPrint FileFormat and runs
 * ExportToFileAsync to completion. ExportToFileAsync builds a document printer from the
 * installation, client, license, report and user values held by the base class, plus the report
 * bytes, and prints to the file. After a successful export, the synchronous path waits for the
 * output file to appear before returning.
 */
#define DEBUG
using log4net;
using Optima.Common.Logic.Services;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Logging;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
    public class WykonywaczWydrukuDedykowany_sPrint2_Exporter : WykonywaczWydrukuDedykowany_sPrint2_ActionBase
    {
        private static readonly ILog m_logger = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2_Exporter));
        private static readonly Log4NetSPrintLogger logger = new Log4NetSPrintLogger(m_logger);

        public WykonywaczWydrukuDedykowany_sPrint2_Exporter(Dalnerix.BI.sPrint.Integration.SPrintInstallation _sPrintInstallation, string _sPrintReportID, string _sPrintUserID)
            : base(_sPrintInstallation, _sPrintReportID, _sPrintUserID)
        {
        }

        public OperationResult ExportToFile(byte[] reportBytes, PackageModification packageModification, string outputFile, UrzadzenieWydrukuFormatEksportu format)
        {
            var sprintFormat = ConvertUrzadzenieWydrukuFormatEksportuTosPrintFileFormat(format);
            // The async export runs on the thread pool through Task.Run and is then blocked on
            // with .Result, so its continuations do not need the caller's synchronization context;
            // a failure surfaces here as an AggregateException.
            var result = Task.Run(async () =>
            {
                return await this.ExportToFileAsync(reportBytes, packageModification, outputFile, sprintFormat);
            }).Result;

            // If export succeeded, wait until the output file is available.
            if (result.Result)
            {
                Optima.Common.Logic.Services.AnalizyWydrukiService.CzekajNaPlik(outputFile, 30, false);
            }

            return result;
        }

        /// <summary>
        /// Map application export format to sPrint Integration Run method FileFormat.
        /// </summary>
        public static FileFormat ConvertUrzadzenieWydrukuFormatEksportuTosPrintFileFormat(UrzadzenieWydrukuFormatEksportu format)
        {
            // Only Docx and Xlsx get their own mapping; every other export format, including ones
            // added later, falls through to Pdf.
            switch (format)
            {
                case UrzadzenieWydrukuFormatEksportu.WordForWindowsDocx:
                    return FileFormat.Docx;
                case UrzadzenieWydrukuFormatEksportu.ExcelXlsx:
                    return FileFormat.Xlsx;
                default:
                    return FileFormat.Pdf;
            }
        }

        public async Task<OperationResult> ExportToFileAsync(byte[] reportBytes, PackageModification packageModification, string outputFile, FileFormat fileFormat)
        {
            // A new printer is built for each call, so the base-class fields must already be set
            // when this method runs.
            var documentPrinter = new SPrintDocumentPrinter(
                this.m_sPrintInstallation,
                this.m_sPrintClientInfo,
                this.m_sPrintLicenseInfo,
                this.m_sPrintReportID,
                this.m_sPrintUserID,
                reportBytes,
                WykonywaczWydrukuDedykowany_sPrint2_Exporter.logger);

            var result = await documentPrinter.PrintToFile(packageModification, outputFile, fileFormat);
            return result;
        }
    }
}
