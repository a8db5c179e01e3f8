/*
 * Binds an IKSeFCerificateOfflineView to its ComplexPresenter base and adds no behaviour beyond
 * passing the view through.
 */
using Optima.Common.View.KSeF;


namespace Optima.Common.View.Presenters.KSeF
{
    public class KSeFCerificateOfflinePresenter : ComplexPresenter<IKSeFCerificateOfflineView>
    {
        public KSeFCerificateOfflinePresenter(IKSeFCerificateOfflineView view)
            : base(view)
        {
        }
    }
}
