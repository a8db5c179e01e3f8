namespace Optima.Common.View.WinForms.Components.Validation
{
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Klasa zawierającja argument przekazywane do ateventu walidacji.
	/// </summary>
	public class ValidateEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Cancel starts as false. A handler sets it to true to cancel.
		/// </summary>
		private readonly Control control;
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="control">Kontrolka, na której ma być wykonana walidacja.</param>
		public ValidateEventArgs(Control control) : base(false)
		{
			this.control = control;
		}

		/// <summary>
		/// Kontrolka, na której ma być wykonana walidacja.
		/// </summary>
		public Control Control
		{
			get { return this.control; }
		}
	}
}
