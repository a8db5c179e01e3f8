// The Apfino simple wizards' common presenter (014 ApfinoSimpleWizardBaseView: transfer of counterparties, invoices,
// payments): the exchange key that gives the company's portal credentials.
using System;
using log4net;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View.Presenters
{
    public class ApfinoSimpleWizardBasePresenter : Presenter<IView>
    {
        protected readonly ApfinoOptimaWrapper apfinoOptimaWrapper;
        protected readonly ILog log;

        public ApfinoSimpleWizardBasePresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog _log)
            : base(view)
        {
            apfinoOptimaWrapper = _apfinoOptimaWrapper;
            log = _log;
        }

        /// <summary>The company holds no portal credentials (no exchange key was accepted).</summary>
        public bool ExchangeKeyIsEmpty
        {
            get { return !apfinoOptimaWrapper.ExchangeKeyFilled(); }
        }

        /// <summary>
        /// An empty key checks the credentials already held; a typed key is verified by the portal, which gives the
        /// secret and client ID, and these are stored for the company. A failed check is handled as the wrapper's
        /// errors are (message, log) and gives false.
        /// </summary>
        /// <summary>
        /// The accounting office works on the client's database without the client's authorisation of the data exchange.
        /// </summary>
        protected bool NoAccountingOfficeAuthorization =>
            apfinoOptimaWrapper.IsAccountingOfficeOnClientDB && !apfinoOptimaWrapper.ClientAuthorizedDataExchangeWithAccountingOffice();

        public bool CheckExchangeKey(string _exchangeKey)
        {
            try
            {
                if (!string.IsNullOrEmpty(_exchangeKey))
                {
                    apfinoOptimaWrapper.GetSecretAndClientID(_exchangeKey);
                    if (!apfinoOptimaWrapper.ExchangeKeyFilled())
                        return false;
                    apfinoOptimaWrapper.SaveCurrentSecretAndClientIDInDatabase();
                    return true;
                }
                return apfinoOptimaWrapper.ExchangeKeyFilled();
            }
            catch (Exception ex)
            {
                log.Error("Exchange key check failed.", ex);
                ApfinoOptimaWrapper.HandleApfinoException(ex, Context);
                return false;
            }
        }
    }
}
