/*
 * Presenter contract that adds an InitApplication step to the base IPresenter members.
 */
using Optima.Common.View.Presenters;

namespace Optima.Common.View.MainViewInterfaces
{
    public interface IPresenterForLogin : IPresenter
    {
        void InitApplication();
    }
}
