/*
 * Builds an account-number verification record for one bank event, loaded as IZdarzenieKB by its
 * BZd_BZdID. TryBuildDocumentToCheck opens a session through the base class, checks change
 * restrictions on the event's register and asks the event whether its account can be verified. It
 * then requires the subject to be an IKontrahent and fills KbDocumentWithAccountNumberToCheck.
 * Every skip returns false, and the session is disposed in finally on every path, including
 * exceptions.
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
    public class BZdVerificationStrategy : KbDocumentVerificationStrategyBase
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(BZdVerificationStrategy));

        /// <summary>
        /// Restriction object and display name that the base CheckRestrictions uses for payments.
        /// </summary>
        protected override ObiektZakazuDoKas ObiektZakazu => ObiektZakazuDoKas.Platnosc;

        protected override string NazwaObiektuDlaZakazu => CustomerResources.Platnosc;

        public BZdVerificationStrategy(OptimaContext context) : base(context)
        {
        }

        public override bool TryBuildDocumentToCheck(int docId, ILog log, out KbDocumentWithAccountNumberToCheck doc, out string skipMessage)
        {
            doc = null;
            skipMessage = null;

            // ID 0, like a subject that is not a contractor, is skipped silently: false with a
            // null skipMessage.
            if (docId == 0)
            {
                return false;
            }

            CDNBase.IAdoSession session = null;
            try
            {
                session = CreateSession();

                var zdarzenie = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", $"BZd_BZdID = {docId}");

                try
                {
                    // A restriction arrives as OptimaMessageException and becomes a skip message
                    // prefixed with the event's NumerOpis; other exceptions propagate after the
                    // session is disposed.
                    CheckRestrictions(zdarzenie.Rachunek.ID, zdarzenie.Rachunek.Symbol);
                }
                catch (OptimaMessageException e)
                {
                    skipMessage = $"{zdarzenie.NumerOpis} - {e.Message}";

                    return false;
                }

                if (!CanPaymentAccountNumberCheckBeVerify(zdarzenie, out string message))
                {
                    skipMessage = message;
                    return false;
                }

                var kontrahent = zdarzenie.Podmiot as CDNHeal.IKontrahent;
                if (kontrahent == null)
                {
                    return false;
                }

                // BankId stays null when the event has no bank; any nonzero IBAN value becomes
                // true.
                var bankId = zdarzenie.Bank?.ID;
                doc = new KbDocumentWithAccountNumberToCheck()
                {
                    DocType = TypDokumentuKB.BankZdarzenieIn,
                    DocId = docId,
                    DocNumber = zdarzenie.NumerOpis,
                    CounterpartyId = kontrahent.ID,
                    CounterpartyNip = kontrahent.Nip,
                    CounterpartyAcronym = kontrahent.Akronim,
                    AccountNumber = zdarzenie.RachunekNr,
                    BankId = bankId,
                    IBAN = zdarzenie.IBAN != 0
                };

                return true;
            }
            finally
            {
                DisposeSession(session);
            }
        }

        /// <summary>
        /// Maps the event's WeryfRach_SprawdzWarunki result to go or skip: codes 0 and 3 allow
        /// verification, every other code gives false with a reason.
        /// </summary>
        private static bool CanPaymentAccountNumberCheckBeVerify(IZdarzenieKB paymentDocument, out string skipMessage)
        {
            // The header puts the account number in brackets with a leading space, or nothing when
            // it is empty, and ends with a space before the reason; RachunekNr "123" gives "
            // [123]".
            var message = String.Format(CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_NieMoznaWykonac, String.IsNullOrEmpty(paymentDocument.RachunekNr) ? "" : $" [{paymentDocument.RachunekNr}]") + " ";
            skipMessage = String.Empty;

            var result = paymentDocument.WeryfRach_SprawdzWarunki(1, 1);

            if (result == 0)
            {
                return true;
            }
            else if (result == 3)
            {
                /* mozna oznaczyc "POT" platnosc bez wybranego rachunku bankowego, traktujmy to jak platnosc do weryfikacji */
                return true;
            }
            else
            {
                // An unlisted code, such as 9, leaves only the header text as the skip message.
                switch (result)
                {
                    case 1:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_PrzelewWRejestrzeNieBankowym;
                        break;
                    case 2:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_PrzelewNieJestRozchodem;
                        break;
                    case 4:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_PlatnoscNiepodlegajacaRozliczeniu;
                        break;
                    case 5:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_BrakNumeruRachunku;
                        break;
                    case 6:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_PodmiotToNieKontrahent;
                        break;
                    case 7:
                        message += CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_KontrahentNiePolskiNIP;
                        break;
                    case 8:
                        // Code 8 fills the limit into the reason text as the decimal 15000.
                        message += String.Format(CustomerResources.seryjnaWeryfikacjaNumeruRachunkuNaPlatnosciach_Powod_KwotaPlatnosciNieWiekszaNizLimit, 15000m);
                        break;
                }
                skipMessage = message;
                return false;
            }
        }
    }
}
