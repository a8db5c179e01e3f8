namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter okna logowania do usług Dalnerix Cloud (014 SSOLoginView); widok korzysta tylko z jego kontekstu.
    /// </summary>
    public class SSOLoginPresenter : Presenter<ISSOLoginView>
    {
        public SSOLoginPresenter(ISSOLoginView view)
            : base(view)
        {
        }
    }
}
