using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Optima.Common.DataAccess.Handel;
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.Apfino;
using Optima.Common.Logic.Messages;
using Optima.Common.View.WinForms.ViewResources;
using CDNBase;
using CDNHeal;
using CDNHlmn;
using log4net;

namespace Optima.Common.View.WinForms.Apfino
{
    public class ApfinoOptimaFlow
    {
        #region Variables

        /// <summary>
        /// Logger dla klasy ApfinoOptimaFlow
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(ApfinoOptimaFlow));

        /// <summary>
        /// Kon tekst optimowy
        /// </summary>
        private OptimaContext optimaContext = null;

        /// <summary>
        /// Kontekst widoków
        /// </summary>
        private ViewContext viewContext = null;

        /// <summary>
        /// Wrapper usług apfino, który zawiera informacje na temat dane konta optimowego dostępu do usług apfino
        /// </summary>
        public ApfinoOptimaWrapper apfinoOptimaWrapper = null;

        /// <summary>
        /// Czy nie ma dokumentów do wysłania
        /// </summary>
        public bool NoInvoicesToSend;

        /// <summary>
        /// Czy utworzenie konta zakończyło się niepowodzeniem lub zostało anulowane
        /// </summary>
        public bool FailedOrCancelledCreatingAccount;

        /// <summary>
        /// Czy wystąpił błąd podczas wysyłania faktur
        /// </summary>
        public bool ErrorOccurredWhileSendingInvoices;

        /// <summary>
        /// Lista identyfikatorów dokumentów handlowych
        /// </summary>
        private int[] dokumentyHaMagIDs = null;
        #endregion Variables

        #region Constructors

        /// <summary>
        /// Konstruktor ApfinoOptimaFlow
        /// </summary>
        /// <param name="_optimaContext">Kon tekst optimowy</param>
        /// <param name="_viewContext">Kontekst widoków</param>
        /// <param name="_mockAccountType">Rodzaj atrapy środowiska Apfino</param>
        public ApfinoOptimaFlow(OptimaContext _optimaContext, ViewContext _viewContext, ApfinoOptimaWrapper.MockAccountType _mockAccountType = ApfinoOptimaWrapper.MockAccountType.RealWork)
        {
            optimaContext = _optimaContext;
            viewContext = _viewContext;

            NoInvoicesToSend = false;
            FailedOrCancelledCreatingAccount = false;
            ErrorOccurredWhileSendingInvoices = false;

            apfinoOptimaWrapper = new ApfinoOptimaWrapper(optimaContext, _mockAccountType);
        }
        #endregion Constructors

        #region Counterparty

        #region TransferCounterparty
        /// <summary>
        /// Przekazuje dane kontrahenta do Apfino
        /// </summary>
        /// <returns>true jeżeli kontrahent został przekazany i false w przeciwnym wypadku</returns>
        public bool TransferCounterparty(Kontrahent _kontrahent)
        {
            ValidateActionGeneralConditions(ActionType.TransferCounterparty);
            if (!ApfinoOptimaWrapper.IsCounterpartyToAct(_kontrahent, optimaContext, ActionType.TransferCounterparty))
                throw new OptimaMessageException(OptimaMessageId.Apfino_Nie_wszystkie_kontrahenci_do_wykonania);
            //Przechowuje informację o tym czy obiekt jest dodany przed wywołaniem metody poza kontekstem Kont_KntID
            int temapApfinoSt = ((IKontrahent)_kontrahent).ApfinoStatSync;
            //Przekazanie obiektu
            bool transferSuccess, isNewCompany = false;
            // The wrapper may set ApfinoStatSync on the object. The value taken before the call
            // tells whether the object is new and must be saved here.
            transferSuccess = this.apfinoOptimaWrapper.TransferCounterparty(_kontrahent, out isNewCompany);
            //Jeżeli kontrahent został prawidłowo przekazany i nie był wcześniej przekazany (przekazywanie poza kontekstem Kont_KntID) to zapisanie obiektu z zaktualizowaną wartością kolumny Knt_ApfinoStatSync
            if (transferSuccess && ((IKontrahent)_kontrahent).ApfinoStatSync != temapApfinoSt)
            {
                TransferSuccessUpdateKontrahent(_kontrahent);
            }
            return transferSuccess;
        }
        #endregion TransferCounterparty

        #region TransferCounterparties
        /// <summary>
        /// Dokonuje masowego przekazania kontrahentów
        /// </summary>
        /// <returns>liczba przekazanych kontrahentów</returns>
        public int TransferCounterparties(int[] _kontrahenciIDs)
        {
            logger.Info("TransferCounterparties - start");

            ValidateActionGeneralConditions(ActionType.TransferCounterparty);
            if (_kontrahenciIDs.Length == 0)
                return 0;

            int ret = 0;
            using (ApfinoCounterpartiesWizardView wizardView = new ApfinoCounterpartiesWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(_kontrahenciIDs);
                if (!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();
                ret = wizardView.NumberOfSuccessfullyProcessedObjects;
            }
            return ret;
        }
        #endregion TransferCounterparties

        #region VerifyCounterparty
        /// <summary>
        /// Weryfikacja kontrahenta w Apfino (Rejestr Dłużników)
        /// </summary>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        public bool VerifyCounterparty(int _kntID)
        {
            logger.Info($"CounterpartyVerification {_kntID} - start");

            ValidateActionGeneralConditions(ActionType.VerifyCounterparty);
            ValidateCounterpartyToVerify(_kntID);

            return VerifyCounterparty(_kntID, false);
        }
        #endregion

        #region VerifyCounterparty
        /// <summary>
        /// Weryfikacja kontrahenta w Apfino (Rejestr Dłużników)
        /// </summary>
        /// <param name="_kntID">Kntid.</param>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        private bool VerifyCounterparty(int _kntID, bool _calledAfterAccountCreated)
        {
            bool verify = false;

            //Obsługa otwarcia okna weryfikacji
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoCounterpartiesVerificationCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoCounterpartiesVerificationCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.ShowDialog();
                    // In the single-counterparty path, verify takes the wizard result. The
                    // flag is set here only when the wizard failed and the recursion does not return first.
                    verify = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return VerifyCounterparty(_kntID, true);

                if (!verify)
                    FailedOrCancelledCreatingAccount = true;

                return verify;
            }

            #region Okno weryfikacji właściwe

            ApfinoCounterpartyVerificationWizardView _view = new ApfinoCounterpartyVerificationWizardView(viewContext);
            try
            {
                // The wizard is initialised inside the wait window because initialisation calls
                // the service.
                optimaContext.LogManager.StartOpenWait(ApfinoOptimaWrapper.ResourceString_TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () =>
                {
                    _view.WizardMode = ApfinoCounterpartyVerificationMode.Verification;
                    _view.InitializeWizardBeforeOpeningWindow(apfinoOptimaWrapper, _kntID, true);
                });

                _view.ShowDialog();

                // Success here means the wizard changed data in the database, not that the
                // counterparty passed.
                verify = _view.DBDataChanged;
            }
            finally
            {
                _view?.Dispose();
            }
            #endregion Okno weryfikacji właściwe

            return verify;
        }
        #endregion VerifyCounterparty

        #region GetCounterpartyVerificationReportUrl
        /// <summary>
        /// Pobranie adresu raportu weryfikacji kontrahenta w Apfino (Rejestr Dłużników)
        /// </summary>
        /// <returns>url raportu weryfikacji kontrahenta</returns>
        public string GetCounterpartyVerificationReportUrl(int _kntID)
        {
            logger.Info($"GetCounterpartyVerificationReportUrl {_kntID} - start");

            ValidateActionGeneralConditions(ActionType.GetCounterpartyVerificationReportUrl);
            ValidateCounterpartyToVerify(_kntID);

            return GetCounterpartyVerificationReportUrl(_kntID, false);
        }
        #endregion GetCounterpartyVerificationReportUrl

        #region GetCounterpartyVerificationReportUrl
        /// <summary>
        /// Pobranie adresu raportu weryfikacji kontrahenta w Apfino (Rejestr Dłużników)
        /// </summary>
        /// <param name="_kntID">identyfikator kontrahenta</param>
        /// <param name="_calledAfterAccountCreated">określa czy jest ponowne wywołanie metody po utworzeniu konta</param>
        /// <returns>url raportu weryfikacji kontrahenta</returns>
        private string GetCounterpartyVerificationReportUrl(int _kntID, bool _calledAfterAccountCreated)
        {
            string reportUrl = null;
            bool calledAfterCreateAccountRequest = false;

            //Obsługa otwarcia okna weryfikacji
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoCounterpartiesVerificationCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoCounterpartiesVerificationCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.ShowDialog();
                    // calledAfterCreateAccountRequest is always true once the wizard has run, so
                    // FailedOrCancelledCreatingAccount is never set on this path.
                    calledAfterCreateAccountRequest = true;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return GetCounterpartyVerificationReportUrl(_kntID, true);

                if (!calledAfterCreateAccountRequest)
                    FailedOrCancelledCreatingAccount = true;

                return null;
            }

            #region Okno z raportem weryfikacji właściwe

            ApfinoCounterpartyVerificationWizardView _view = new ApfinoCounterpartyVerificationWizardView(viewContext);
            try
            {
                optimaContext.LogManager.StartOpenWait(ApfinoOptimaWrapper.ResourceString_TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () =>
                {
                    _view.WizardMode = ApfinoCounterpartyVerificationMode.GetVerificationReport;
                    _view.InitializeWizardBeforeOpeningWindow(apfinoOptimaWrapper, _kntID, true);
                });

                //if it was not opened due to errors don't show it
                if(string.IsNullOrEmpty(_view.ReportUrl) && _view.StartPage != null)
                    _view.ShowDialog();

                reportUrl = _view.ReportUrl;
            }
            finally
            {
                _view?.Dispose();
            }
            #endregion Okno z raportem weryfikacji właściwe

            return reportUrl;
        }
        #endregion GetCounterpartyVerificationReportUrl

        #region VerifyCounterparties
        /// <summary>
        /// Dokonuje masowej weryfikacji kontrahentów w Apfino (Rejestr Dłużników)
        /// </summary>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        public bool VerifyCounterparties(int[] _kontrahenciIDs)
        {
            logger.Info("CounterpartiesVerification - start");

            ValidateActionGeneralConditions(ActionType.VerifyCounterparty);

            return VerifyCounterparties(_kontrahenciIDs, false);
        }
        #endregion

        #region VerifyCounterparties
        /// <summary>
        /// Dokonuje masowej weryfikacji kontrahentów w Apfino (Rejestr Dłużników)
        /// </summary>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        private bool VerifyCounterparties(int[] _kontrahenciIDs, bool _calledAfterAccountCreated)
        {
            bool verify = false;

            //Otwarcie okna weryfikacji
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoCounterpartiesVerificationCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoCounterpartiesVerificationCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.ShowDialog();
                    verify = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return VerifyCounterparties(_kontrahenciIDs, true);

                if (!verify)
                    FailedOrCancelledCreatingAccount = true;

                return verify;
            }

            #region Okno weryfikacji właściwe

            using (ApfinoCounterpartiesVerificationWizardView wizardView = new ApfinoCounterpartiesVerificationWizardView(viewContext))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(apfinoOptimaWrapper, _kontrahenciIDs, true);
                if(wizardView.StartPage != null)
                    wizardView.ShowDialog();
                verify = wizardView.DBDataChanged;
            }
            #endregion Okno weryfikacji właściwe

            return verify;
        }
        #endregion VerifyCounterparties

        #region ValidateCounterpartyToVerify
        /// <summary>
        /// Waliduje kontrahenta do zweryfikowania
        /// </summary>
        /// <param name="_kntID">identyfikator kontrahenta</param>
        private void ValidateCounterpartyToVerify(int _kntID)
        {
            // The query returns IsNull'd strings, and Rows[0] assumes the counterparty ID exists.
            // A missing ID throws IndexOutOfRangeException.
            DataTable resultDataTable = this.optimaContext.Data.SqlUtils.GetSqlDataTable(
                "SELECT nip = IsNull(Knt_Nip, ''), nipKK = IsNull(Knt_NipKraj, '') " +
                $"FROM cdn.Kontrahenci WHERE Knt_KntID = {_kntID}", false);

            string nip = Convert.ToString(resultDataTable.Rows[0]["nip"]);
            string nipKK = Convert.ToString(resultDataTable.Rows[0]["nipKK"]);

            //Weryfikacja nie może być wykonana dla kontrahenta bez wypełnionego NIP, jak również kraj innu niż PL
            if (string.IsNullOrEmpty(nip) || (!string.IsNullOrEmpty(nipKK) && nipKK.ToUpper() != "PL"))
            {
                throw new OptimaMessageException(OptimaMessageId.Apfino_KontrahentBezNIPLubNieZPolski);
            }
        }
        #endregion
        #endregion Counterparty

        #region AML

        #region AmlGetRiskAssessments
        /// <summary>
        /// Pobranie wyników KYC i KYB dla kontrahentów
        /// </summary>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        public bool AmlGetRiskAssessments(int[] _kontrahenciIDs)
        {
            logger.Info("AmlGetRiskAssessments - start");

            ValidateActionGeneralConditions(ActionType.AmlGetRiskAssessments);

            return AmlGetRiskAssessments(_kontrahenciIDs, false);
        }
        #endregion

        #region AmlGetRiskAssessments
        /// <summary>
        /// Pobranie wyników KYC i KYB dla kontrahentów
        /// </summary>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        private bool AmlGetRiskAssessments(int[] _kontrahenciIDs, bool _calledAfterAccountCreated)
        {
            bool verify = false;

            //Otwarcie okna weryfikacji
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoAmlCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoAmlCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.ShowDialog();
                    verify = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return AmlGetRiskAssessments(_kontrahenciIDs, true);

                if (!verify)
                    FailedOrCancelledCreatingAccount = true;

                return verify;
            }

            #region Okno właściwe

            using (ApfinoAmlGetRiskAssessmentsWizardView wizardView = new ApfinoAmlGetRiskAssessmentsWizardView(viewContext))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(apfinoOptimaWrapper, _kontrahenciIDs, true);
                if(wizardView.StartPage != null)
                    wizardView.ShowDialog();
                verify = wizardView.DBDataChanged;
            }
            #endregion Okno właściwe

            return verify;
        }
        #endregion
        #endregion

        #region AIS

        #region AisCheckAccountAndService
        /// <summary>
        /// Weryfikacja poprawności konta optimowego dostępu do usługi oraz samej usługi
        /// </summary>
        /// <param name="_accountCreated">określa czy w trakcie procesu utworzono konto optimowe dostępu do usługi apfino</param>
        /// <param name="_apfinoOptimaWrapper">aktualizowany wrapper usługi apfino</param>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        public bool AisCheckAccountAndService(out bool _accountCreated, out ApfinoOptimaWrapper _apfinoOptimaWrapper)
        {
            ValidateActionGeneralConditions(ActionType.AisCheckAccountAndService);
            _apfinoOptimaWrapper = apfinoOptimaWrapper;
            return AisCheckAccountAndService(false, out _accountCreated);
        }
        #endregion AisCheckAccountAndService

        #region AisCheckAccountAndService
        /// <summary>
        /// Weryfikacja poprawności konta optimowego dostępu do usługi oraz samej usługi
        /// </summary>
        /// <param name="_calledAfterAccountCreated">określa czy jest ponowne wywołanie metody po utworzeniu konta</param>
        /// <param name="_accountCreated">określa czy w trakcie procesu utworzono konto optimowe dostępu do usługi apfino</param>
        /// <returns>true jeżeli weryfikacja zakończyła się sukcesem i false w przeciwnym wypadku</returns>
        private bool AisCheckAccountAndService(bool _calledAfterAccountCreated, out bool _accountCreated)
        {
            bool success = false;
            _accountCreated = false;

            //Obsługa dodania konta optimowego dostępu do usługi, jeżeli jego nie ma
            if (string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret) && !_calledAfterAccountCreated)
            {
                bool hasKey = false;
                using (ApfinoAisCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoAisCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.ShowDialog();
                    success = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return AisCheckAccountAndService(true, out bool accountCreated);

                if (!success)
                    FailedOrCancelledCreatingAccount = true;

                _accountCreated = success;
                return success;
            }

            //Okno weryfikacji
            using (ApfinoAisCheckAccountAndServiceWizardView wizardView = new ApfinoAisCheckAccountAndServiceWizardView(viewContext))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(apfinoOptimaWrapper, true);
                if (!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();

                return wizardView.Success;
            }
        }
        #endregion AisCheckAccountAndService

        #endregion AIS

        #region Payments
        #region GetDocumentsHaMagPaymentsLinks
        /// <summary>
        /// Pobiera linki do płatności dla wskazanych dokumentów
        /// </summary>
        /// <param name="_dokumentyHaMagIDs">identyfikatory dokumentów</param>
        /// <param name="_calledFromSerialOperationsOnFALista">określa czy wywołanie pochodzi z operacji seryjnych na liście faktur</param>
        /// <param name="_silentMode">definiuje czy uruchomienie w trybie cichym</param>
        /// <returns>liczba przetworzonych dokumentów lub -1 przy braku umowy</returns>
        public int GetDocumentsHaMagPaymentsLinks(int[] _dokumentyHaMagIDs, bool _calledFromSerialOperationsOnFALista = false, bool _silentMode = false)
        {
            logger.Info("GetDocumentsPaymentsLinks - start");

            ValidateActionGeneralConditions(ActionType.GetDocumentsPaymentLink);

            if (_dokumentyHaMagIDs.Length == 0)
                return 0;

            int ret = 0;
            using (ApfinoPaymentsWizardView wizardView = new ApfinoPaymentsWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(_dokumentyHaMagIDs,
                    true, _silentMode, _calledFromSerialOperationsOnFALista);
                if (!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();
                // -1 tells the caller that payment links are unavailable because there is no
                // contract, as opposed to zero documents processed.
                ret = wizardView.PaymentsLinksNoContract ? -1 : wizardView.NumberOfSuccessfullyProcessedObjects;
            }
            return ret;
        }
        #endregion GetDocumentsHaMagPaymentsLinks

        #region TransferPayments
        /// <summary>
        /// Dokonuje masowego przekazania płatności do Apfino
        /// </summary>
        /// <param name="_silentMode">definiuje czy uruchomienie w trybie cichym</param>
        /// <returns>liczba przekazanych płatności</returns>
        public int TransferPayments(int[] _zdarzeniaKBIDs, bool _silentMode = false)
        {
            logger.Info("TransferPayments - start");

            ValidateActionGeneralConditions(ActionType.TransferPayments);

            if (_zdarzeniaKBIDs.Length == 0)
                return 0;

            int ret = 0;
            using (ApfinoPaymentsWizardView wizardView = new ApfinoPaymentsWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(_zdarzeniaKBIDs,
                    false, _silentMode, false);
                if(!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();
                ret = wizardView.NumberOfSuccessfullyProcessedObjects;
            }
            return ret;
        }
        #endregion TransferPayments
        #endregion

        #region Invoice

        #region Invoice - Transfer

        #region TransferInvoice
        /// <summary>
        /// Przekazanie faktury do Apfino
        /// </summary>
        /// <returns>true jeżeli faktura została przekazana i false w przeciwnym wypadku</returns>
        public bool TransferInvoice(DokumentHaMag _dokumentHaMag)
        {
            ResetResultFlags();
            ValidateActionGeneralConditions(ActionType.TransferInvoice);
            if (!ApfinoOptimaWrapper.IsInvoiceToAct(_dokumentHaMag, ActionType.TransferInvoice, optimaContext))
            {
                NoInvoicesToSend = true;
                throw new OptimaMessageException(OptimaMessageId.Apfino_Faktura_nie_dopuszczona_do_przekazania);
            }

            //Przechowuje informację o tym czy obiekt jest dodany przed wywołaniem metody poza kontekstem TrN_TrNID
            int temapApfinoSt = ((IDokumentHaMag)_dokumentHaMag).ApfinoStatSync;
            bool createInvoiceSuccess = CreateInvoice(_dokumentHaMag, false);
            return createInvoiceSuccess;
        }
        #endregion TransferInvoice

        #region CreateInvoice
        /// <summary>
        /// Odłużnej wywołanie Create Invoice ze względu na potrzebę dodania konta optimowego dostępu do usługi 
        /// </summary>
        /// <param name="_dokumentHaMag">fatkura do utworzenia (wysłania do ew. weryfikacji)</param>
        /// <param name="_calledAfterAccountCreated">określa czy jest ponowne wywołanie metody po utworzeniu konta</param>
        /// <returns>true jeżeli faktura została wysłana i false w przeciwnym wypadku</returns>
        private bool CreateInvoice(DokumentHaMag _dokumentHaMag, bool _calledAfterAccountCreated)
        {
            bool createInvoiceSuccess = false;
            //Obsługa dodania konta optimowego dostępu do usługi, jeżeli jego nie ma
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoInvoicesCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoInvoicesCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.DokumentHaMag = _dokumentHaMag;
                    createApfinoAccountWizard.ShowDialog();
                    createInvoiceSuccess = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return CreateInvoice(_dokumentHaMag, true);

                if (!createInvoiceSuccess)
                    FailedOrCancelledCreatingAccount = true;

                return createInvoiceSuccess;
            }

            using (ApfinoInvoicesWizardView wizardView = new ApfinoInvoicesWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(_dokumentHaMag);
                if (!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();
                // Success means at least one invoice was processed. The error flag is copied only
                // on failure.
                createInvoiceSuccess = wizardView.NumberOfSuccessfullyProcessedObjects != 0;
                if (!createInvoiceSuccess)
                    ErrorOccurredWhileSendingInvoices = wizardView.ErrorOccurredWhileSendingInvoices;
            }
            return createInvoiceSuccess;
        }
        #endregion CreateInvoice

        #region TransferAllInvoices
        /// <summary>
        /// Przekazywanie wszystkich faktur, które mają stan ApfinoStatSync = 4, ApfinoStatWind = 1, ApfinoStatFakt = 0
        /// </summary>
        public int TransferAllInvoices(bool _allowTransportPartOrEmpty = false, int[] _allReadyToTransportInvoicesIDs = null)
        {
            ResetResultFlags();
            ValidateActionGeneralConditions(ActionType.TransferInvoice);

            int[] allReadyToTransportInvoicesIDs;
            if (_allReadyToTransportInvoicesIDs != null)
                allReadyToTransportInvoicesIDs = _allReadyToTransportInvoicesIDs;
            else
                allReadyToTransportInvoicesIDs = GetAllReadyToTransportInvoicesIDs();

            // A null result means validation failed or no invoices qualify. Both cases return 0
            // without showing any message.
            if (allReadyToTransportInvoicesIDs == null) return 0;

            return this.TransferInvoices(allReadyToTransportInvoicesIDs, false, _allowTransportPartOrEmpty);
        }
        #endregion

        #region GetAllReadyToTransportInvoicesIDs
        /// <summary>
        /// Pobranie identyfikatorów wszystkich faktur, które mają stan ApfinoStatSync = 4, ApfinoStatWind = 1, ApfinoStatFakt = 0
        /// </summary>
        public int[] GetAllReadyToTransportInvoicesIDs()
        {
            // Validation errors are swallowed here, so callers only see null.
            try
            {
                ValidateActionGeneralConditions(ActionType.TransferInvoice);
            }
            catch (Exception)
            {
                return null;
            }
            
            int[] allReadyToTransportInvoicesIDs;
            List<int> allReadyToTransportInvoicesList = new List<int>();
            DataTable resultDataTable = this.optimaContext.Data.SqlUtils.GetSqlDataTable($"SELECT id = TrN_TrNID FROM cdn.TraNag " +
                $"WHERE {ApfinoOptimaWrapper.GetApfinoInvoicesToActSqlFilter(ActionType.TransferInvoice, optimaContext)}", false);
            foreach (DataRow dr in resultDataTable.Rows)
                allReadyToTransportInvoicesList.Add(Convert.ToInt32(dr["id"]));
            // Null rather than an empty array signals that no invoices are ready.
            // TransferAllInvoices relies on this.
            if (allReadyToTransportInvoicesList.Count == 0)
                return null;
            allReadyToTransportInvoicesIDs = new int[allReadyToTransportInvoicesList.Count];
            int counter = 0;
            foreach (int item in allReadyToTransportInvoicesList)
                allReadyToTransportInvoicesIDs[counter++] = item;

            return allReadyToTransportInvoicesIDs;
        }
        #endregion

        #region TransferInvoices
        /// <summary>
        /// Transfer wybranych faktur
        /// </summary>
        public int TransferInvoices(int[] _invoicesMagIDs, bool _filterInvoicesToTransfer, bool _allowTransportPartOrEmpty)
        {
            logger.Info("TransferInvoices - start");

            ResetResultFlags();
            ValidateActionGeneralConditions(ActionType.TransferInvoice);

            if(_invoicesMagIDs.Length == 0)
            {
                NoInvoicesToSend = true;
                return 0;
            }

            int[] invoicesMagIDs = null;
            if(_filterInvoicesToTransfer)
                invoicesMagIDs = ApfinoOptimaWrapper.GetInvoicesToAct(_invoicesMagIDs, ActionType.TransferInvoice, optimaContext);
            else
                invoicesMagIDs = _invoicesMagIDs;

            // The message is suppressed when the caller allows a partial or empty transfer.
            if (invoicesMagIDs.Length == 0)
            {
                if (!_allowTransportPartOrEmpty)
                    optimaContext.MessageShower.ShowMessage(OptimaMessageId.Apfino_Faktura_Przekazywanie_faktur_wszystkie_niedopuszczone);

                NoInvoicesToSend = true;
                return 0;
            }

            if (!_allowTransportPartOrEmpty && invoicesMagIDs.Length < _invoicesMagIDs.Length)
                optimaContext.MessageShower.ShowMessage(OptimaMessageId.Apfino_Faktura_Przekazywanie_faktur_czesc_niedopuszczone);

            // On success, the count is the number of invoices submitted, not the number the wizard
            // actually processed.
            return CreateInvoices(invoicesMagIDs, false) ? invoicesMagIDs.Length : 0;
        }
        #endregion TransferInvoices

        #region GetReadyToTransportInvoicesIDs
        /// <summary>
        /// Filtruje wybrane faktury i zwraca te faktury, które pasują do przesłania
        /// </summary>
        public int[] GetReadyToTransportInvoicesIDs(int[] _invoicesIDs)
        {
            try
            {
                ValidateActionGeneralConditions(ActionType.TransferInvoice);
            }
            catch (Exception)
            {
                return null;
            }

            return ApfinoOptimaWrapper.GetInvoicesToAct(_invoicesIDs, ActionType.TransferInvoice, optimaContext);
        }
        #endregion

        #region CreateInvoices
        /// <summary>
        /// Odłużnej wywołanie CreateInvoices ze względu na potrzebę dodania konta optimowego dostępu do usługi 
        /// </summary>
        /// <param name="_dokumentyHaMagIDs">faktury do utworzenia (wysłania do ew. weryfikacji)</param>
        /// <param name="_calledAfterAccountCreated">określa czy jest ponowne wywołanie metody po utworzeniu konta</param>
        /// <returns>true jeżeli faktury zostały wysłane i false w przeciwnym wypadku</returns>
        private bool CreateInvoices(int[] _dokumentyHaMagIDs, bool _calledAfterAccountCreated)
        {
            bool createInvoiceSuccess = false;
            //Obsługa dodania konta optimowego dostępu do usługi, jeżeli jego nie ma
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoInvoicesCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoInvoicesCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.DokumentyHaMagIDs = _dokumentyHaMagIDs;
                    createApfinoAccountWizard.ShowDialog();
                    createInvoiceSuccess = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return CreateInvoices(_dokumentyHaMagIDs, true);

                if (!createInvoiceSuccess)
                    FailedOrCancelledCreatingAccount = true;

                return createInvoiceSuccess;
            }

            using (ApfinoInvoicesWizardView wizardView = new ApfinoInvoicesWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.InitializeWizardBeforeOpeningWindow(_dokumentyHaMagIDs);
                if(!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();
                createInvoiceSuccess = wizardView.NumberOfSuccessfullyProcessedObjects != 0;
                if (!createInvoiceSuccess)
                    ErrorOccurredWhileSendingInvoices = wizardView.ErrorOccurredWhileSendingInvoices;
            }
            return createInvoiceSuccess;
        }
        #endregion CreateInvoices

        #endregion Invoice - Transfer

        #region Invoice - Show wizards

        #region OnlyShowInvoicesWizards
        /// <summary>
        /// Pokazuje wizardy tylko od strony faktur
        /// </summary>
        public void OnlyShowInvoicesWizards(bool _doNotCreateAccountIfEmptyExchangeKey)
        {
            //Obsługa dodania konta optimowego dostępu do usługi, jeżeli jego nie ma
            if (!_doNotCreateAccountIfEmptyExchangeKey && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoInvoicesCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoInvoicesCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.WithoutInvoices = true;
                    createApfinoAccountWizard.ShowDialog();
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                // The retry passes true, so the account wizard is never shown twice.
                if (hasKey)
                    OnlyShowInvoicesWizards(true);

                return;
            }

            using (ApfinoInvoicesWizardView wizardView = new ApfinoInvoicesWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.InitializeWizardBeforeOpeningWindow();
                if(!wizardView.DoNotOpenWindow)
                    wizardView.ShowDialog();
            }
        }
        #endregion OnlyShowInvoicesWizards
        #endregion Invoice - Show wizards

        #region ResetResultFlags
        /// <summary>
        /// Zeruje znaczniki wyniku operacji
        /// </summary>
        private void ResetResultFlags()
        {
            NoInvoicesToSend = false;
            FailedOrCancelledCreatingAccount = false;
            ErrorOccurredWhileSendingInvoices = false;
        }
        #endregion ResetResultFlags

        #region Invoice - Debtcollection

        #region DebtcollectionGoCaseForInvoice
        /// <summary>
        /// Wysyła fakturę na dalszy etap windykacji
        /// </summary>
        /// <returns>true jeżeli przekazania zostały zrealizowane sukcesem i false w przeciwnym wypadku</returns>
        public bool DebtcollectionGoCaseForInvoice(DokumentHaMag _dokumentHaMag)
        {
            ValidateActionGeneralConditions(ActionType.DebtcollectionGoCaseForInvoice);
            bool errorOccurred;
            // The form path passes the payer's ID as the single counterparty, so only that payer's
            // qualifying invoices are considered.
            bool success = DebtcollectionGoCasesForInvoices(new int[] { _dokumentHaMag.ID }, out errorOccurred, true, _dokumentHaMag.Platnik.ID);
            if (success)
            {
                // aktualizacja flag
                _dokumentHaMag.ApfinoStatWind = 1;
                _dokumentHaMag.ApfinoStatSync = 1;
                //Zapis dokumentu w tym miejscu, ponieważ CreateOrUpdateInDB w wykonaniu Apfino robi zapis dokumentu na obiekcie otwartym w polach EdycjaDokumentu
                SaveDocument(_dokumentHaMag, ActionType.DebtcollectionGoCaseForInvoice);
                return true;
            }
            else if (!errorOccurred)
            {
                bool accountCreationSuccess;
                return DebtcollectionGoCase(_dokumentHaMag, 1, 1, out accountCreationSuccess);
            }
            return false;
        }
        #endregion DebtcollectionGoCaseForInvoice

        #region DebtcollectionGoCasesForInvoices
        /// <summary>
        /// Wysyła faktury na dalszy etap windykacji
        /// </summary>
        /// <returns>true jeżeli przekazania zostały zrealizowane sukcesem i false w przeciwnym wypadku</returns>
        public bool DebtcollectionGoCasesForInvoices(int[] _dokumentyHaMagIDs, out bool _errorOccurred, bool _fromForm = false, int _formKntID = 0)
        {
            _errorOccurred = false;

            ValidateActionGeneralConditions(ActionType.DebtcollectionGoCaseForInvoice);

            if (_dokumentyHaMagIDs.Length == 0)
                return false;

            if (!ApfinoOptimaWrapper.AreAllInvoicesToAct(_dokumentyHaMagIDs, ActionType.DebtcollectionGoCaseForInvoice, optimaContext))
                throw new OptimaMessageException(OptimaMessageId.Apfino_Nie_wszystkie_faktury_do_wykonania);

            bool success = false;
            List<int[]> groupedIDs = new List<int[]>();

            //PG#28067 - posortowanie dokumentów po kontrahentach, aby najpierw procesowane były dokumenty kontrahenta X, a później dla Y itp.
            Dictionary<int, List<int>> IDsPerKnt = null;
            int knts = 0;
            string knts_string = string.Empty;

            //Jeżeli uruchomienie wychodzi z formularza: TraNag/Kontrahent kk/zakładka Apfino/przycisk Operacja/Windykacja, to zakładamy, że jest tylko jeden czysty zidentyfikowany kontrahent
            //ale nie zidentyfikowany jako kontrahent KK, ponieważ na wydruku nie pokazuje się taki status tak samo jak nie pokazuje się mu faktura do wydruku czyli istnieje tylko
            //opcja handlowa, dlatego nie ma możliwości, żeby tutaj wykonywać operację Apfino na innym kontrahencie, stąd PlatnikIlosc = 1
            if (!_fromForm)
            {
                #region Ustalenie ilości kontrahentów
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _dokumentyHaMagIDs.Length; i++)
                {
                    if (i == 0) sb.Append(_dokumentyHaMagIDs[0].ToString());
                    else sb.Append("," + _dokumentyHaMagIDs[i].ToString());
                }
                string docIDsString = sb.ToString();
                string where = $"TrN_TrNID IN ({docIDsString})";
                // Only documents whose subject is a counterparty are grouped. knts counts rows,
                // that is documents, not distinct counterparties.
                DataTable dt = optimaContext.Data.SqlUtils.GetSqlDataTable($"SELECT TrN_TrNID, TrN_PodID FROM cdn.TraNag WHERE {where} AND TrN_PodmiotTyp = {(int)PodmiotType.Kontrahent} ORDER BY TrN_PodID", false);
                knts = dt.Rows.Count;
                //Przygotowanie pogrupowanych danych na podstawie ilości kontrahentów
                DataTableIdentsGrouping(dt, out IDsPerKnt, out knts_string);
                #endregion
            }
            else
            {
                knts = 1;
                knts_string = string.Format("{0}", _formKntID);
            }

            #region Czy cała ilość dokumentów zawiera się w liście dokumentów zakwalifikowanych do przekazania do dalszej windykacji
            //Utworzenie filtru do obiektów, zawiera tylko faktury sprzedaży
            string podIDFilter = string.Format("TrN_PodmiotTyp = {0} AND TrN_PodID IN ({1})", Convert.ToInt32(PodmiotType.Kontrahent), knts_string);
            //Pobranie faktur do wysłania do dłużnika lub odbiorcy w zależności od wybranej opcji
            DataTable sqlDataTable = optimaContext.Data.SqlUtils.GetSqlDataTable("SELECT TrN_TrNID, TrN_PodID FROM cdn.TraNag WHERE "
                + podIDFilter + " AND " + ApfinoFilters.GetDebtcollectionFilter(optimaContext.ConfigAccess.GetIntValue("ApfinoWindTypDostawcy"))
                + " ORDER BY TrN_PodID", false);
            int allDocsCount = sqlDataTable.Rows.Count;

            // From a form, knts is 1, so this returns when the payer has at most one qualifying
            // invoice. The caller then falls back to DebtcollectionGoCase for the single document.
            if (_fromForm && allDocsCount <= knts) return false;

            //Sprawdzenie czy jest różnica między liczbą dokumentów przekazaną do metody a liczbą dokumentów zakwalifikowanych do przekazania do dalszej windykacji
            if (knts < allDocsCount)
            {
                ViewResult result = _fromForm
                    ? optimaContext.MessageShower.ShowMessage(OptimaMessageId.Apfino_Faktura_WINDRozneLicznosciFaktur_ZFormularza)
                    : optimaContext.MessageShower.ShowMessage(OptimaMessageId.Apfino_Faktura_WINDRozneLicznosciFaktur);
                //We wszystkie mają być wysłane
                if (result == ViewResult.All)
                {
                    //Pobranie faktur do wysłania do dłużnika lub odbiorcy
                    DataTableIdentsGrouping(sqlDataTable, out IDsPerKnt, out knts_string);
                }
                //Wysyłanie tylko kwalifikujących się
                else if (_fromForm) return false;
            }
            #endregion

            int i2 = 0;
            //Przetworzenie wyliczonych identyfikatorów
            foreach (KeyValuePair<int, List<int>> kvp in IDsPerKnt)
            {
                int[] _idsArr = kvp.Value.ToArray();
                groupedIDs.Add(_idsArr);
                i2 += _idsArr.Length;
            }

            //Przechowanie _dokumentyHaMagIDs w polu pomocniczym
            dokumentyHaMagIDs = new int[i2];
            int counter = 0;
            foreach (KeyValuePair<int, List<int>> kvp in IDsPerKnt)
            {
                int[] _idsArr = kvp.Value.ToArray();
                for (int i = 0; i < _idsArr.Length; i++)
                    dokumentyHaMagIDs[counter++] = _idsArr[i];
            }

            int idsGrCount = groupedIDs.Count;
            int caseNo = 1;
            bool accountCreationSuccess = false;
            foreach (int[] ids in groupedIDs)
            {
                try
                {
                    if (DebtcollectionGoCaseInvoices(ids, idsGrCount, caseNo++, out accountCreationSuccess))
                        success = true;
                    else
                        _errorOccurred = true;
                }
                catch (Exception ex)
                {
                    _errorOccurred = true;
                    ApfinoOptimaWrapper.HandleApfinoException(ex, optimaContext, false);
                }
                //Przerwanie na żądania użytkownika w ramach utworzenia konta optimowego dostępu do usługi
                if (accountCreationSuccess)
                {
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// Grupuje identyfikatory dokumentów po kontrahentach
        /// </summary>
        /// <param name="_dataTable">dane z kolumnami TrN_TrNID i TrN_PodID posortowane po TrN_PodID</param>
        /// <param name="IDsPerKnt">identyfikatory dokumentów pogrupowane po kontrahentach</param>
        /// <param name="knts_string">identyfikatory kontrahentów rozdzielone przecinkami</param>
        private static void DataTableIdentsGrouping(DataTable _dataTable, out Dictionary<int, List<int>> IDsPerKnt, out string knts_string)
        {
            IDsPerKnt = new Dictionary<int, List<int>>();
            StringBuilder sb = new StringBuilder();
            bool first = true;
            int lastPodIDPointer = -1;
            int iterator = 0;
            foreach (DataRow dr in _dataTable.Rows)
            {
                int trNID = Convert.ToInt32(dr["TrN_TrNID"]);
                int podID = Convert.ToInt32(dr["TrN_PodID"]);
                // Each row adds its PodID, so a counterparty appears once per document. For
                // example, documents for 5, 5 and 7 give "5,5,7", which is still a valid IN list.
                sb.Append(first ? podID.ToString() : "," + podID.ToString());
                first = false;

                // This grouping assumes the rows are sorted by TrN_PodID. With unsorted input, a
                // counterparty that shows up again would hit Dictionary.Add with an existing key
                // and throw.
                if (podID != lastPodIDPointer)
                {
                    iterator++;
                    List<int> l = new List<int>() { trNID };
                    IDsPerKnt.Add(podID, l);
                    lastPodIDPointer = podID;
                }
                else
                {
                    List<int> l;
                    if (IDsPerKnt.TryGetValue(lastPodIDPointer, out l)) l.Add(trNID);
                }
            }

            knts_string = sb.ToString();
        }

        /// <summary>
        /// Wysyła pojedynczy dokument na dalszy etap windykacji
        /// </summary>
        /// <param name="_dokumentHaMag">dokument na dalszy etap windykacji</param>
        /// <param name="_accountCreationSuccess">określa czy utworzenie konta optimowego dostępu do usługi zakończyło się sukcesem</param>
        private bool DebtcollectionGoCase(DokumentHaMag _dokumentHaMag, int _casesCount, int _caseLp, out bool _accountCreationSuccess)
        {
            logger.Info("DebtcollectionGoCaseForInvoice - start");

            if (!ApfinoOptimaWrapper.IsInvoiceToAct(_dokumentHaMag, ActionType.DebtcollectionGoCaseForInvoice, optimaContext))
                throw new OptimaMessageException(OptimaMessageId.Apfino_Faktura_nie_dopuszczona_do_wykonania_windykacji);

            _accountCreationSuccess = false;
            return DebtcollectionGoCaseInvoice(_dokumentHaMag, _casesCount, _caseLp, false, out _accountCreationSuccess);
        }

        /// <summary>
        /// Odłużnej wywołanie DebtcollectionGoCaseInvoice ze względu na potrzebę dodania konta optimowego dostępu do usługi 
        /// </summary>
        /// <param name="_dokumentHaMag">dokument na dalszy etap windykacji</param>
        /// <param name="_calledAfterAccountCreated">określa czy jest ponowne wywołanie metody po utworzeniu konta</param>
        private bool DebtcollectionGoCaseInvoice(DokumentHaMag _dokumentHaMag, int _casesCount, int _caseLp, bool _calledAfterAccountCreated, out bool _accountCreationSuccess)
        {
            bool success = false;
            //Obsługa dodania konta optimowego dostępu do usługi, jeżeli jego nie ma
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoDebtcollectionCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoDebtcollectionCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    createApfinoAccountWizard.DokumentHaMag = _dokumentHaMag;
                    createApfinoAccountWizard.ShowDialog();
                    // Abort from the wizard is passed out through the parameter named as
                    // account-creation success. Callers treat it as the signal to stop processing.
                    _accountCreationSuccess = createApfinoAccountWizard.Abort;
                    success = createApfinoAccountWizard.Success;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return DebtcollectionGoCaseInvoice(_dokumentHaMag, _casesCount, _caseLp, true, out _accountCreationSuccess);

                return success;
            }

            using (ApfinoDebtcollectionWizardView wizardView = new ApfinoDebtcollectionWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.DokumentHaMag = _dokumentHaMag;
                wizardView.CaseLp = _caseLp;
                wizardView.CasesCount = _casesCount;
                wizardView.ShowDialog();
                _accountCreationSuccess = wizardView.Abort;
                success = wizardView.Success;
            }
            return success;
        }

        /// <summary>
        /// Wysłąnie faktur grupowanych po kontrahentach
        /// </summary>
        /// <param name="_dokumentyHaMagIDs">identyfikatory dokumentów na dalszy etap windykacji</param>
        /// <param name="_accountCreationSuccess">określa czy utworzenie konta optimowego dostępu do usługi zakończyło się sukcesem</param>
        private bool DebtcollectionGoCaseInvoices(int[] _dokumentyHaMagIDs, int _casesCount, int _caseLp, out bool _accountCreationSuccess)
        {
            logger.Info("DebtcollectionGoCaseForOneCustomerInvoices - start");
            _accountCreationSuccess = false;
            return DebtcollectionGoCaseInvoices(_dokumentyHaMagIDs, _casesCount, _caseLp, false, out _accountCreationSuccess);
        }

        /// <summary>
        /// Wysłąnie faktur grupowanych po kontrahentach
        /// </summary>
        /// <param name="_dokumentyHaMagIDs">identyfikatory dokumentów na dalszy etap windykacji</param>
        /// <param name="_calledAfterAccountCreated">określa czy jest ponowne wywołanie metody po utworzeniu konta</param>
        /// <param name="_accountCreationSuccess">określa czy utworzenie konta optimowego dostępu do usługi zakończyło się sukcesem</param>
        private bool DebtcollectionGoCaseInvoices(int[] _dokumentyHaMagIDs, int _casesCount, int _caseLp, bool _calledAfterAccountCreated, out bool _accountCreationSuccess)
        {
            bool success = false;
            //Obsługa dodania konta optimowego dostępu do usługi, jeżeli jego nie ma
            if (!_calledAfterAccountCreated && string.IsNullOrEmpty(apfinoOptimaWrapper.ApfinoSecret))
            {
                bool hasKey = false;
                using (ApfinoDebtcollectionCreateAccountWizardView createApfinoAccountWizard
                    = new ApfinoDebtcollectionCreateAccountWizardView(viewContext, apfinoOptimaWrapper))
                {
                    // This passes the whole set stored by DebtcollectionGoCasesForInvoices, not
                    // the group given as _dokumentyHaMagIDs.
                    createApfinoAccountWizard.DokumentyHaMagIDs = dokumentyHaMagIDs;
                    createApfinoAccountWizard.ShowDialog();
                    _accountCreationSuccess = createApfinoAccountWizard.Abort;
                    success = createApfinoAccountWizard.Success;
                    //Przerwanie całej operacji
                    if (createApfinoAccountWizard.Success)
                        _accountCreationSuccess = true;
                    hasKey = createApfinoAccountWizard.UserHasExchangeKey;
                }

                if (hasKey)
                    return DebtcollectionGoCaseInvoices(_dokumentyHaMagIDs, _casesCount, _caseLp, true, out _accountCreationSuccess);

                return success;
            }

            using (ApfinoDebtcollectionWizardView wizardView = new ApfinoDebtcollectionWizardView(viewContext, apfinoOptimaWrapper))
            {
                wizardView.DokumentyHaMagIDs = _dokumentyHaMagIDs;
                wizardView.CaseLp = _caseLp;
                wizardView.CasesCount = _casesCount;
                wizardView.ShowDialog();
                _accountCreationSuccess = wizardView.Abort;
                success = wizardView.Success;
            }
            return success;
        }
        #endregion DebtcollectionGoCaseForInvoices
        #endregion Invoice - Debtcollection

        #region Invoice - Fund

        #region FundInvoice
        /// <summary>
        /// Wysyła fakturę do finansowania
        /// </summary>
        /// <returns>true jeżeli przekazanie zostało zrealizowane sukcesem i false w przeciwnym wypadku</returns>
        public bool FundInvoice(DokumentHaMag _dokumentHaMag)
        {
            ValidateActionGeneralConditions(ActionType.FundInvoice);
            bool success = false;
            //Przekazanie faktur w paczce, jeżeli jest Ksef Knf327
            if (this.apfinoOptimaWrapper.FactoringVendorType == ApfinoService.Model.FactoringVendorType.Knf327)
            {
                // An exception from the wait-window callback is captured and rethrown once the
                // wait window has closed, so it reaches the caller's handling.
                Exception ex = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResources.TrwaPrzekazywanieFakturyDoFaktoringu, () =>
                {
                    try
                    {
                        success = FundInvoice(_dokumentHaMag, 1, 1, out _, out _, false);
                    }
                    catch(Exception innerEx)
                    {
                        ex = innerEx;
                    }
                });
                if (ex != null) throw ex;
            }
            else
            {
                success = FundInvoice(_dokumentHaMag, 1, 1, out bool accountCreationSuccess, out bool noCounterparty, true);
            }
            return success;
        }
        #endregion FundInvoice

        #region FundInvoices
        /// <summary>
        /// Wysyła faktury do finansowania
        /// </summary>
        /// <returns>true jeżeli przekazania zostały zrealizowane sukcesem i false w przeciwnym wypadku</returns>
        public bool FundInvoices(int[] _dokumentyHaMagIDs)
        {
            bool success = false;
            //Przekazanie faktur w paczce, jeżeli jest Ksef Knf327
            if (this.apfinoOptimaWrapper.FactoringVendorType == ApfinoService.Model.FactoringVendorType.Knf327)
            {
                Exception ex = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResources.TrwaPrzekazywanieFakturDoFaktoringu, () =>
                {
                    try
                    {
                        success = FundInvoicesPriv(_dokumentyHaMagIDs, false);
                    }
                    catch (Exception innerEx)
                    {
                        ex = innerEx;
                    }
                });
                if (ex != null) throw ex;
            }
            else
            {
                success = FundInvoicesPriv(_dokumentyHaMagIDs, true);
            }
            return success;
        }

        /// <summary>
        /// The batch stops after the first Abort, whether that came from account creation or from
        /// the user.
        /// </summary>
        public bool FundInvoicesPriv(int[] _dokumentyHaMagIDs, bool _showWaitWindow)
        {
            ValidateActionGeneralConditions(ActionType.FundInvoice);

            if (_dokumentyHaMagIDs.Length == 0)
                return false;

            if (!ApfinoOptimaWrapper.AreAllInvoicesToAct(_dokumentyHaMagIDs, ActionType.FundInvoice, optimaContext))
                throw new OptimaMessageException(OptimaMessageId.Apfino_Nie_wszystkie_faktury_do_wykonania);

            bool success = false;
            int lastDoc = _dokumentyHaMagIDs.Length;
            int doc = 1;
            bool accountCreationSuccess = false;
            bool noCounterparty = false;
            int invoicesSentCnt = 0;
            int invoicesRejectedCnt = 0;
            int invoicesRejectedDueToCounterpartyLimitCnt = 0;
            List<string> acronymsOfCounterpartiesWithoutLimit = new List<string>();
            foreach (int docID in _dokumentyHaMagIDs)
            {
                // Each document is loaded in its own session, so one failing object does not
                // affect the others.
                IAdoSession session = optimaContext.OptimaAccess.CreateSession();
                CDNHlmn.DokumentHaMag dok = session.CreateObject(@"CDN.DokumentyHaMag", String.Format("TrN_TrNID = {0}", docID)) as CDNHlmn.DokumentHaMag;
                // Only documents whose ApfinoStatFakt is 0 are sent. Others are skipped without
                // being counted, but the doc position counter still does not advance for them.
                if (((IDokumentHaMag)dok).ApfinoStatFakt == 0)
                {
                    try
                    {
                        if (FundInvoice(dok, lastDoc, doc++, out accountCreationSuccess, out noCounterparty, _showWaitWindow))
                        {
                            invoicesSentCnt++;
                            success = true;
                        }
                        else
                        {
                            if (noCounterparty)
                            {
                                invoicesRejectedDueToCounterpartyLimitCnt++;
                                // Acronyms are collected only in batch mode, because the summary
                                // view is shown only when lastDoc > 1.
                                if(_dokumentyHaMagIDs.Length > 1)
                                {
                                    string acronym = apfinoOptimaWrapper.DokumentHaMagPodmiotAkronim(dok);
                                    if (!acronymsOfCounterpartiesWithoutLimit.Contains(acronym))
                                        acronymsOfCounterpartiesWithoutLimit.Add(acronym);
                                }
                            }
                            else if (!accountCreationSuccess)
                                invoicesRejectedCnt++;
                        }
                    }
                    catch (Exception ex)
                    {
                        ApfinoOptimaWrapper.HandleApfinoException(ex, optimaContext, false);
                    }
                }
                //Jeżeli utworzono konto optimowe dostępu do usługi
                if (accountCreationSuccess)
                {
                    break;
                }
            }

            //jeżeli wysłano co najmniej jedną fakturę lub wystąpił błąd lub ktoś nie ma ustalonego limitu to pokaż informację o ogólnym statusie wysłania
            if ((lastDoc > 1) && ((invoicesSentCnt > 0) || (invoicesRejectedCnt > 0) || (invoicesRejectedDueToCounterpartyLimitCnt > 0)))
            {
                if (this.apfinoOptimaWrapper.FactoringVendorType == ApfinoService.Model.FactoringVendorType.Knf327)
                {
                    using (ApfinoFactoringInvoicesSentSummaryView invoicesSentSummaryView = new ApfinoFactoringInvoicesSentSummaryView(viewContext))
                    {
                        invoicesSentSummaryView.NumberOfInvoicesSent = invoicesSentCnt;
                        invoicesSentSummaryView.NumberOfInvoicesRejected = invoicesRejectedCnt;
                        invoicesSentSummaryView.NumberOfInvoicesRejectedCounterpartyLimit = invoicesRejectedDueToCounterpartyLimitCnt;
                        invoicesSentSummaryView.AcronymsOfCounterpartiesWithoutLimit = acronymsOfCounterpartiesWithoutLimit;

                        invoicesSentSummaryView.ShowDialog();
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Odłużnej wywołanie FundInvoice ze względu na potrzebę dodania konta optimowego dostępu do usługi 
        /// </summary>
        /// <param name="_dokumentHaMag">fatkura do finansowania</param>
        /// <param name="_noCounterparty">określa czy zakończono ze względu na brak limitu kontrahenta</param>
        /// <returns>true jeżeli faktura została przekazana do finansowania i false w przeciwnym wypadku</returns>
        private bool FundInvoice(DokumentHaMag _dokumentHaMag, int _docsCount, int _docLp, out bool _accountCreationSuccess, out bool _noCounterparty, bool _showWaitWindow)
        {
            logger.Info("FundInvoice - start");

            if (!ApfinoOptimaWrapper.IsInvoiceToAct(_dokumentHaMag, ActionType.FundInvoice, optimaContext))
                throw new OptimaMessageException(OptimaMessageId.Apfino_Faktura_nie_dopuszczona_do_finansowania);

            _accountCreationSuccess = _noCounterparty = false;
            bool abort = false, noCounterparty = false, success = false;
            // The wizard has to run on the main UI thread. In Knf327 mode this method is called
            // from inside the StartOpenWait callback.
            optimaContext.MainThreadInvoker.Invoke(new Action(() =>
            {
                using (ApfinoFactoringWizardView fundInvoiceWizard = new ApfinoFactoringWizardView(viewContext))
                {
                    if (fundInvoiceWizard.InitializeWizardBeforeOpeningWindow(apfinoOptimaWrapper, _dokumentHaMag, _docsCount, _docLp, _showWaitWindow))
                        fundInvoiceWizard.ShowDialog();
                    noCounterparty = fundInvoiceWizard.NoCounterparty;
                    abort = fundInvoiceWizard.Abort;
                    success = fundInvoiceWizard.Success;
                }
            }));
            _accountCreationSuccess = abort;
            _noCounterparty = noCounterparty;
            return success;
        }
        #endregion FundInvoice

        #endregion Invoice - Fund
        #endregion Invoice

        #region OnlyOweWindListeners

        #region ValidateActionGeneralConditions
        /// <summary>
        /// Sprawdza ogólne warunki wykonania operacji na obiektach Apfino
        /// </summary>
        /// <param name="_actionType">typ wykonania operacji Apfino</param>
        /// <param name="_optimaContext">kontekst Optima Context</param>
        public static void ValidateActionGeneralConditions(ActionType _actionType, OptimaContext _optimaContext)
        {
            // The order is stamps, then company name, then operator rights. The first failure
            // throws an OptimaMessageException.
            ValidateStamps(_optimaContext);
            ValidateCompanyName(_optimaContext);
            ValidateOperatorRightsToPerformAction(_actionType, _optimaContext);
        }
        #endregion ValidateActionGeneralConditions

        #region ValidateActionGeneralConditions
        /// <summary>
        /// Sprawdza ogólne warunki wykonania operacji na obiektach Apfino
        /// </summary>
        /// <param name="_actionType">typ wykonania operacji Apfino</param>
        private void ValidateActionGeneralConditions(ActionType _actionType)
        {
            ValidateStamps(optimaContext);
            ValidateCompanyName(optimaContext);
            ValidateOperatorRightsToPerformAction(_actionType, optimaContext);
        }
        #endregion ValidateActionGeneralConditions

        #region ValidateStamps
        /// <summary>
        /// Waliduje czy ustalono prawidłowe wartości pieczątek
        /// </summary>
        /// <param name="_optimaContext">kontekst Optima Context</param>
        private static void ValidateStamps(OptimaContext _optimaContext)
        {
            if (String.IsNullOrEmpty(_optimaContext.OptimaAccess.GlobalVariables.PieczatkaNipE))
                throw new OptimaMessageException(OptimaMessageId.EA_Brak_wartosci_parametru_Pieczatka_NIP_E);
        }
        #endregion ValidateStamps

        #region ValidateCompanyName
        /// <summary>
        /// Waliduje czy ustalono prawidłowe nazwy firmy
        /// </summary>
        /// <param name="_optimaContext">kontekst Optima Context</param>
        private static void ValidateCompanyName(OptimaContext _optimaContext)
        {
            // The check fails only when all three name lines are empty.
            if (String.IsNullOrEmpty(_optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa1) &&
                   String.IsNullOrEmpty(_optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa2) &&
                   String.IsNullOrEmpty(_optimaContext.OptimaAccess.GlobalVariables.PieczatkaNazwa3))
                throw new OptimaMessageException(OptimaMessageId.EA_Brak_wartosci_parametru_Pieczatka_nazwa);
        }
        #endregion ValidateCompanyName

        #region ValidateOperatorRightsToPerformAction
        /// <summary>
        /// Waliduje czy operator ma wystarczające prawa do wykonania określonej operacji
        /// </summary>
        /// <param name="_actionType">typ wykonania operacji Apfino</param>
        /// <param name="_optimaContext">kontekst Optima Context</param>
        private static void ValidateOperatorRightsToPerformAction(ActionType _actionType, OptimaContext _optimaContext)
        {
            // Only four action types check operator rights. Every other action passes this step.
            if (_actionType == ActionType.FundInvoice && _optimaContext.OptimaAccess.LoginInfo.OperatorParam.Apfino_PrawoDoZglaszaniaFinansowania == 0)
                throw new OptimaMessageException(OptimaMessageId.Apfino_Operator_nie_ma_praw_do_finansowania_faktur);
            if (_actionType == ActionType.DebtcollectionGoCaseForInvoice && _optimaContext.OptimaAccess.LoginInfo.OperatorParam.Apfino_PrawoDoZglaszaniaWindykacji == 0)
                throw new OptimaMessageException(OptimaMessageId.Apfino_Operator_nie_ma_praw_do_windykowania_faktur);
            if (_actionType == ActionType.TransferInvoice && _optimaContext.OptimaAccess.LoginInfo.OperatorParam.Apfino_PrawoDoPrzekazywaniaFaktur == 0)
                throw new OptimaMessageException(OptimaMessageId.Apfino_Operator_nie_ma_praw_do_przekazywania_faktur);
            if (_actionType == ActionType.VerifyCounterparty && _optimaContext.OptimaAccess.LoginInfo.OperatorParam.Apfino_PrawoDoSprawdzaniaKntWRejDluzn == 0)
                throw new OptimaMessageException(OptimaMessageId.Apfino_Operator_nie_ma_praw_do_sprawdzenia_kontrahenta_w_rejestrze_dluznikow);
        }
        #endregion ValidateOperatorRightsToPerformAction

        #region SaveDocument
        /// <summary>
        /// Zapisuje obiekt dokumentu z wartościami przypisanymi na podstawie Apfino
        /// </summary>
        public void SaveDocument(DokumentHaMag _dokumentHaMag, ActionType _actionType)
        {
            apfinoOptimaWrapper.SaveDocument(_dokumentHaMag, _actionType);
        }
        #endregion SaveDocument

        #region TransferSuccessUpdateKontrahent
        /// <summary>
        /// Metoda aktualizująca dane kontrahenta po przekazaniu go do Apfino
        /// </summary>
        /// <param name="_kntId">identyfikator kontrahenta</param>
        private void TransferSuccessUpdateKontrahent(int _kntId)
        {
            try
            {
                IAdoSession session = optimaContext.OptimaAccess.CreateSession();
                Kontrahent kontrahent = session.CreateObject(@"CDN.Kontrahenci", String.Format("Knt_KntID = {0}", _kntId)) as Kontrahent;
                ((IKontrahent)kontrahent).ApfinoStatSync = 1;
                TransferSuccessUpdateKontrahent(kontrahent);
            }
            catch (Exception ex)
            {
                logger.Error("Błąd zapisu znacznika przesłania do Apfino kontrahenta", ex);
            }
        }

        /// <summary>
        /// Metoda aktualizująca dane kontrahenta po przekazaniu go do Apfino
        /// </summary>
        /// <param name="_kontrahent">kontrahent</param>
        private void TransferSuccessUpdateKontrahent(IKontrahent _kontrahent)
        {
            bool isSuccess = false;
            try
            {
                // A null Session means there is nothing to save, and the object is still counted
                // as saved.
                _kontrahent.Session?.Save();
                isSuccess = true;
            }
            catch (Exception ex)
            {
                logger.Error("Błąd zapisu znacznika przesłania do Apfino kontrahenta", ex);
            }

            if (isSuccess)
            {
                //zapis do rejestru operacji
                try
                {
                    // The operation-register entry is written only after a successful save. A
                    // failure here is logged and does not undo the save.
                    optimaContext.Data.SqlUtils.ExecuteSqlQuery($"cdn.RejestrOperacjiDodajEx " +
                        $" @ObiektTyp = 302, @ObiektSubTyp = 0, @ObiektID = 'Knt_KntID', @ObiektNazwa = 'Knt_Kod', " +
                        $"@OperacjaTyp = 2, @Opis = '''Apfino - przesłanie''', @From = 'cdn.Kontrahenci', " +
                        $"@Where = 'Knt_KntID = {_kontrahent.ID}'", false);
                }
                catch (Exception ex)
                {
                    logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru kontrahentów w związku z operacją Apfino.", ex);
                }
            }
        }
        #endregion
        #endregion
    }
}
