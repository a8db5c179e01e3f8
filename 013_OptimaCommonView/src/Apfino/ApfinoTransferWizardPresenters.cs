// The Apfino transfer wizards' presenters (014 ApfinoCounterpartiesWizardView, ApfinoInvoicesWizardView, ApfinoPaymentsWizardView): each hands the
// selected records to the portal through ApfinoOptimaWrapper and gives the number transferred; noAuth tells the wizard
// that the company may not use the portal (accounting office on the client's database).
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View.Presenters
{
    public class ApfinoCounterpartiesWizardPresenter : Presenter<IApfinoWizardView>
    {
        private readonly ApfinoOptimaWrapper apfinoOptimaWrapper;

        public ApfinoCounterpartiesWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(view)
        {
            apfinoOptimaWrapper = _apfinoOptimaWrapper;
        }

        public int TransferCounterparties(int[] _kontrahenciIDs, ref bool _noAuth)
        {
            int transferred = apfinoOptimaWrapper.TransferCounterparties(_kontrahenciIDs, out bool noAuth);
            _noAuth = noAuth;
            return transferred;
        }
    }

    public class ApfinoPaymentsWizardPresenter : Presenter<IApfinoWizardView>
    {
        private readonly ApfinoOptimaWrapper apfinoOptimaWrapper;

        public ApfinoPaymentsWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(view)
        {
            apfinoOptimaWrapper = _apfinoOptimaWrapper;
        }

        public int TransferPayments(int[] _zdarzeniaKBIDs, ref bool _noAuth)
        {
            int transferred = apfinoOptimaWrapper.TransferPayments(_zdarzeniaKBIDs, out bool noAuth);
            _noAuth = noAuth;
            return transferred;
        }

        /// <summary>The payment links of the documents' payments (pay now / pay later).</summary>
        public int GetPaymentsLinks(int[] _dokumentyHaMagIDs, bool _calledFromSerialOperationsOnFALista, ref bool _noAuth)
        {
            int received = apfinoOptimaWrapper.GetDocumentsHaMagPaymentsLinks(_dokumentyHaMagIDs, _calledFromSerialOperationsOnFALista, out bool noAuth);
            _noAuth = noAuth;
            return received;
        }
    }

    public class ApfinoInvoicesWizardPresenter : Presenter<IApfinoWizardView>
    {
        private readonly ApfinoOptimaWrapper apfinoOptimaWrapper;

        public ApfinoInvoicesWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(view)
        {
            apfinoOptimaWrapper = _apfinoOptimaWrapper;
        }

        public int TransferInvoices(int[] _dokumentyHaMagIDs, ref bool _noAuth)
        {
            int transferred = apfinoOptimaWrapper.TransferInvoices(_dokumentyHaMagIDs, out bool noAuth);
            _noAuth = noAuth;
            return transferred;
        }
    }
}
