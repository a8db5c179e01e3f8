/*
 * Sends report bytes to a printer through the sPrint integration library. It builds that library's
 * PrintingSettings from a System.Drawing.Printing PrinterSettings plus the copy count and margins.
 * Installation, client, licence, report and user data come from base-class fields. The synchronous
 * Print and the public PrintAsync build identical settings and meet in the private PrintAsync.
 */
using System;
using System.Drawing.Printing;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using log4net;
using Logging;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
	public class WykonywaczWydrukuDedykowany_sPrint2_Printer : WykonywaczWydrukuDedykowany_sPrint2_ActionBase
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2_Printer));

		/// <summary>
		/// Static, so a single log4net adapter is handed to every document printer.
		/// </summary>
		private static readonly Log4NetSPrintLogger _sPrintLoggerAdapter = new Log4NetSPrintLogger(_logger);

		public WykonywaczWydrukuDedykowany_sPrint2_Printer(SPrintInstallation _sPrintInstallation, string _sPrintReportID, string _sPrintUserID)
			: base(_sPrintInstallation, _sPrintReportID, _sPrintUserID)
		{
		}

		/// <summary>
		/// Settings are built on the calling thread. The print itself runs on the thread pool while
		/// the caller blocks on Result, so a failure surfaces as an AggregateException.
		/// </summary>
		public OperationResult Print(byte[] _reportBytes, PackageModification _packageModification, int _numberOfCopies, bool _otherPrinter, PrinterSettings _printerSettings, int _marginL, int _marginR, int _marginT, int _marginB)
		{
			PrintingSettings printingSettings = CreatePrintingSettings(_numberOfCopies, _otherPrinter, _printerSettings, _marginL, _marginR, _marginT, _marginB);
			return Task.Run(async () => await PrintAsync(_reportBytes, _packageModification, printingSettings)).Result;
		}

		public async Task<OperationResult> PrintAsync(byte[] _reportBytes, PackageModification _packageModification, int _numberOfCopies, bool _otherPrinter, PrinterSettings _printerSettings, int _marginL, int _marginR, int _marginT, int _marginB)
		{
			PrintingSettings printingSettings = CreatePrintingSettings(_numberOfCopies, _otherPrinter, _printerSettings, _marginL, _marginR, _marginT, _marginB);
			return await PrintAsync(_reportBytes, _packageModification, printingSettings);
		}

		private async Task<OperationResult> PrintAsync(byte[] _reportBytes, PackageModification _packageModification, PrintingSettings _printingSettings)
		{
			// A new SPrintDocumentPrinter is created for every call, and no instance is kept
			// between prints.
			return await new SPrintDocumentPrinter(m_sPrintInstallation, m_sPrintClientInfo, m_sPrintLicenseInfo, m_sPrintReportID, m_sPrintUserID, _reportBytes, _sPrintLoggerAdapter, null, null).PrintToDevice(_printingSettings, _packageModification);
		}

		private PrintingSettings CreatePrintingSettings(int numberOfCopies, bool otherPrinter, PrinterSettings printerSettings, int marginL, int marginR, int marginT, int marginB)
		{
			// Orientation is passed only when otherPrinter is set; otherwise it stays null.
			bool? landscape = null;
			if (otherPrinter)
			{
				landscape = printerSettings.DefaultPageSettings.Landscape;
			}
			DuplexTypeInfo duplex = GetDuplexType(printerSettings);
			PrintRangeTypeInfo printRange;
			int fromPage;
			int toPage;
			GetPrintRange(otherPrinter, printerSettings, out printRange, out fromPage, out toPage);
			// The arguments are passed as bottom, left, right, top, which differs from this
			// method's parameter order.
			MarginInfo margins = new MarginInfo(marginB, marginL, marginR, marginT);
			return new PrintingSettings(printerSettings.PrinterName, margins, landscape, duplex, printRange, fromPage, toPage, printerSettings.Collate, numberOfCopies, printerSettings.DefaultPageSettings.PaperSource.SourceName);
		}

		/// <summary>
		/// The defaults are all pages, from 1, to 0. Only an otherPrinter request for SomePages
		/// changes them, and a page bound of zero or less keeps its default. FromPage 3 with ToPage
		/// 0 gives SomePages, 3, 0.
		/// </summary>
		private void GetPrintRange(bool otherPrinter, PrinterSettings printerSettings, out PrintRangeTypeInfo printRange, out int fromPage, out int toPage)
		{
			printRange = PrintRangeTypeInfo.AllPages;
			fromPage = 1;
			toPage = 0;
			if (otherPrinter && printerSettings.PrintRange == PrintRange.SomePages)
			{
				printRange = PrintRangeTypeInfo.SomePages;
				if (printerSettings.FromPage > 0)
				{
					fromPage = printerSettings.FromPage;
				}
				if (printerSettings.ToPage > 0)
				{
					toPage = printerSettings.ToPage;
				}
			}
		}

		private static DuplexTypeInfo GetDuplexType(PrinterSettings printerSettings)
		{
			// Duplex.Default, and any value the switch does not list, stay DuplexTypeInfo.Default.
			DuplexTypeInfo duplex = DuplexTypeInfo.Default;
			if (printerSettings.Duplex != Duplex.Default)
			{
				switch (printerSettings.Duplex)
				{
					case Duplex.Simplex:
						duplex = DuplexTypeInfo.Simplex;
						break;
					case Duplex.Horizontal:
						duplex = DuplexTypeInfo.Horizontal;
						break;
					case Duplex.Vertical:
						duplex = DuplexTypeInfo.Vertical;
						break;
				}
			}
			return duplex;
		}
	}
}
