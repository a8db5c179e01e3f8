/*
 * Binds an IKSeFCerificatePasswordView to its ComplexPresenter base and adds no behaviour beyond
 * passing the view through.
 */
using Optima.Common.View.KSeF;
namespace Optima.Common.View.Presenters.KSeF
{
    public class KSeFCerificatePasswordPresenter : ComplexPresenter<IKSeFCerificatePasswordView>
    {
        public KSeFCerificatePasswordPresenter(IKSeFCerificatePasswordView view)
            : base(view)
        {
        }
    }
}
