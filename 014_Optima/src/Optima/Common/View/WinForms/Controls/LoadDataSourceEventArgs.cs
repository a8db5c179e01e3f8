using System;

namespace Optima.Common.View.WinForms.Controls {
	/// <summary>
	/// Zdarzenie informujące o wymaganiu dołączenia ewenetualnego źródła danych
	/// </summary>
	/// <requirements>
	///		<req key="CL-N/A">Klasa tworzona na potrzeby obsługi formularza DevExpress LowFormClass.</req>
	/// </requirements>
	/// <history />
	public class LoadDataSourceEventArgs : EventArgs {
		private object dataSource;

		/// <summary>
		/// Inicjalizacja nowej instancji <see cref="LoadDataSourceEventArgs"/>.
		/// </summary>
		public LoadDataSourceEventArgs() : base() {
			// Starts as null, so DataSource stays null when no handler supplies a source.
			dataSource = null;
		}

		/// <summary>
		/// Pobiera lub ustawia wczytywane źródło danych
		/// </summary>
		public object DataSource {
			get {
				return dataSource;
			}
			set {
				dataSource = value;
			}
		}
	}
}
