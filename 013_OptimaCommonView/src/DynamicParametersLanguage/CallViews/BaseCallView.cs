/*
 * Base for call views that keep one attached view. Attaching a new view disposes the previous one,
 * and attaching null simply releases it.
 */
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.CallViews
{
    public abstract class BaseCallView : CallView, ICallView
    {
        private IView _attatchedView;

        public abstract ViewId ViewId { get; }

        protected BaseCallView(string param1, string param2, string param3)
            : base(param1, param2, param3)
        {
        }

        public IView View => _attatchedView;

        public void AttatchView(IView view)
        {
            _attatchedView?.Dispose();
            _attatchedView = view;
        }
    }
}
