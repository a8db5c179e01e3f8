using TorvoVel.Address;
using TorvoVel.Attribute;
using TorvoVel.Country;
using TorvoVel.Country.Implementation;
using TorvoVel.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorvoVel.Customer.Extensions
{
    /// <summary>
    /// Metody rozszerzające klasyKontrahenta.
    /// </summary>
    public static class CustomerExtensions
    {
        /// <summary>
        /// Ustanawia numer VAT wykorzystując metodę SetVatNumberAuto.
        /// Na podstawie sprawdzonego/ustalonego numeru i prefiksu VAT ustawia właściwość statusu i właściwości płatności VAT Subiekta.
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="vatNumber"></param>
        public static void SetVatNumberAuto2(this ICustomer customer, string vatNumber)
        {
            // The split is done first. The tax flag below, however, uses the raw input: any
            // non-blank text, even one without a recognised prefix, counts as a taxpayer.
            SetVatNumberAuto(customer, vatNumber);

            bool taxPayer = !string.IsNullOrWhiteSpace(vatNumber);
            // UnsetOrDefault with a known flag gives PodmiotGospodarczy for true and
            // OdbiorcaFinalny for false.
            customer.SetStatusAndTaxPayer(CustomerStatuses.UnsetOrDefault, taxPayer);
        }

        /// <summary>
        /// Próbuje ustalić prefix do numeru VAT. Wykorzystuje metodę agent dla klas dziedziczących po interfejsie IAddress.
        /// Wykorzystuje metodę wewnętrzną (.ToVatNumber()).
        /// Zawsze ustawia wartość pola customer.VatNumberPrefix.
        /// </summary>
        /// <param name="vatNumberInput">Numer wejściowy VAT.</param>
        /// <param name="customer">Klasa reprezentująca kontrachenta.</param>
        public static void SetVatNumberAuto(this ICustomer customer, string vatNumber)
        {
            // Blank input clears both fields. Otherwise the helper always succeeds, and a number
            // with no recognised prefix gets prefix "" rather than null.
            if (TryExtractVatNumberParts(vatNumber, out string prefix, out string number))
            {
                customer.VatNumberPrefix = prefix;
                customer.VatNumber = number;
                return;
            }
            customer.VatNumberPrefix = null;
            customer.VatNumber = null;
        }

        /// <summary>
        /// Próbuje ustalić prefix do numeru VAT. Wykorzystuje metodę agent dla klas dziedziczących po interfejsie IAddress.
        /// Wykorzystuje metodę wewnętrzną (.ToVatNumber()).
        /// Zawsze ustawia wartość pola customer.VatNumberPrefix.
        /// </summary>
        /// <param name="vatNumberInput">Numer wejściowy VAT.</param>
        /// <param name="customer">Klasa reprezentująca kontrachenta.</param>
        public static void SetVatNumberAuto(this ICustomerAddress customerAddress, string vatNumber)
        {
            // Same rules as the ICustomer overload, applied to an address.
            if (TryExtractVatNumberParts(vatNumber, out string prefix, out string number))
            {
                customerAddress.VatNumberPrefix = prefix;
                customerAddress.VatNumber = number;
                return;
            }
            customerAddress.VatNumberPrefix = null;
            customerAddress.VatNumber = null;
        }

        /// <summary>
        /// Próba przyporządkowania danych z pola VatNumber na prefixVat i samą liczbę.
        /// jezeli ma w prefixie liczbę to takie dane pomijane sa w przypisaniu
        /// </summary>
        /// <param name="vatNumber"></param>
        /// <param name="prefix"></param>
        /// <param name="number"></param>
        private static bool TryExtractVatNumberParts(string vatNumber, out string prefix, out string number)
        {
            prefix = null;
            number = null;

            // usuwanie znaków - dwa spotykane najczęściej

            if (string.IsNullOrWhiteSpace(vatNumber))
            {
                return false;
            }
            // Only dashes and spaces are removed. Example: "PL 123-456-32-18" becomes
            // "PL1234563218".
            string input = vatNumber.Replace("-", "").Replace(" ", "");
            // minimalny numer z liczbami i literami to 2x litera + 2x cyfra 
            if (input.Length > 2
                && !input.Contains(",") // jest problem z tym przecikinkiem w adr_Vat
                && char.IsNumber(input[0]) == false
                && char.IsNumber(input[1]) == false
                && char.IsNumber(input[2]) == true)
            {
                string prefixTemp2Chars = input.Substring(0, 2);
                CountryService vatPrefixService = new CountryService();
                // The two letters count as a prefix only when CountryService knows them. Otherwise
                // the whole string, letters included, is kept as the number.
                if (vatPrefixService.GetCountry(prefixTemp2Chars) != null)
                {
                    prefix = prefixTemp2Chars;
                    // Example: "PL1234563218" gives prefix "PL" and number "1234563218".
                    number = input.Substring(2);
                    return true;
                }
            }
            // Reached for numbers without a recognised prefix; it still returns true, so callers
            // store the cleaned input.
            prefix = string.Empty;
            number = input;
            return true;
        }

        /// <summary>
        /// Ustalanie statusu kontrahenta na podstawie danych podatnika.
        /// </summary>
        /// <param name="statusNew">Nowy status kontrahenta.</param>
        /// <param name="taxPayer">Czy jest podatnikiem true lub false, null bez zmian.</param>
        public static void SetStatusAndTaxPayer(this ICustomer customer, CustomerStatuses status, bool? taxPayer)
        {
            // Statuses not listed fall through to default and change nothing.
            switch (status)
            {
                case CustomerStatuses.OdbiorcaFinalny:
                    customer.Status = status;
                    // A final recipient is never a VAT payer, whatever taxPayer says.
                    customer.VatPayer = false;
                    break;
                case CustomerStatuses.PodmiotGospodarczy:
                    customer.Status = status;
                    if (taxPayer.HasValue)
                    {
                        customer.VatPayer = taxPayer.Value;
                    }
                    else
                    {
                        // With no flag given, a business defaults to VAT payer.
                        customer.VatPayer = true;
                    }
                    break;
                // The status is inferred from the flag; without a flag the status is set to
                // UnsetOrDefault and VatPayer is left as it was.
                case CustomerStatuses.UnsetOrDefault:
                    // tylko podatnik - ustalenie statusu nadrzędnego
                    if (taxPayer.HasValue)
                    {
                        // ustalenie statusu
                        if (taxPayer.Value)
                        {
                            customer.Status = CustomerStatuses.PodmiotGospodarczy;
                        }
                        else
                        {
                            customer.Status = CustomerStatuses.OdbiorcaFinalny;
                        }
                        customer.VatPayer = taxPayer.Value;
                    }
                    else
                    {
                        customer.Status = status;
                        // nie modyfikowane pole customer.VatPayer
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// "Naprawienie" statusu i opłaty VAT kotrachenta.
        /// </summary>
        public static void SetStatusAndTaxPayer_V1(this ICustomer customer)
        {
            // The status follows from whether VatNumber is present: present gives
            // PodmiotGospodarczy and payer, absent gives OdbiorcaFinalny and non-payer.
            customer.SetStatusAndTaxPayer(CustomerStatuses.UnsetOrDefault, !string.IsNullOrWhiteSpace(customer.VatNumber));
        }

        /// <summary>
        /// "Naprawienie" statusu i opłaty VAT kotrachenta.
        /// </summary>
        public static void SetStatusAndTaxPayer_V2(this ICustomer customer)
        {
            // Always sets PodmiotGospodarczy; only VatPayer depends on whether VatNumber is
            // present.
            if (string.IsNullOrWhiteSpace(customer.VatNumber))
            {
                customer.SetStatusAndTaxPayer(CustomerStatuses.PodmiotGospodarczy, false);
            }
            else
            {
                customer.SetStatusAndTaxPayer(CustomerStatuses.PodmiotGospodarczy, true);
            }
        }

        /// <summary>
        /// Origin is left unchanged when there is no main address or its CountryISO is null. Poland
        /// is checked before the EU, so a Polish code always gives PL.
        /// </summary>
        public static void FixCustomerOrigin(this ICustomer customer, ICountryService countryService)
        {
            string countryISO = null;
            if (customer.AddressMain != null)
            {
                countryISO = customer.AddressMain.CountryISO;
            }
            if (countryISO != null)
            {
                if (countryService.IsPL(countryISO))
                {
                    customer.CustomerOrigin = CustomerOrigins.PL;
                }
                else if (countryService.IsUE(countryISO))
                {
                    customer.CustomerOrigin = CustomerOrigins.UE;
                }
                else
                {
                    customer.CustomerOrigin = CustomerOrigins.NonUE;
                }
            }
        }

        /// <summary>
        /// Połączenie pełnej nazwy kontrachenta.
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        public static string GetFullName(this ICustomer customer)
        {
            List<string> names = new List<string>();
            if (!string.IsNullOrWhiteSpace(customer.Name1))
            {
                names.Add(customer.Name1);
            }
            if (!string.IsNullOrWhiteSpace(customer.Name2))
            {
                names.Add(customer.Name2);
            }
            if (!string.IsNullOrWhiteSpace(customer.Name3))
            {
                names.Add(customer.Name3);
            }

            // Returns "" rather than null when all three names are blank.
            if (names.Any())
            {
                return String.Join(" ", names);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Wyciąga najbardziej zrozumiałe wartości i łączy w jadną wartość.
        /// </summary>
        /// <returns></returns>
        public static string ToLongString(this ICustomer customer)
        {
            // Each non-blank field goes on its own line, with no leading or trailing newline; a
            // customer with no fields set gives "".
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(customer.Code))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("Kod: {0}", customer.Code);
            }
            if (!string.IsNullOrWhiteSpace(customer.Name1))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("Nazwa: {0}", customer.Name1);
            }
            if (!string.IsNullOrWhiteSpace(customer.Name2))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("{0}", customer.Name2);
            }
            if (!string.IsNullOrWhiteSpace(customer.Name3))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("{0}", customer.Name3);
            }
            if (!string.IsNullOrWhiteSpace(customer.Login))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("Login: {0}", customer.Login);
            }
            // Printed when either part is present, so a prefix on its own is still shown.
            if (!string.IsNullOrWhiteSpace(customer.VatNumberPrefix) || !string.IsNullOrWhiteSpace(customer.VatNumber))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("NIP: {0}{1}", customer.VatNumberPrefix, customer.VatNumber);
            }
            if (customer.CustomerType != null)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("Typ kontrahenta: {0}", customer.CustomerType);
            }
            if (customer.EInvoice != null)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                // Null EInvoice is left out; only a value that was sent prints Tak or Nie.
                sb.AppendFormat("E-Faktura: {0}", customer.EInvoice.Value ? "Tak" : "Nie");
            }
            if (!string.IsNullOrWhiteSpace(customer.Description))
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendFormat("Opis: {0}", customer.Description);
            }
            return sb.ToString();
        }
    }
}
