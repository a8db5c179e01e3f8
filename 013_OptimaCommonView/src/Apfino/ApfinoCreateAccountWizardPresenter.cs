// The Apfino create-account wizards' presenter (014 Apfino{Ais,Aml,CounterpartiesVerification,Debtcollection,Invoices}
// CreateAccountWizardView): each registration step is one portal call of ApfinoOptimaWrapper (consents, registration
// data, the e-mail code, its confirmation giving the exchange key). A ref flag the wrapper sets is ORed into the view's.
using ApfinoService.Model;
using log4net;
using Optima.Common.Logic.Apfino;

namespace Optima.Common.View.Presenters
{
    public class ApfinoCreateAccountWizardPresenter : ApfinoSimpleWizardBasePresenter
    {
        public ApfinoCreateAccountWizardPresenter(IApfinoWizardView view, ApfinoOptimaWrapper _apfinoOptimaWrapper, ILog logger)
            : base(view, _apfinoOptimaWrapper, logger)
        {
        }

        /// <summary>
        /// The consents and registration types of the wizard's service (the wrapper's names for it: AIS, AML, counterparty
        /// verification, invoice transfer, debt collection); wasCalledByUser: the portal timed out.
        /// </summary>
        public RegistrationConsentsResponse GetRegistrationBasicData(ActionType type, ref bool wasCalledByUser)
        {
            ActionType service = type == ActionType.AISCreate ? ActionType.AIS
                : type == ActionType.Onboarding ? ActionType.AML
                : type == ActionType.ApfinoRegistrationAskForMailCode ? ActionType.VerifyCounterparties
                : type == ActionType.ctRegistrationBasicData ? ActionType.TransferInvoices : type;
            RegistrationConsentsResponse response = apfinoOptimaWrapper.GetRegistrationConsents(service, out bool timeout, true);
            wasCalledByUser |= timeout;
            return response;
        }

        /// <summary>wasCalledByUser: the portal refused the data; responseOk: it timed out.</summary>
        public void SendRegistrationData(string applicationId, string regTypeSelected, UserData userData, string[] consentsSelected,
            ref bool wasCalledByUser, ref bool responseOk)
        {
            apfinoOptimaWrapper.SendRegistrationData(applicationId, regTypeSelected, userData, consentsSelected, out bool invalidData, out bool timeout, true);
            wasCalledByUser |= invalidData;
            responseOk |= timeout;
        }

        /// <summary>Asks for the e-mail code; the portal's answer carries no text the title could show (empty).</summary>
        public string AskForRegistrationCode(string applicationId, ref bool wasCalledByUser)
        {
            apfinoOptimaWrapper.AskForRegistrationCode(applicationId, null, out bool timeout, true);
            wasCalledByUser |= timeout;
            return string.Empty;
        }

        /// <summary>
        /// The typed code gives the exchange key, which gives the company's portal credentials (stored as a typed key
        /// is). registrationCodeAccepted: the portal refused the code; wasCalledByUser: it timed out.
        /// </summary>
        public string AcceptRegistrationCodeAndGetExchangeKey(string applicationId, string registrationCode, ref bool registrationCodeAccepted, ref bool wasCalledByUser)
        {
            string key = apfinoOptimaWrapper.ConfirmRegistrationCode(applicationId, registrationCode, out bool invalidCode, out bool timeout, true);
            registrationCodeAccepted |= invalidCode;
            wasCalledByUser |= timeout;
            if (!string.IsNullOrEmpty(key))
            {
                apfinoOptimaWrapper.GetSecretAndClientID(key);
                apfinoOptimaWrapper.SaveCurrentSecretAndClientIDInDatabase();
            }
            return key;
        }

        public Consent[] GetRegistrationDebtcollectionConsents(string applicationId, ref bool timeout)
        {
            Consent[] consents = apfinoOptimaWrapper.GetRegistrationDebtcollectionConsents(applicationId, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
            return consents;
        }

        public void SendRegistrationDebtcollectionData(string applicationId, string phone, string[] consents, ref bool timeout)
        {
            apfinoOptimaWrapper.SendRegistrationDebtcollectionData(applicationId, phone, consents, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
        }

        public void SendRegistrationDebtcollectionData(string applicationId, string phone, string[] consents, CDNHlmn.DokumentHaMag dokumentHaMag, ref bool timeout)
        {
            apfinoOptimaWrapper.SendRegistrationDebtcollectionData(applicationId, phone, consents, dokumentHaMag, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
        }

        public void SendRegistrationDebtcollectionData(string applicationId, string phone, string[] consents, int[] dokumentyHaMagIDs, ref bool timeout)
        {
            apfinoOptimaWrapper.SendRegistrationDebtcollectionData(applicationId, phone, consents, dokumentyHaMagIDs, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
        }

        public void SendRegistrationInvoicesData(string applicationId, ref bool timeout)
        {
            apfinoOptimaWrapper.SendRegistrationInvoicesData(applicationId, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
        }

        public void SendRegistrationInvoicesData(string applicationId, int[] dokumentyHaMagIDs, ref bool timeout)
        {
            apfinoOptimaWrapper.SendRegistrationInvoicesData(applicationId, dokumentyHaMagIDs, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
        }

        public void SendRegistrationInvoiceData(string applicationId, CDNHlmn.DokumentHaMag dokumentHaMag, ref bool timeout)
        {
            apfinoOptimaWrapper.SendRegistrationInvoiceData(applicationId, dokumentHaMag, out bool timeoutOccurred, true);
            timeout |= timeoutOccurred;
        }

        /// <summary>The invoices sent with the registration are marked as held by Apfino (TrN_ApfinoStatSync).</summary>
        public void SaveInvoicesTrNStatusTransferred(CDNHlmn.DokumentHaMag dokumentHaMag)
        {
            SaveInvoicesTrNStatusTransferred(new[] { ((CDNHlmn.IDokumentHaMag)dokumentHaMag).ID });
        }

        public void SaveInvoicesTrNStatusTransferred(int[] dokumentyHaMagIDs)
        {
            apfinoOptimaWrapper.SaveInvoicesTrNStatus(dokumentyHaMagIDs, ActionType.TransferInvoices, (int)ApfinoSynchronizationResult.SYNCHRONIZED);
        }
    }
}
