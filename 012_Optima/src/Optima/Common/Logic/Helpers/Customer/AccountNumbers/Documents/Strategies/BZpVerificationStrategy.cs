/*
 * Builds the record that serial account-number verification checks for one cash/bank entry, or
 * reports why that entry is skipped. TryBuildDocumentToCheck opens a session through the base
 * class, loads the entry, and runs the register restriction check and then the entry's own
 * condition check. Only after both pass does it copy the counterparty and account data into a
 * KbDocumentWithAccountNumberToCheck. Skip reasons come either from the restriction exception's
 * message or from the result-code mapping in CanPaymentAccountNumberCheckBeVerify. The session is
 * released in finally on every path: success, skip or exception.
 */
using OP_KASBOLib;
using System;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Model;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Strategies
{
    /// <summary>
    /// Same flow as the payment strategy, but for cash/bank entries (BZp records); the entry check
    /// has no code 3 and no amount-limit code.
    /// </summary>
    public class BZpVerificationStrategy : KbDocumentVerificationStrategyBase
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(BZpVerificationStrategy));

        protected override ObiektZakazuDoKas ObiektZakazu => ObiektZakazuDoKas.ZapisKB;


        protected override string NazwaObiektuDlaZakazu => CustomerResources.ZapisKB;

        public BZpVerificationStrategy(OptimaContext context) : base(context)
        {
        }

        /// <summary>
        /// Returns false with a null skipMessage for id 0 or a subject that is not a counterparty;
        /// otherwise a false result carries a reason.
        /// </summary>
        public override bool TryBuildDocumentToCheck(int docId, ILog log, out KbDocumentWithAccountNumberToCheck doc, out string skipMessage)
        {
            doc = null;
            skipMessage = null;

            if (docId == 0)
            {
                return false;
            }

            // Declared outside the try so that finally can reach it; if CreateSession throws,
            // DisposeSession receives null.
            CDNBase.IAdoSession session = null;
            try
            {
                session = CreateSession();

                // The entry is looked up by a filter on BZp_BZpID; docId is an int, so the
                // interpolated filter is always numeric.
                var zapis = (IZapisKB)session.CreateObject("CDN.ZapisyKB", $"BZp_BZpID = {docId}");

                // A locked register yields a skip message prefixed with the entry number instead
                // of an exception.
                try
                {
                    CheckRestrictions(zapis.Rachunek.ID, zapis.Rachunek.Symbol);
                }
                catch (OptimaMessageException e)
                {
                    // For entry number "KP/1" and exception message "X", the skip message becomes
                    // "KP/1 - X".
                    skipMessage = $"{zapis.NumerOpis} - {e.Message}";

                    return false;
                }

                // Runs after the restriction check, so a locked register is reported instead of
                // any entry-level reason.
                if (!CanPaymentAccountNumberCheckBeVerify(zapis, out string message))
                {
                    skipMessage = message;
                    return false;
                }

                // The subject is cast with as, so a subject that is not an IKontrahent gives null.
                // The method then returns false with skipMessage still null, and the caller gets
                // no reason.
                var kontrahent = zapis.Podmiot as CDNHeal.IKontrahent;
                if (kontrahent == null)
                {
                    return false;
                }

                // An entry without a bank leaves BankId null rather than throwing.
                var bankId = zapis.Bank?.ID;
                doc = new KbDocumentWithAccountNumberToCheck()
                {
                    DocType = TypDokumentuKB.BankCashZapis,
                    DocId = docId,
                    DocNumber = zapis.NumerOpis,
                    CounterpartyId = kontrahent.ID,
                    CounterpartyNip = kontrahent.Nip,
                    CounterpartyAcronym = kontrahent.Akronim,
                    AccountNumber = zapis.RachunekNr,
                    BankId = bankId,
                    IBAN = zapis.IBAN != 0
                };

                return true;
            }
            finally
            {
                DisposeSession(session);
            }
        }

        /// <summary>
        /// Any non-zero result code refuses the entry; codes without a case get only the general
        /// prefix.
        /// </summary>
        private static bool CanPaymentAccountNumberCheckBeVerify(IZapisKB paymentDocument, out string skipMessage)
        {
            // The account number goes into the format only when it is present; for "123" the
            // inserted text is " [123]". The trailing space separates the prefix from the reason
            // added below.
            var message = String.Format(CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_NieMoznaWykonac, String.IsNullOrEmpty(paymentDocument.RachunekNr) ? "" : $" [{paymentDocument.RachunekNr}]") + " ";
            // On success the out message is empty rather than null, unlike the skip paths in
            // TryBuildDocumentToCheck that leave it null.
            skipMessage = String.Empty;

            var result = paymentDocument.WeryfRach_SprawdzWarunki();

            if (result == 0)
            {
                return true;
            }
            else
            {
                switch (result)
                {
                    case 1:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_Powod_ZapisWRejestrzeNieBankowym;
                        break;
                    case 2:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_Powod_ZapisNieJestRozchodem;
                        break;
                    case 4:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_Powod_ZapisNiepodlegajacaRozliczeniu;
                        break;
                    case 5:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_Powod_BrakNumeruRachunku;
                        break;
                    case 6:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_Powod_PodmiotToNieKontrahent;
                        break;
                    case 7:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaZapisachKB_Powod_KontrahentNiePolskiNIP;
                        break;
                }
                skipMessage = message;
                return false;
            }
        }
    }
}
