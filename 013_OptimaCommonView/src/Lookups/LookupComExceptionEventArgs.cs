/*
 * Carries an error raised while a lookup resolves a value. The error code, the message, whether
 * the lookup may change state, and either a current key or a display field and value are fixed at
 * construction. Handlers answer through the settable Invalid, Handled and the two description
 * values, which the code raising the event can read back afterwards.
 */
using System;

namespace Optima.Common.View.Lookups
{
	public class LookupComExceptionEventArgs : EventArgs
	{
		private readonly int _errorCode;
		private readonly string _message;
		private readonly bool _allowChangeLookupState;
		private readonly object _currentKey;
		private readonly string _displayField;
		private readonly string _displayValue;
		private bool _invalid;
		private bool _handled;
		private string _descriptionValue;
		private string _descriptionValue2;
		
		/// <summary>
		/// Key-based form: the display field and display value stay empty strings. The default
		/// assignments are overwritten at once by the arguments, so a null message stays null.
		/// </summary>
		public LookupComExceptionEventArgs(int errorCode, string message, bool allowChangeLookupState, object currentKey)
		{
			_message = String.Empty;
			_allowChangeLookupState = true;
			_displayField = String.Empty;
			_displayValue = String.Empty;
			_descriptionValue = String.Empty;
			_descriptionValue2 = String.Empty;
			_errorCode = errorCode;
			_message = message;
			_allowChangeLookupState = allowChangeLookupState;
			_currentKey = currentKey;
		}

		/// <summary>
		/// Display-based form: CurrentKey stays null, while both description values start as empty
		/// strings.
		/// </summary>
		public LookupComExceptionEventArgs(int errorCode, string message, bool allowChangeLookupState, string displayField, string displayValue)
		{
			_message = String.Empty;
			_allowChangeLookupState = true;
			_displayField = String.Empty;
			_displayValue = String.Empty;
			_descriptionValue = String.Empty;
			_descriptionValue2 = String.Empty;
			_errorCode = errorCode;
			_message = message;
			_allowChangeLookupState = allowChangeLookupState;
			_displayField = displayField;
			_displayValue = displayValue;
		}
		
		public int ErrorCode
		{
			get { return _errorCode; }
		}

		public string Message
		{
			get { return _message; }
		}
		
		public object CurrentKey
		{
			get { return _currentKey; }
		}

		public string DisplayField
		{
			get { return _displayField; }
		}
		
		public string DisplayValue
		{
			get { return _displayValue; }
		}
		
		/// <summary>
		/// Invalid and Handled start false and change only when a handler sets them.
		/// </summary>
		public bool Invalid
		{
			get { return _invalid; }
			set { _invalid = value; }
		}

		public bool Handled
		{
			get { return _handled; }
			set { _handled = value; }
		}

		public string DescriptionValue
		{
			get { return _descriptionValue; }
			set { _descriptionValue = value; }
		}

		public string DescriptionValue2
		{
			get { return _descriptionValue2; }
			set { _descriptionValue2 = value; }
		}

		public bool AllowChangeLookupState
		{
			get { return _allowChangeLookupState; }
		}
	}
}
