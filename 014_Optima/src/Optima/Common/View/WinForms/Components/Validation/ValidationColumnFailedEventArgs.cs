namespace Optima.Common.View.WinForms.Components.Validation
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel.Design;
	using DevExpress.XtraEditors.DXErrorProvider;
	using Optima.Common.View.WinForms.Controls;

	/// <summary>
	/// Klasa zawierającja argument przekazywane do validatecolumnfailed.
	/// </summary>
	public class ValidationColumnFailedEventArgs : EventArgs
	{
		/// <summary>
		/// All values are fixed at construction. None are checked, so the column or the error text
		/// may be null.
		/// </summary>
		private readonly IListColumn invalidColumn;
		private readonly string errorText;
		/// <summary>
		/// The severity uses the DevExpress DXErrorProvider type, so handlers can pass it straight
		/// to an error provider.
		/// </summary>
		private readonly ErrorType errorType;


		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="column">Kolumna, na której wystąpił błąd.</param>
		/// <param name="errorText">Tekst błędu.</param>
		/// <param name="errorType">Typ błędu.</param>
		public ValidationColumnFailedEventArgs(IListColumn column, string errorText, ErrorType errorType)
			: base()
		{
			this.invalidColumn = column;
			this.errorText = errorText;
			this.errorType = errorType;
		}

		/// <summary>
		/// Tekst błędu.
		/// </summary>
		public string ErrorText
		{
			get { return this.errorText; }
		}

		/// <summary>
		/// Typ błędu.
		/// </summary>
		public ErrorType ErrorType
		{
			get { return this.errorType; }
		}

		/// <summary>
		/// Kolumna, na której wystąpił błąd.
		/// </summary>
		public IListColumn InvalidColumn
		{
			get { return this.invalidColumn; }
		}
	}
}
