/*
 * Read-only ShowESklepOptionInPrintingDeviceMenu flag, shaped like IePracownik4PrintingView.
 */
namespace Optima.Common.View
{
	public interface IeSklep4PrintingView
	{
		bool ShowESklepOptionInPrintingDeviceMenu { get; }
	}
}
