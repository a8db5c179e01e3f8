/*
 * Binds an IKSeFAuthenticationMethodView to its ComplexPresenter base and adds no behaviour beyond
 * passing the view to the base.
 */
using Optima.Common.View.KSeF;

namespace Optima.Common.View.Presenters.KSeF
{
    public class KSeFAuthenticationMethodPresenter : ComplexPresenter<IKSeFAuthenticationMethodView>
    {
        public KSeFAuthenticationMethodPresenter(IKSeFAuthenticationMethodView view)
            : base(view)
        {
        }
    }
}
