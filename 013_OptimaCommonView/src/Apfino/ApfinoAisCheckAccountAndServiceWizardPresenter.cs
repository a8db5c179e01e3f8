// The AIS (account information service) check wizard (014 ApfinoAisCheckAccountAndServiceWizardView): with the stored or a
// typed exchange key it asks the portal, through ApfinoOptimaWrapper, whether the account exists and its AIS contract is
// active, for one side of the client-to-accounting-office link.
using System;
using log4net;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View
{
    public interface IApfinoAisCheckAccountAndServiceWizardView : IApfinoWizardView
    {
    }
}

namespace Optima.Common.View.Presenters
{
    public class ApfinoAisCheckAccountAndServiceWizardPresenter : ApfinoSimpleWizardBasePresenter
    {
        public ApfinoAisCheckAccountAndServiceWizardPresenter(IApfinoAisCheckAccountAndServiceWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view, _apfinoOptimaWrapper, _log)
        {
        }

        /// <summary>
        /// _accountExists / _contractIsActive of the given side: the link's begin side is the client company, its end side
        /// the accounting office (the wizard checks the end side first on the client's database, as the office's account).
        /// A failed call is logged and rethrown (the wizard shows its error page).
        /// </summary>
        public void CheckAisState(bool _showWaitWindow, AisResponseSource _source, ref bool _accountExists, ref bool _contractIsActive)
        {
            AisResponseSource source = _source == AisResponseSource.AisLinkEnd ? AisResponseSource.Accountants
                : _source == AisResponseSource.AisLinkBegin ? AisResponseSource.Company : _source;
            try
            {
                apfinoOptimaWrapper.GetAisServiceState(_showWaitWindow, false, source, out _accountExists, out _contractIsActive);
            }
            catch (Exception ex)
            {
                log.Error("AIS state check failed.", ex);
                throw;
            }
        }

        /// <summary>
        /// A typed key is checked first (_keyAccepted); only an accepted key goes on to the AIS state of the given side.
        /// </summary>
        public void CheckExchangeKeyAndAisState(string _exchangeKey, bool _showWaitWindow, AisResponseSource _source,
            ref bool _keyAccepted, ref bool _accountExists, ref bool _contractIsActive)
        {
            _keyAccepted = CheckExchangeKey(_exchangeKey);
            if (_keyAccepted)
                CheckAisState(_showWaitWindow, _source, ref _accountExists, ref _contractIsActive);
        }

    }
}
