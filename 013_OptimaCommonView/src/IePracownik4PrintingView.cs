/*
 * Read-only ShowEPracownikOptionInPrintingDeviceMenu flag, the only member of this contract.
 */
namespace Optima.Common.View
{
	public interface IePracownik4PrintingView
	{
		bool ShowEPracownikOptionInPrintingDeviceMenu { get; }
	}
}
