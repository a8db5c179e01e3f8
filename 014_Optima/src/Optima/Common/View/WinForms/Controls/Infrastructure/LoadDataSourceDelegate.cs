/*
 * Callback that produces a data source object on demand, as LazyBind takes it.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public delegate object LoadDataSourceDelegate();
}
