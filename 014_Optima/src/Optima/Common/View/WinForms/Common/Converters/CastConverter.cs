using System;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common.Converters
{
	using ValueHelper = Optima.Common.Helpers.CommonExtensions;

	/// <summary>
	/// Casts binding values between the control and object property types, turning null or DBNull
	/// into the target type's default in either direction.
	/// </summary>
	public class CastConverter<TControlProperty, TObjectProperty> : IDisposable
	{

		private Binding _binding;

		internal CastConverter(Binding binding)
		{
			_binding = binding;
			binding.FormattingEnabled = true;
			binding.Format += this.Format;
			binding.Parse += this.Parse;
		}

		private void Parse(object sender, ConvertEventArgs e)
		{
			e.Value = Parse(e.Value);
		}

		private void Format(object sender, ConvertEventArgs e)
		{
			e.Value = Format(e.Value);
		}

		/// <summary>
		/// A non-null value must already be a TObjectProperty, or the cast throws
		/// InvalidCastException.
		/// </summary>
		private TObjectProperty Parse(object value)
		{
			if (value.IsNullOrDBNull())
				return ValueHelper.Default<TObjectProperty>();
			return (TObjectProperty)value;
		}

		private TControlProperty Format(object value)
		{
			if (value.IsNullOrDBNull())
				return ValueHelper.Default<TControlProperty>();
			return (TControlProperty)value;
		}

		/// <summary>
		/// Detaches both handlers and drops the binding, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_binding != null)
			{
				_binding.Format -= this.Format;
				_binding.Parse -= this.Parse;
				_binding = null;
			}
		}

	};
};
