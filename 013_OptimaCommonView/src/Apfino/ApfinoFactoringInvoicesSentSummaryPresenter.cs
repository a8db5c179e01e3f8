// The Apfino factoring summary of the invoices sent (014 ApfinoFactoringInvoicesSentSummaryView): the view fills its
// list itself and opens the factoring and help pages through the presenter's context.
namespace Optima.Common.View
{
    public interface IApfinoFactoringInvoicesSentSummaryView : IView
    {
    }
}

namespace Optima.Common.View.Presenters
{
    public class ApfinoFactoringInvoicesSentSummaryPresenter : Presenter<IApfinoFactoringInvoicesSentSummaryView>
    {
        public ApfinoFactoringInvoicesSentSummaryPresenter(IApfinoFactoringInvoicesSentSummaryView view)
            : base(view)
        {
        }
    }
}
