/*
 * Reports, read-only, whether the implementer runs in single window mode.
 */
namespace Optima.Common.View.MainViewInterfaces {
	public interface ISingleWindowModeSupport {
		bool SingleWindowMode { get; }
	}
}
