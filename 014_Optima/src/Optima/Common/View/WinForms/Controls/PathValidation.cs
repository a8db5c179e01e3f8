/*
 * Path validation outcome, including a true result that ignores settings.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public enum PathValidation
	{
		True,
		False,
		TrueIgnoreSettings
	}
}
