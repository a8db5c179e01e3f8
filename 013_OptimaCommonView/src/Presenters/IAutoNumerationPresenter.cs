/*
 * Single-method contract asking the presenter to refresh its numeration.
 */
namespace Optima.Common.View.Presenters
{
    public interface IAutoNumerationPresenter
    {
        void RefreshNumeration();
    }
}
