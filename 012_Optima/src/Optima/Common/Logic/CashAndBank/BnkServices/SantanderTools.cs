/*
 * Prepares Santander bank-service logins and send-payments requests. SetBnkLoginData reads
 * communication and application certificate thumbprints from the bank's stored certificates and
 * prompts from the certificate store for any that are missing. Before sending,
 * GeneratePaymentsExpImpIDForSantander gives each payment or payment group an identifier built
 * from its package ID and list position, writing it to the wrapped object and to the request data.
 * BnkPrepareRequest then collects the distinct package entries into the request's BatchData.
 */
using BnkService;
using BnkService.PKOBP;
using log4net;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Certificates;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public class SantanderTools : IBnkServicesTools
    {
        public SantanderTools() : base()
        {
        }
        public BnkService.BnkServiceID BnkServiceID { get { return BnkService.BnkServiceID.Santander; } }

        /// <summary>
        /// Always returns true, even when a prompt is cancelled and a thumbprint stays empty, and
        /// no login call is made here.
        /// </summary>
        public static bool SetBnkLoginData(OptimaContext _context, IRachunek _rachunek, SelectCertificateThumbprintFromCertStoreDelegate selectCertHandler, ref BnkService.LoginData _loginData)
        {
            //*** odczytanie thumbprintów certyfikatów
            String communicationCertificateIdentifier = String.Empty;
            String applicationCertificateIdentifier = String.Empty;
            // Every stored certificate is scanned without a break, so when several share
            // TypOperacji 0 or 4 the last one wins. Certificates are not filtered by operator.
            if (_rachunek != null && _rachunek.Bank != null && _rachunek.Bank.Certyfikaty != null)
                foreach (BankCertyfikat c in _rachunek.Bank.Certyfikaty)
                {
                    if (c.TypOperacji == 0)
                    {
                        communicationCertificateIdentifier = c.Thumbprint;
                    }
                    else if (c.TypOperacji == 4)
                    {
                        applicationCertificateIdentifier = c.Thumbprint;
                    }
                }

            //*** wybór certyfikatów
            String LogDeviceName = string.Empty;
            // The account acronym names the account in the prompt texts and stays empty without an
            // account.
            if (_rachunek != null)
            {
                LogDeviceName = _rachunek.Akronim;
            }
            String certificateFileName;

            // A prompt appears only for a thumbprint the stored certificates did not supply, the
            // communication certificate first and the application certificate second.
            if (String.IsNullOrEmpty(communicationCertificateIdentifier))
            {
                communicationCertificateIdentifier = ComponentsCommonTools.WybierzCertyfikatZMagazynu(
                    _context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertKomunikacyjnyDlaRejestru, LogDeviceName), selectCertHandler, out certificateFileName);
            }
            if (String.IsNullOrEmpty(applicationCertificateIdentifier))
            {
                applicationCertificateIdentifier = ComponentsCommonTools.WybierzCertyfikatZMagazynu(
                    _context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertAplikacyjnyDlaRejestru, LogDeviceName), selectCertHandler, out certificateFileName);
            }

            //*** przypisanie wartości dla pól
            _loginData.ApplicationName = ComponentsCommonTools.PRG_NAME;
            // CompanyNik is the account's trimmed company identifier, the same value PKO BP sends
            // as ContextId.
            _loginData.CompanyNik = _rachunek.CDCIdentyfikatorFirmy.Trim();
            _loginData.SSLCertificateThumbprint = communicationCertificateIdentifier;
            _loginData.ApplicationCertificateThumbprint = applicationCertificateIdentifier;

            return true;
        }

        /// <summary>
        /// Status text for both send results and status reports comes straight from the service's
        /// own mapping.
        /// </summary>
        public string GetPaymentStatusDescriptionForSendPayments(string _statusCode, string _additionalInfo, IBnkService _bnkService)
        {
            return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
        }
        public string GetPaymentStatusDescriptionForGetPaymentsStatusReport(string _statusCode, string _additionalInfo, IBnkService _bnkService)
        {
            return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
        }

        /// <summary>
        /// Numbers payments in list order starting at 1, with one counter for the whole list rather
        /// than per package. Two payments in package P at positions 1 and 2 get P0001 and P0002,
        /// and a following payment in package Q gets Q0003. Anything that is not a
        /// WrappedPaymentsGroup is cast to WrappedPayment with as.
        /// </summary>
        public static void GeneratePaymentsExpImpIDForSantander(List<ExtendedPaymentToSend> _extendedPayments)
        {
            var paczkaIndex = 1; //licznik wszystkich paczek
            foreach (var paymentToSend in _extendedPayments)
            {
                string generatedExpImpID = null;
                if (paymentToSend.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                {
                    var paymentsGroup = (paymentToSend.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup);
                    generatedExpImpID = GenerateExpImpIdForSantanderPayment(paymentsGroup.zdarzenieOpakowane.PaczkaIdBnk, paczkaIndex);
                    paymentsGroup.zdarzenieOpakowane.ExpImpID = generatedExpImpID;
                }
                else
                {
                    var singlePayment = paymentToSend.PaymentOrPaymentGroupWrapper as WrappedPayment;
                    generatedExpImpID = GenerateExpImpIdForSantanderPayment(singlePayment.PaczkaIdBnk, paczkaIndex);
                    singlePayment.ExpImpID = generatedExpImpID;
                }
                paymentToSend.PaymentRequestData.PaymentAppID = generatedExpImpID;
                paczkaIndex++;
            }

        }

        /// <summary>
        /// Appends the index padded to at least four digits: package P with index 7 gives P0007,
        /// while index 12345 is not truncated and gives P12345.
        /// </summary>
        private static string GenerateExpImpIdForSantanderPayment(string _petitionBankPackageID, int _index)
        {
            return _petitionBankPackageID + _index.ToString("0000");
        }
        /// <summary>
        /// Ustawia na request'cie BatchData, oraz jego wartość BatchIdentifier
        /// </summary>
        /// <param name="_extendedPayments">Przelewy do wysłania do banku</param>
        /// <param name="_request">Request wysyłany do banku przy okazji pojedynczej wysyłki przelewów</param>
        public static void BnkPrepareRequest(List<ExtendedPaymentToSend> _extendedPayments, string _santanderEnteringUserNik, ref SendPaymentsRequest _request)
        {
            //* Slownik laczy PaczkaIdBnk (nazwa petycji) z PaczkaNazwa (nazwa paczki, czyli przelewu, ktory jest podmiotem petycji)
            //* PaczkaIdBnk z PaczkaNazwa stanowi klucz w slowniku, unikajac powtorzen.
            //* Nastepnie konstruowany jest obiekt _request.BatchData, gdzie zapisane zostaja wszystkie rozne "klucze" celem wysylki.

            _request.EnteringUserNik = _santanderEnteringUserNik;
            //Poziom uwierzytelnienia do wykorzystania
            _request.AuthorizationByTokenLevel = AuthorizationByTokenLevelType.L2;

            _request.BatchData = new List<BatchData>(); //lista PaczkaIdBnk (nazwa petycji) - lista wykrojow

            // Tuple keys compare by value, so payments that share both PaczkaIdBnk and PaczkaNazwa
            // collapse into one entry. The signature of the first such payment is kept and later
            // ones are ignored.
            Dictionary<Tuple<string, string>, string> BachIdentfierToPaczkaSignaturePair = new Dictionary<Tuple<string, string>, string>();
            foreach (ExtendedPaymentToSend paymentToSend in _extendedPayments)
            {
                string pertycjaNazwaWeWnetrzna, paymentPackageName, paczkaPodpis;
                // A group reads its package fields from the wrapped event, while a single payment
                // reads them from itself.
                if (paymentToSend.PaymentOrPaymentGroupWrapper is WrappedPaymentsGroup)
                {
                    var paymentsGroup = (paymentToSend.PaymentOrPaymentGroupWrapper as WrappedPaymentsGroup);
                    pertycjaNazwaWeWnetrzna = paymentsGroup.zdarzenieOpakowane.PaczkaIdBnk;
                    paymentPackageName = paymentsGroup.zdarzenieOpakowane.PaczkaNazwa;
                    paczkaPodpis = paymentsGroup.zdarzenieOpakowane.PaczkaPodpisy;
                }
                else
                {
                    var singlePayment = paymentToSend.PaymentOrPaymentGroupWrapper as WrappedPayment;
                    pertycjaNazwaWeWnetrzna = singlePayment.PaczkaIdBnk;
                    paymentPackageName = singlePayment.PaczkaNazwa;
                    paczkaPodpis = singlePayment.PaczkaPodpisy;
                }
                if (!BachIdentfierToPaczkaSignaturePair.ContainsKey(new Tuple<string, string>(pertycjaNazwaWeWnetrzna, paymentPackageName)))
                    BachIdentfierToPaczkaSignaturePair.Add(new Tuple<string, string>(pertycjaNazwaWeWnetrzna, paymentPackageName), paczkaPodpis);
            }

            // Each distinct pair becomes one BatchData, with PaczkaIdBnk as BatchIdentifier and
            // PaczkaNazwa as BatchName. An empty or null signature is sent as null.
            foreach (var bachIdFierToPaczkaSignature in BachIdentfierToPaczkaSignaturePair)
                _request.BatchData.Add(new BatchData() {
                    BatchIdentifier = bachIdFierToPaczkaSignature.Key.Item1,
                    BatchName = bachIdFierToPaczkaSignature.Key.Item2,
                    Sign = String.IsNullOrEmpty(bachIdFierToPaczkaSignature.Value) ? null : bachIdFierToPaczkaSignature.Value
                });

        }
    }
}
