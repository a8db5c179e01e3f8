using log4net;
using System;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;
using Logging;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
	/// <summary>
	/// Generuje wydruki sPrint (przeglądarka)
	/// </summary>
	public class WykonywaczWydrukuDedykowany_sPrint2_Viewer : WykonywaczWydrukuDedykowany_sPrint2_ActionBase
	{
		/// <summary>
		/// Logger
		/// </summary>
		private static readonly ILog sLog = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2_Viewer));

		/// <summary>
		/// Logger na potrzeby raportu sPrint
		/// </summary>
		private static readonly Log4NetSPrintLogger sLogSPrintPrzegladarka = new Log4NetSPrintLogger(sLog);

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="_sPrintInstallation">Informacje konfiguracyjne dotyczące usługi sPrint</param>
		/// <param name="_sPrintReportID">Identyfikator wzorca sPrint (w przypadku nie wskazania Operator.UserSPrintID)</param>
		/// <param name="_sPrintUserID">Identyfikator operatora w sPrint</param>
		public WykonywaczWydrukuDedykowany_sPrint2_Viewer(SPrintInstallation _sPrintInstallation,
			string _sPrintReportID,
			string _sPrintUserID) : base(_sPrintInstallation, _sPrintReportID, _sPrintUserID)
		{
		}


		/// <summary>
		/// Dodaje raport do drukowania
		/// </summary>
		/// <param name="_reportBytes">Dane raportu (Excel)</param>
		/// <param name="_packageModification">Parametry</param>
		/// <returns>Info o wydruku</returns>
		public Dalnerix.BI.sPrint.Integration.Models.OperationResult View(Byte[] _reportBytes, PackageModification _packageModification)
		{
			// Blocks the calling thread until the preview operation finishes. A failure inside it
			// arrives wrapped in an AggregateException, not as the original exception. The await
			// inside SPrintPrintAsync does not use ConfigureAwait(false), so the operation is started
			// on a thread-pool thread and does not need the caller's synchronization context.
			return Task.Run(() => SPrintPrintAsync(m_sPrintInstallation, _reportBytes, _packageModification)).Result;
		}
		/// <summary>
		/// Dodaje raport do drukowania
		/// </summary>
		/// <param name="_reportBytes">Dane raportu (Excel)</param>
		/// <param name="_packageModification">Parametry</param>
		/// <returns>Info o wydruku</returns>
		public async Task<Dalnerix.BI.sPrint.Integration.Models.OperationResult> ViewAsync(Byte[] _reportBytes, PackageModification _packageModification)
		{
			// Awaiting rethrows the original exception directly, unlike View. Both entry points
			// share the same installation settings, so they give the same result for the same
			// input.
			return await SPrintPrintAsync(m_sPrintInstallation, _reportBytes, _packageModification);
		}


		/// <summary>
		/// Wykonuje wydruk w sPrint
		/// </summary>
		/// <param name="_sPrintInstallation">Ustawienia wydruku (baza danych, autentykacja itp.)</param>
		/// <param name="_reportBytes">Zawartość raportu Excel</param>
		/// <param name="_packageModification">Informacje o modyfikacji raportu</param>
		/// <returns>Informacje o wyniku wydruku</returns>
		private async Task<Dalnerix.BI.sPrint.Integration.Models.OperationResult> SPrintPrintAsync(SPrintInstallation _sPrintInstallation,
			Byte[] _reportBytes,
			PackageModification _packageModification)
		{
			// Installation settings come from the parameter, but the client and licence
			// information come from the base class fields. The logger is static, so every instance
			// writes service messages to the same log4net logger.
			SPrintDocumentPreview sPrintDocumentPrint = new SPrintDocumentPreview(
				_sPrintInstallation,
				m_sPrintClientInfo,
				m_sPrintLicenseInfo,
				_reportBytes,
				sLogSPrintPrzegladarka,
				null,
				null);

			// The modification parameters are applied when the preview opens, not when the object
			// is built.
			var sPrintResult = await sPrintDocumentPrint.OpenPreviewReport(_packageModification);

			return sPrintResult;
		}
	}
}
