using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Wydruki
{
	/// <summary>
	/// Podgląd raportu Crystal Reports otwartego przez COM (CRAXDRT), wołany z PrintViewCOMImplementation.ShowCrystalPreview_COM.
	/// Declared nowhere in the code; written from that caller beside PrzegladarkaCrystalReportsNETView: the window is titled
	/// with Nazwa and opens maximised. The COM report viewer control (an ActiveX renderer) is not hosted: a plain stand-in.
	/// </summary>
	public class PrzegladarkaCrystalReportsCOMView : OpForm
	{
		private readonly CRAXDRT.Report m_Report;

		public PrzegladarkaCrystalReportsCOMView(CRAXDRT.Report report)
		{
			m_Report = report;
		}

		public string Nazwa { get; set; } = String.Empty;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Text += ": " + Nazwa;
			WindowState = FormWindowState.Maximized;
		}
	}
}
