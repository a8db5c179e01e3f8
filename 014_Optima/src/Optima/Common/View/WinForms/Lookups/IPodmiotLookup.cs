/*
 * Lookup with a settable PodmiotTyp that exposes the chosen PodmiotId and Podmiot.
 */
using CDNHeal;

namespace Optima.Common.View.WinForms.Lookups
{
	public interface IPodmiotLookup
	{
		int PodmiotTyp { get; set; }

		int PodmiotId { get; }

		IPodmiot Podmiot { get; }
	}
}
