namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    using global::CDCService.CDC;
    using Optima.Common;
    using Optima.Common.Enums;
    using Optima.Common.Logic.Resources;
    using System;
    
    /// <summary>
    /// Zawiera informacje o statusie przelewu oczekującego w systemie bankowym
    /// </summary>
    public class CDCStatusPrzelewu
    {
        /// <summary>
        /// Identyfkiator komunikatu CDC
        /// </summary>
        public string IdentKomunikatu;

        /// <summary>
        /// CDCIdentPrzelewuOptima 
        /// </summary>
        public string IdentPrzelewuOptima;

        /// <summary>
        /// Identyfkiator przelewu w systemie bankowym prz wygenerowaniu komunikatu CDCStatus
        /// </summary>
        public string IdentPrzelewuBank;

        /// <summary>
        /// Operacja ok
        /// </summary>
        public bool operacjaOK;

        /// <summary>
        /// Kod komunikatu
        /// </summary>
        public TransactionIndividualStatus3Code kodKomunikatu;

        /// <summary>
        /// Treść komunikatu
        /// </summary>
        public string tekstKomunikatu;

        /// <summary>
        /// Data komunikatu
        /// </summary>
        public DateTime dataKomunikatu;

        public string uwagi;

        /// <summary>
        /// Kopiuje wszystkie wlasciwosci do przekazanego obiektu
        /// </summary>
        public void KopiujWlasciwosciDo(ref CDCStatusPrzelewu _stat)
        {
            // Copies every field, including uwagi, so the target ends up identical; the ref only
            // allows the caller's variable to be replaced, and a null target throws on the first
            // assignment.
            _stat.IdentKomunikatu = this.IdentKomunikatu;
            _stat.IdentPrzelewuOptima = this.IdentPrzelewuOptima;
            _stat.IdentPrzelewuBank = this.IdentPrzelewuBank;
            _stat.operacjaOK = this.operacjaOK;
            _stat.kodKomunikatu = this.kodKomunikatu;
            _stat.tekstKomunikatu = this.tekstKomunikatu;
            _stat.dataKomunikatu = this.dataKomunikatu;
            _stat.uwagi = this.uwagi;
        }


        /// <summary>
        /// Oblicza tekst komunikatu na podstawie wartości kodKomunikatu
        /// </summary>
        /// <param name="_cdcWariant">Aktywny wariant usługi CDC</param>
        public string ObliczTekstKomunikatu(CDCWariant _cdcWariant)
        {
            // Uses the code held in this object; the variant is still needed because i_999 maps to
            // different text in each variant.
            return ObliczTekstKomunikatu(this.kodKomunikatu, _cdcWariant);
        }


        /// <summary>
        /// Blicza tekst komunikatu na podstawie parametru _kodKomunikatu i wariantu usługi CDC
        /// </summary>
        /// <param name="_kodKomunikatu">Kod statusu przelewu z serwisu CDC</param>
        public string ObliczTekstKomunikatu(TransactionIndividualStatus3Code _kodKomunikatu, CDCWariant _cdcWariant)
        {
            // Every path of the switch assigns a resource text, so an empty string is never
            // returned.
            string tekstKomunikatu = string.Empty;
            switch (_kodKomunikatu)
            {
                case TransactionIndividualStatus3Code.i_111:
                    tekstKomunikatu = CashAndBankResources.cdcStatWprowadzone;
                    break;
                case TransactionIndividualStatus3Code.i_112:
                    tekstKomunikatu = CashAndBankResources.cdcStatOdrzucone;
                    break;
                case TransactionIndividualStatus3Code.i_114:
                    tekstKomunikatu = CashAndBankResources.cdcStatOczekujace;
                    break;
                case TransactionIndividualStatus3Code.i_115:
                    tekstKomunikatu = CashAndBankResources.cdcStatZaakceptowanePodpisane;
                    break;
                case TransactionIndividualStatus3Code.i_117:
                    tekstKomunikatu = CashAndBankResources.cdcStatWSystemieBankowym;
                    break;
                case TransactionIndividualStatus3Code.i_119:
                    tekstKomunikatu = CashAndBankResources.cdcStatWykonane;
                    break;
                case TransactionIndividualStatus3Code.i_999:
                    // The same code i_999 means cancelled only in CDCWariant2 and modified in
                    // every other variant, so the variant must be passed through.
                    tekstKomunikatu = (_cdcWariant == CDCWariant.CDCWariant2) ? CashAndBankResources.cdcStatAnulowane : CashAndBankResources.cdcStatZmodyfikowane;
                    break;
                default:
                    // Any code not listed, including codes added to the enum later, gets the
                    // unrecognised-status text instead of an exception.
                    tekstKomunikatu = CashAndBankResources.cdcStatNierozpoznany;
                    break;
            }

            return tekstKomunikatu;
        }


        /// <summary>
        /// Oblicza stan zdarzenia kasowo bankowego na podstawie parametru CDCStatus
        /// </summary>
        public StanZdarzenia ObliczStanZdarzeniaKB()
        {
            // Same mapping as the overload, applied to the code held in this object.
            return ObliczStanZdarzeniaKB(this.kodKomunikatu);
        }


        /// <summary>
        /// Oblicza stan zdarzenia kasowo bankowego na podstawie parametru CDCStatus
        /// </summary>
        public StanZdarzenia ObliczStanZdarzeniaKB(TransactionIndividualStatus3Code _kodKomunikatu)
        {
            switch (_kodKomunikatu)
            {
                // Rejected and cancelled/modified transfers return the event to Oczekujace, so the
                // payment counts as still pending on the Optima side.
                case TransactionIndividualStatus3Code.i_112: //Odrzucony
                case TransactionIndividualStatus3Code.i_999: //Anulowane/zmodyfikowane
                    return StanZdarzenia.Oczekujace;

                // Only an executed transfer (i_119, or ACSC: settlement completed) marks the event as Wykonane.
                case TransactionIndividualStatus3Code.ACSC:
                case TransactionIndividualStatus3Code.i_119:
                    return StanZdarzenia.Wykonane;

                // Every other code (entered, pending, accepted, in the bank system), including
                // unrecognised ones, leaves the event CzekaNaZeskanowanie.
                default:
                    return StanZdarzenia.CzekaNaZeskanowanie;
            }
        }
    }
}
