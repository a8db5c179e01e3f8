/*
 * Filterable view with a read-write flag for showing inactive items.
 */
namespace Optima.Common.View
{
    public interface IInactiveItemsView : IFilterableView
    {
        bool ShowInactiveItems { get; set; }
    }
}
