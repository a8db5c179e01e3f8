/*
 * Gives a view a settable CDNBase IAdoSession through its Session property.
 */
using CDNBase;

namespace Optima.Common.View
{
	public interface ISessionView
	{
		IAdoSession Session { get; set; }
	}
}
