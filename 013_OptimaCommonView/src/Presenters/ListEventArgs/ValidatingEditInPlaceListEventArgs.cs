/*
 * In-place edit arguments for validation. They add a Cancel flag and an error text that handlers
 * can set.
 */
namespace Optima.Common.View.Presenters.ListEventArgs
{
	public class ValidatingEditInPlaceListEventArgs : EditInPlaceListEventArgs
	{
		#region Fields
		private bool _cancel;
		private string _errorText;
		#endregion
		#region Constructors
		public ValidatingEditInPlaceListEventArgs(object item)
			: base(item)
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// Starts false.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
		/// <summary>
		/// Starts null until a handler assigns text.
		/// </summary>
		public string ErrorText
		{
			get { return _errorText; }
			set { _errorText = value; }
		}
		#endregion
	}
}
