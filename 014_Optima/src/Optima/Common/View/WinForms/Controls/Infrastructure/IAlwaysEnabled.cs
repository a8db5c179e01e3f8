/*
 * Read-only-aware control that can stay enabled, with a write-only lock set by customization.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IAlwaysEnabled : IReadOnlySupport
	{
		bool IsAlwaysEnabled { get; set; }

		bool IsAlwaysEnabledChangeLockedByCustomiation { set; }
	}
}
