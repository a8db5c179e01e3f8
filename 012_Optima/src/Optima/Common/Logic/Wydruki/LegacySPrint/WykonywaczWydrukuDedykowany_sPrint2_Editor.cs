/*
 * Opens the sPrint document editor on an existing report or a new one and hands back the bytes the
 * editor saved. Edit and EditNew run the async open on a thread-pool task and block on its result.
 * While the editor is open, it calls SaveExistingReport or SaveNewReport, which store the bytes in
 * m_savedReport. Those bytes reach the out parameter only when the operation result reports
 * success.
 */
using log4net;
using System;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Logging;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
	public class WykonywaczWydrukuDedykowany_sPrint2_Editor : WykonywaczWydrukuDedykowany_sPrint2_ActionBase
	{
		/// <summary>
		/// Holds the last report passed to a save callback and persists across calls on the same
		/// instance, so a successful operation with no save returns earlier bytes, or null.
		/// </summary>
		private byte[] m_savedReport;
		private static readonly ILog Log = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2_Editor));
		private static readonly Log4NetSPrintLogger SPrintLogger = new Log4NetSPrintLogger(Log);

		public WykonywaczWydrukuDedykowany_sPrint2_Editor(SPrintInstallation _sPrintInstallation, string _sPrintReportID, string _sPrintUserID)
			: base(_sPrintInstallation, _sPrintReportID, _sPrintUserID)
		{
		}

		public OperationResult Edit(byte[] _reportBytes, DatabaseConnectionInfo _databaseConnectionInfo, out byte[] _reportToSave)
		{
			_reportToSave = null;
			// Task.Run keeps the await off the caller's context; reading Result blocks until the
			// editor finishes, and an exception surfaces wrapped in an AggregateException.
			Task<OperationResult> task = Task.Run(async () => await OpenExistingReportAsync(_reportBytes, _databaseConnectionInfo));
			if (task.Result.Result)
			{
				_reportToSave = m_savedReport;
			}
			return task.Result;
		}

		private async Task<OperationResult> OpenExistingReportAsync(byte[] _reportBytes, DatabaseConnectionInfo _databaseConnectionInfo)
		{
			// Passes the given bytes as the report to edit and SaveExistingReport as the callback
			// the editor uses to save.
			return await new SPrintDocumentEditor(m_sPrintInstallation, m_sPrintClientInfo, m_sPrintLicenseInfo, m_sPrintReportID, m_sPrintUserID, SaveExistingReport, _reportBytes, SPrintLogger).OpenEditorExistingReport(_databaseConnectionInfo);
		}

		public OperationResult EditNew(DatabaseConnectionInfo _databaseConnectionInfo, out byte[] _reportToSave)
		{
			_reportToSave = null;
			Task<OperationResult> task = Task.Run(async () => await OpenNewReportAsync(_databaseConnectionInfo));
			if (task.Result.Result)
			{
				_reportToSave = m_savedReport;
			}
			return task.Result;
		}

		private async Task<OperationResult> OpenNewReportAsync(DatabaseConnectionInfo _databaseConnectionInfo)
		{
			// A new report has no starting bytes, so null is passed, with SaveNewReport as the
			// save callback.
			return await new SPrintDocumentEditor(m_sPrintInstallation, m_sPrintClientInfo, m_sPrintLicenseInfo, m_sPrintReportID, m_sPrintUserID, SaveNewReport, null, SPrintLogger).OpenEditorNewReport(_databaseConnectionInfo);
		}

		/// <summary>
		/// A null report is refused with false and leaves any previously stored bytes in place.
		/// </summary>
		private bool StoreReport(byte[] report)
		{
			if (report == null)
			{
				return false;
			}
			m_savedReport = report;
			return true;
		}

		private Task<bool> SaveExistingReport(byte[] report)
		{
			return Task.FromResult(StoreReport(report));
		}

		private Task<bool> SaveNewReport(byte[] report)
		{
			return Task.FromResult(StoreReport(report));
		}
	}
}
