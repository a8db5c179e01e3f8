/*
 * Numbers the five standard Windows registry root hives from 0, HKCR through HKCC.
 */
namespace Optima.Common.Helpers
{
	public enum RegutilKeys
	{
		HKCR = 0,
		HKCU = 1,
		HKLM = 2,
		HKU = 3,
		HKCC = 4
	}
}
