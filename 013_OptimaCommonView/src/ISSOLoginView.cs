/*
 * SSO login view with a settable SSORodzajUslugi and Url.
 */
using Optima.Common.DataAccess;

namespace Optima.Common.View
{
	public interface ISSOLoginView : IView, IInitialableView, IProceduralView
	{
		SSORodzajUslugi RodzajUslugi { get; set; }
		string Url { get; set; }
	}
}
