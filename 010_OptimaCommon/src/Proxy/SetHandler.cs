/*
 * Delegate that takes a source object and a value and returns nothing, matching GetHandler's
 * source argument.
 */
namespace Optima.Common.Proxy
{
	public delegate void SetHandler(object source, object value);
}
