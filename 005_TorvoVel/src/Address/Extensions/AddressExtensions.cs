/*
 * Normalises VAT numbers and builds display strings from an address. SetVatNumberAuto splits a raw
 * VAT value into prefix and number. The Get* methods join address parts into one string and return
 * an empty string when the address is null.
 */
using System.Linq;

namespace TorvoVel.Address.Extensions
{
    public static class AddressExtensions
    {
        /// <summary>
        /// Strips hyphens and spaces, then treats two leading non-digit characters as the prefix.
        /// For example, "PL 123-456" becomes prefix "PL" and number "123456". A null input clears
        /// both fields.
        /// </summary>
        public static void SetVatNumberAuto(this IAddress address, string vatNumber)
        {
            if (vatNumber == null)
            {
                address.VatNumber = null;
                address.VatNumberPrefix = null;
                return;
            }
            var fixedVatNumber = vatNumber.Replace("-", "")
                .Replace(" ", "");
            // Needs more than two characters, so a bare "PL" is stored whole as the number with an
            // empty prefix.
            if (fixedVatNumber.Length > 2 && !char.IsNumber(fixedVatNumber[0]) && !char.IsNumber(fixedVatNumber[1]))
            {
                address.VatNumberPrefix = fixedVatNumber.Substring(0, 2);
                address.VatNumber = fixedVatNumber.Substring(2);
            }
            else
            {
                address.VatNumber = fixedVatNumber;
                // The prefix is set to an empty string, not null, so callers can tell "no prefix
                // found" apart from "no VAT number".
                address.VatNumberPrefix = string.Empty;
            }
        }

        public static string GetBuildingNoFlatNo(this IAddress address)
        {
            // Blank parts are dropped before joining. BuildingNo "12" with FlatNo "3" gives
            // "12/3", and "12" alone gives "12" with no slash.
            var list = new[] { address?.BuildingNo, address?.FlatNo }
                .Where(a => !string.IsNullOrWhiteSpace(a));

            return string.Join("/", list);
        }

        public static string GetStreet1Street2(this IAddress address)
        {
            // string.Join turns null parts into empty strings but keeps the separator, so Street1
            // "Main" with a null Street2 gives "Main ".
            return string.Join(" ", address?.Street1, address?.Street2);
        }

        public static string GetStreetNameAndNumber(this IAddress address)
        {
            return string.Join(" ", address?.GetStreet1Street2(), address?.GetBuildingNoFlatNo());
        }

        public static string GetFullName(this IAddress address)
        {
            // A null middle name leaves a double space, which Replace collapses and Trim strips at
            // the ends. For example, "Acme", null, "Ltd" becomes "Acme Ltd".
            return string.Join(" ", address?.Name1, address?.Name2, address?.Name3)
                .Replace("  ", " ")
                .Trim();
        }
    }
}
