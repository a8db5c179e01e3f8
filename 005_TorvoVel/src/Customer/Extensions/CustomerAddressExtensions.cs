using System;
using System.Linq;

namespace TorvoVel.Customer.Extensions
{
    /// <summary>
    /// Rozszerzenia dla ICustomerAddress.
    /// </summary>
    public static class CustomerAddressExtensions
    {
        /// <summary>
        /// Tworzy dwa pola tekstowe dla pol Street1 i Street2.
        /// </summary>
        /// <param name="customerAddres"></param>
        /// <param name="street"></param>
        /// <param name="houseNb">Numer budynku.</param>
        /// <param name="apartmentNb">Numer lokalu.</param>
        /// <param name="street2"></param>
        /// <param name="Street1MaxLenght">Maksymalna długość pola SubiektIds.TABELKA_KONTRAHENTOW_POLE_ULICA.</param>
        /// <param name="Street2MaxLenght">Maksymalna długość pola SubiektIds.TABELKA_KONTRAHENTOW_POLE_ULICA2.</param>
        public static void SetStreetAddress(this ICustomerAddress customerAddres, string street, string houseNb,
            string apartmentNb, string street2, int? Street1MaxLenght, int? Street2MaxLenght)
        {
            // Null street and second line are treated as "", so Street1 and Street2 are never set
            // to null.
            string strt2 = street ?? string.Empty;
            string str2 = (street2 ?? string.Empty);
            bool isHouseNbEmpty = string.IsNullOrWhiteSpace(houseNb);
            bool isApartNbEmpty = string.IsNullOrWhiteSpace(apartmentNb);

            // full streat  1 - Gdzieżtam 
            // houseNb = "21"
            // apartmentNb = ""
            // full streat 1= Gdzieżtam 21
            if (!isHouseNbEmpty)
            {
                strt2 = strt2 + " " + houseNb;
            }

            // full streat 1 - Gdzieżtam 
            // houseNb = "21"
            // apartmentNb = "37"
            // full streat 1= Gdzieżtam 21/37
            if (!isHouseNbEmpty && !isApartNbEmpty)
            {
                strt2 += "/";
            }

            // full streat 1 - Gdzieżtam 
            // houseNb = ""
            // apartmentNb = "37"
            // full streat 1= Gdzieżtam 37
            if (!isApartNbEmpty)
            {
                strt2 += apartmentNb;
            }

            // Limits apply only when both are given; passing just one throws below.
            if (Street1MaxLenght != null && Street2MaxLenght != null)
            {
                // When either line is too long, both are joined with a space and split again.
                // Street1 takes the first Street1MaxLenght characters, Street2 the rest, cut to
                // its limit. Example with both limits 10: "Długa 12/3A" and "" give "Długa 12/3"
                // and "A ".
                if (strt2.Length > Street1MaxLenght.Value || str2.Length > Street2MaxLenght.Value)
                {
                    string input = strt2 + " " + str2; // np "ulica33/3 pietro/mieszkanie 15AC lokal 2233"
                    strt2 = input.Substring(0, Math.Min(input.Length, Street1MaxLenght.Value));
                    str2 = input.Substring(strt2.Length);
                    if (str2.Length > Street2MaxLenght.Value)
                    {
                        // Text beyond both limits is dropped.
                        str2 = str2.Substring(0, Street2MaxLenght.Value);
                    }
                }
            }
            else if (Street1MaxLenght != null || Street2MaxLenght != null)
            {
                throw new ArgumentException("Należy podać obie maksymalne długości pól ulicy albo żadnej.");
            }

            customerAddres.Street1 = strt2;
            customerAddres.Street2 = str2;
        }


        /// <summary>
        /// Zwraca pełną nazwę z połączenia pól Street1 i Street2. Czasami jest to zintegrowane pole z ulicą i nr budynki,
        /// czasami jest to ulica i lokal.
        /// </summary>
        /// <returns></returns>
        public static string GetFullStreetAddress(this ICustomerAddress customerAddress)
        {
            // Trim removes the joining space when either part is empty.
            return string.Format("{0} {1}", customerAddress.Street1, customerAddress.Street2).Trim();
        }
    }
}
