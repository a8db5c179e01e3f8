/*
 * Typed proxy contract that exposes the wrapped item as T on top of IProxyBase.
 */
namespace Optima.Common.Proxy
{
	public interface IProxy<T> : IProxyBase
	{
		T Item { get; }
	}
}
