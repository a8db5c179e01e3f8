/*
 * Delegate that takes a source object and returns a value typed as object.
 */
namespace Optima.Common.Proxy
{
	public delegate object GetHandler(object source);
}
