/*
 * Callback receiving a key object when an operation finishes.
 */
namespace Optima.Common.View.Presenters.Lookups
{
	public delegate void KHOnOperationFinishedDelegate(object AKey);
}
