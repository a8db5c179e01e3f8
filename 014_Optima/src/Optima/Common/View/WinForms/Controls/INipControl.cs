/*
 * Exposes a control's separate country-code and NIP value editors.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public interface INipControl
	{
		IEditValueControl CountryCodeControl { get; }
		IEditValueControl NipValueControl { get; }
	}
}
