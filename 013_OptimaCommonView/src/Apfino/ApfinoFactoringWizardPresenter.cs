// The factoring wizard (014 ApfinoFactoringWizardView): funding of one invoice through the portal. Each step hands the
// work to ApfinoOptimaWrapper (account/contract state, funding conditions, funding, the invoice's counterparty).
using System;
using ApfinoService.Model;
using log4net;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View.Presenters
{
    public class ApfinoFactoringWizardPresenter : ApfinoSimpleWizardBasePresenter
    {
        public ApfinoFactoringWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
        }

        /// <summary>The company's factoring vendor (configuration ApfinoFaktTypDostawcy).</summary>
        public FactoringVendorType GetFactoringVendorType()
        {
            return apfinoOptimaWrapper.FactoringVendorType;
        }

        /// <summary>
        /// A typed key is checked first (a refused key: no account). Then the portal's factoring state gives the account and
        /// the contract; _noAuth is set when the accounting office works on the client's database without the client's
        /// authorisation (the wizard's "no authorisation" page). A failed call is handled as the wrapper's errors are
        /// (message, log) and leaves all three false.
        /// </summary>
        public void CheckAccountAndContractAndAuth(ActionType _actionType, string _exchangeKey, out bool _accountIsOK, out bool _contractIsOK, out bool _noAuth)
        {
            _accountIsOK = _contractIsOK = _noAuth = false;
            try
            {
                if (!CheckExchangeKey(_exchangeKey))
                    return;
                ApfinoService.Wrapper.Model.ApfinoServiceState state = apfinoOptimaWrapper.GetFactoringServiceState(false);
                _accountIsOK = state != null && state.accountExists;
                _contractIsOK = state != null && state.contractExists;
                _noAuth = _accountIsOK && NoAccountingOfficeAuthorization;
            }
            catch (Exception ex)
            {
                log.Error(_actionType + ": account and contract check failed.", ex);
                ApfinoOptimaWrapper.HandleApfinoException(ex, Context);
                _accountIsOK = _contractIsOK = _noAuth = false;
            }
        }

        public FundingConditionsResponse GetFundingConditions(CDNHlmn.DokumentHaMag _dokumentHaMag, ref ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus,
            ref string _pdfFile, ref string _fileId, bool _showWaitWindow)
        {
            return apfinoOptimaWrapper.GetFundingConditions(_dokumentHaMag, out _apfinoInvoiceOperationStatus, out _pdfFile, out _fileId, _showWaitWindow);
        }

        public bool FundInvoice(CDNHlmn.DokumentHaMag _dokumentHaMag, decimal _fundingAmount, string _fileId, ref ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, bool _showWaitWindow)
        {
            return apfinoOptimaWrapper.FundInvoice(_dokumentHaMag, _fundingAmount, _fileId, out _apfinoInvoiceOperationStatus, _showWaitWindow);
        }

        /// <summary>The invoice's counterparty is sent to the portal before funding; _noAuth as the transfer wizards.</summary>
        public bool TransferCounterparty(CDNHeal.Kontrahent _kontrahent, ref bool _noAuth)
        {
            bool transferred = apfinoOptimaWrapper.TransferCounterparty(_kontrahent, out bool noAuth);
            _noAuth = noAuth;
            return transferred;
        }
    }
}
