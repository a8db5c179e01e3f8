/*
 * Untyped proxy contract exposing the item as object; INotifyPropertyChanged is already inherited
 * through IProxyBase.
 */
using System.ComponentModel;

namespace Optima.Common.Proxy
{
	public interface IProxy : IProxyBase, INotifyPropertyChanged
	{
		object Item { get; }
	}
}
