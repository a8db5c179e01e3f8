/*
 * CustomerUtils copies identity, address and contact data from a dynamic record onto a contractor
 * object, and decides whether a bank account number should be verified for a document amount.
 * AktualizujDaneGusKontrahenta overwrites name, tax and address fields but fills contact fields
 * only where they are empty, and marks the contractor inactive when the record's Wykreslony flag
 * is set. Both CzyWeryfikowacNumerRachunkuDlaDanejKwoty overloads compare the amount against a
 * limit of 15000, which drops to zero when a configuration key or the _bezLimitu argument says so.
 * All settings are read through the OptimaContext given to the constructor.
 */
#pragma warning disable CS1591

using System;
using CDNHeal;

using Invoice = CDNHeal.Invoice;
using Optima.Common.Helpers;
using IKontrahent = CDNHeal.IKontrahent;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerUtils
    {
        /// <summary>
        /// Supplies the Wojewodztwa list and the ConfigAccess flags read below; it is assigned only
        /// in the constructor.
        /// </summary>
        private readonly OptimaContext _context;

        /// <summary>
        /// Members of customerData are bound at runtime, so a record lacking any member read here
        /// throws at the point of use rather than at compile time.
        /// </summary>
        public void AktualizujDaneGusKontrahenta(ref IKontrahent customer, dynamic customerData, bool calledFromEditForm)
        {
            // Outside the edit form, a record flagged Wykreslony skips the whole update and is
            // only deactivated further down.
            if (calledFromEditForm || !customerData.Wykreslony)
            {
                NameSplitter.Split(customerData.Nazwa, 50, 50, out string s1, out string s2, out string s3);
                string _wojewodztwo = customerData.Wojewodztwo.Replace(" ", string.Empty);
                // Spaces are stripped from the incoming name, which is then matched
                // case-insensitively. The configured spelling is stored, so an input differing
                // only in spaces or letter case is normalised. If nothing matches, an empty string
                // is stored.
                string wojewodztwo = _context.ConfigService.Wojewodztwa.Find((string w) => { return w.Equals(_wojewodztwo, System.StringComparison.CurrentCultureIgnoreCase); }) ?? string.Empty;
                string houseNumber = customerData.NrNieruchomosci;
                string flatNumber = customerData.NrLokalu;
                // Both values are passed by ref and may be changed. They are used only when the
                // street is stored without its number.
                PostAddressHelper.ConvertHouseNumber(ref houseNumber, ref flatNumber);

                customer.Nip = customerData.Nip;
                customer.Regon = customerData.Regon;
                customer.Nazwa1 = s1;
                customer.Nazwa2 = s2;
                customer.Nazwa3 = s3;
                customer.Adres.Kraj = "Polska";
                customer.KrajISO = "PL";
                customer.Adres.Wojewodztwo = wojewodztwo;
                customer.Adres.Powiat = customerData.Powiat;
                customer.Adres.Miasto = customerData.Miejscowosc;
                // With OOddzialowa set, the whole street line goes into Ulica, and NrDomu and
                // NrLokalu keep their previous values.
                if (_context.ConfigAccess.OOddzialowa)
                    customer.Adres.Ulica = customerData.Ulica;
                else
                {
                    customer.Adres.Ulica = customerData.UlicaBezNr;
                    customer.Adres.NrDomu = houseNumber;
                    customer.Adres.NrLokalu = flatNumber;
                }
                customer.Adres.KodPocztowyZKreska = customerData.KodPocztowy;
                customer.Adres.Poczta = customerData.Poczta;
                // Telephone, fax, e-mail and URL are filled only when the contractor has none and
                // the record has one, so values already entered are kept.
                if (string.IsNullOrEmpty(customer.Telefon) && !string.IsNullOrEmpty(customerData.Telefon))
                {
                    customer.Telefon = customerData.Telefon;
                }
                if (string.IsNullOrEmpty(customer.Fax) && !string.IsNullOrEmpty(customerData.Fax))
                {
                    customer.Fax = customerData.Fax;
                }
                if (string.IsNullOrEmpty(customer.Email) && !string.IsNullOrEmpty(customerData.EMail))
                {
                    customer.Email = customerData.EMail;
                }
                if (string.IsNullOrEmpty(customer.URL) && !string.IsNullOrEmpty(customerData.Url))
                {
                    customer.URL = customerData.Url;
                }
            }
            // This runs even when called from the edit form. The flag is only ever set to 1 here,
            // never cleared.
            if (customerData.Wykreslony)
            {
                customer.Nieaktywny = 1;
            }
        }

        public const decimal WERYF_RACH_LIMIT = 15000;

        public const decimal WERYF_RACH_LIMIT_NOWY = 15000;

        /// <summary>
        /// Reading the key as true means the limit does not apply, so any nonzero amount in the
        /// checked direction triggers verification.
        /// </summary>
        public bool CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku
        {
            get
            {
                if (_context.ConfigAccess.GetBoolValue("WeryfRachNiezaleznieOdKwotyDok"))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Sprawdza, czy należy weryfikować numer rachunku dla danej wartości - z uwzględnieniem limitów 
        /// </summary>
        /// <param name="_kwota">Kwota do zweryfikowania</param>
        /// <param name="_sprawdzUjemne">Sprawdz też czy to korekta dodatnia</param>
        /// <param name="_bezLimitu">Zawsze weryfikuj</param>
        /// <returns></returns>
        public bool CzyWeryfikowacNumerRachunkuDlaDanejKwoty(decimal _kwota, bool _sprawdzUjemne = false, bool _bezLimitu = false)
        {
            decimal limit = WERYF_RACH_LIMIT;
            // Either switch lowers the limit from 15000 to 0.
            if (!this.CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku || _bezLimitu)
            {
                limit = 0;
            }
            if (_sprawdzUjemne)
            {
                // The comparison is strict. With the limit at 15000, -20000 needs verification and
                // -15000 does not. With limit 0, any negative amount does.
                if (_kwota < -limit)
                {
                    return true;
                }
            }
            else
            {
                // The comparison is strict. With the limit at 15000, 15000.01 needs verification
                // and 15000 does not. Negative amounts never pass this branch.
                if (_kwota > limit)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sprawdza, czy należy weryfikować numer rachunku dla danej wartości - z uwzględnieniem limitów 
        /// </summary>
        /// <param name="_kwota">Kwota do zweryfikowania</param>
        /// <param name="_data">Data dokumentu</param>
        /// <param name="_sprawdzUjemne">Sprawdz też czy to korekta dodatnia</param>
        /// <param name="_bezLimitu">Zawsze weryfikuj</param>
        /// <returns></returns>
        public bool CzyWeryfikowacNumerRachunkuDlaDanejKwoty(decimal _kwota, DateTime _data, bool _sprawdzUjemne = false, bool _bezLimitu = false)
        {
            // The limit and comparisons are the same as in the overload without a date.
            decimal limit = WERYF_RACH_LIMIT;
            if (!this.CzyObowiazujeLimitKwotyPrzyWeryfikacjiNumeruRachunku || _bezLimitu)
            {
                limit = 0;
            }
            if (_sprawdzUjemne)
            {
                if (_kwota < -limit)
                {
                    return true;
                }
            }
            else
            {
                if (_kwota > limit)
                {
                    return true;
                }
            }
            return false;
        }

        public CustomerUtils(OptimaContext context)
        {
            this._context = context;
        }
    }
}
