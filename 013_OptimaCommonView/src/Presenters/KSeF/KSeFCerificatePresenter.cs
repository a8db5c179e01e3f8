/*
 * Binds an IKSeFCerificateView to its ComplexPresenter base and adds no behaviour beyond passing
 * the view through.
 */
using Optima.Common.View.KSeF;
namespace Optima.Common.View.Presenters.KSeF
{
    public class KSeFCerificatePresenter : ComplexPresenter<IKSeFCerificateView>
    {
        public KSeFCerificatePresenter(IKSeFCerificateView view)
            : base(view)
        {
        }
    }
}
