using DevExpress.XtraCharts;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls {
	/// <summary>
	/// Chart Control z modyfikowanym managerem
	/// </summary>
	public class OpChartControl : ChartControl, IBarManagerHostInfo {
		/// <summary>
		/// Inicjalizacja bez inicjaliacji komponentów
		/// <seealso cref="OpBarManager"/>
		/// </summary>
		public OpChartControl() {
		}

		/// <summary>
		/// Obsługa customHooka do mechanizmu autobarmanagera
		/// </summary>
		public bool HasBarManager {
			// Fixed at true for every instance; the chart's state is never checked.
			get {
				return true;
			}
		}
	}
}
