/*
 * Delegate type for a callback that takes no parameters and returns nothing.
 */
namespace Optima.Common.View.Presenters.Delegacje
{
	public delegate void CreateListazalacznikowDataSourceDelegate();
}
