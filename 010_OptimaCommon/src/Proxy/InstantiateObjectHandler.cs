/*
 * Delegate type with no parameters that returns an object.
 */
namespace Optima.Common.Proxy
{
	public delegate object InstantiateObjectHandler();
}
