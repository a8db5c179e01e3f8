// The Apfino "payment links: no contract" notice (014 ApfinoPaymentsLinksNoContractView): the view only closes and opens
// the portal's sign-up and help pages through the presenter's context.
namespace Optima.Common.View
{
    public interface IApfinoPaymentsLinksNoContractView : IView
    {
    }
}

namespace Optima.Common.View.Presenters
{
    public class ApfinoPaymentsLinksNoContractPresenter : Presenter<IApfinoPaymentsLinksNoContractView>
    {
        public ApfinoPaymentsLinksNoContractPresenter(IApfinoPaymentsLinksNoContractView view)
            : base(view)
        {
        }
    }
}
