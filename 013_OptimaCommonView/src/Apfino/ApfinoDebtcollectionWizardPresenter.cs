// The debt-collection wizard (014 ApfinoDebtcollectionWizardView): a case for one invoice or for the invoices of one
// counterparty. Each step hands the work to ApfinoOptimaWrapper (account/contract state, case conditions, the case).
using System;
using System.Collections.Generic;
using System.Linq;
using ApfinoService.Model;
using log4net;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// What the wizard's conditions page gives the case: the terms' id when they are accepted, the ids of the ticked
    /// consents (the first three, as the page shows them), the comment and the customer's contact.
    /// </summary>
    public class GoCaseParameters
    {
        public readonly string Terms;
        public readonly string[] Consents;
        public readonly string Comment, Email, Phone;

        public GoCaseParameters(ApfinoTerm _term, bool _termChecked, List<ApfinoConsent> _consents, bool _consent1Checked, bool _consent2Checked,
            bool _consent3Checked, string _comment, string _email, string _phone)
        {
            Terms = _term != null && _termChecked ? _term.id : null;
            bool[] ticked = { _consent1Checked, _consent2Checked, _consent3Checked };
            Consents = _consents?.Take(ticked.Length).Where((c, i) => ticked[i]).Select(c => c.id).ToArray();
            Comment = _comment;
            Email = _email;
            Phone = _phone;
        }
    }

    public class ApfinoDebtcollectionWizardPresenter : ApfinoSimpleWizardBasePresenter
    {
        public ApfinoDebtcollectionWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
        }

        /// <summary>As the factoring wizard's check, on the portal's debt-collection state.</summary>
        public void CheckAccountAndContractAndAuth(ActionType _actionType, string _exchangeKey, out bool _accountIsOK, out bool _contractIsOK, out bool _noAuth)
        {
            _accountIsOK = _contractIsOK = _noAuth = false;
            try
            {
                if (!CheckExchangeKey(_exchangeKey))
                    return;
                ApfinoService.Wrapper.Model.ApfinoServiceState state = apfinoOptimaWrapper.GetDebtcollectionServiceState(false);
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

        public CaseConditionsResponse GetCaseConditions(CDNHlmn.DokumentHaMag _dokumentHaMag, ref ApfinoDebtcollectionAdditionalData _additionalData,
            ref ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            return apfinoOptimaWrapper.GetCaseConditions(_dokumentHaMag, out _additionalData, out _apfinoInvoiceOperationStatus, true);
        }

        public CaseConditionsResponse GetCaseConditions(int[] _dokumentyHaMagIDs, ref Invoice[] _invoices, ref ApfinoDebtcollectionAdditionalData _additionalData,
            ref ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            return apfinoOptimaWrapper.GetCaseConditions(_dokumentyHaMagIDs, out _invoices, out _additionalData, out _apfinoInvoiceOperationStatus, true);
        }

        /// <summary>A required consent starts unticked: the operator ticks it himself.</summary>
        public bool NotRequiredConsentShouldBeChecked(ApfinoConsent _consent)
        {
            return !_consent.required;
        }

        public bool GoCase(CDNHlmn.DokumentHaMag _dokumentHaMag, GoCaseParameters _parameters, ref ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            return apfinoOptimaWrapper.GoCase(_dokumentHaMag, _parameters.Terms, _parameters.Consents, _parameters.Comment, _parameters.Email, _parameters.Phone,
                out _apfinoInvoiceOperationStatus, true);
        }

        public void GoCase(int[] _dokumentyHaMagIDs, GoCaseParameters _parameters, ref ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus)
        {
            apfinoOptimaWrapper.GoCase(_dokumentyHaMagIDs, _parameters.Terms, _parameters.Consents, _parameters.Comment, _parameters.Email, _parameters.Phone,
                out _apfinoInvoiceOperationStatus, true);
        }
    }
}
