/*
 * Base list presenter contract: maps a list item to its key object.
 */
namespace Optima.Common.View.Presenters
{
    public interface IListPresenterBase : IPresenter
    {
        object GetItemKey(object item);
    }
}
