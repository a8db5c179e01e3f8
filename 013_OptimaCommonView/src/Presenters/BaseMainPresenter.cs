/*
 * Main-window presenter base that, once closed, tells its view that settings changed, after the
 * base close handling runs.
 */
namespace Optima.Common.View.Presenters
{
  using MainViewInterfaces;

  public class BaseMainPresenter<T> : Presenter<T>, IPresenterForLogin where T : IBaseMainView
  {
    public BaseMainPresenter(T view)
      : base(view)
    { }

    protected override void OnClosed()
    {
      base.OnClosed();

      View.OnSettingsChanged();
    }

    public virtual void InitApplication()
    { }

  }
}
