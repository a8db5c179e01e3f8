/*
 * Delegate that maps any object value to a string.
 */
namespace Optima.Common.View.Lookups
{
	public delegate string GetDescriptionDelegate(object value);
}
