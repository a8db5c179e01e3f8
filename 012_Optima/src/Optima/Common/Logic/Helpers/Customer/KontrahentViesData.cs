/*
 * Builds a customer record from a dynamically typed VIES lookup result, reading each field by
 * member name. Most text fields go through ConvertValue, which turns control characters into
 * spaces and truncates to a per-field limit, while VatNumber, CountryCode, StateForDay and
 * StreetAndNumber are copied as they come.
 */
using System;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    /// <summary>
    /// Wynikowy obiekt zawierający informacje o kontrahencie pobranymi z VIES
    /// </summary>
    public class KontrahentViesData
    {
        public string VatNumber { get; set; }
        public string CountryCode { get; set; }
        public bool IsValid { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Zrodlo danych z VIES
        /// </summary>
        public string FullAddress { get; set; }
        public string StateForDay { get; set; }

        public string Street { get; set; }
        public string StreetAndNumber { get; set; }
        public string BuildingNumber { get; set; }
        public string ApartmentNumber { get; set; }

        /// <summary>
        /// Kod pocztowy
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Miasto
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Tworzy obiekt z danych w formacie dynamic
        /// </summary>
        public static KontrahentViesData FromDynamic(dynamic dynamicData)
        {
            // Member reads and the ConvertValue calls bind at runtime, so each source value must
            // convert to the target type (string, or bool for IsValid).
            KontrahentViesData rv = new KontrahentViesData()
            {
                VatNumber = dynamicData.VatNumber,
                CountryCode = dynamicData.CountryCode,
                IsValid = dynamicData.IsValid,
                Name = ConvertValue(dynamicData.Name, 350),
                FullAddress = ConvertValue(dynamicData.FullAddress, -1),
                StateForDay = dynamicData.StateForDay,

                Street = ConvertValue(dynamicData.Street, 40),
                StreetAndNumber = dynamicData.StreetAndNumber,
                BuildingNumber = ConvertValue(dynamicData.BuildingNumber, 10),
                ApartmentNumber = ConvertValue(dynamicData.ApartmentNumber, 10),
                ZipCode = ConvertValue(dynamicData.ZipCode, 10),
                City = ConvertValue(dynamicData.City, 40)
            };

            // FullAddress has already been cleaned with no length limit, so the fallback only
            // applies the 40-character cut.
            if (string.IsNullOrEmpty(rv.Street))
            {
                // With no street given, the full address is used, cut to the 40-character street
                // limit.
                rv.Street = ConvertValue(rv.FullAddress, 40);
            }

            return rv;
        }

        /// <summary>
        /// A negative maxLength means no truncation; null and empty input is returned unchanged.
        /// </summary>
        protected static string ConvertValue(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Each control character becomes one space, so the length is kept: "ul.\tLipowa\n5"
            // becomes "ul. Lipowa 5".
            string unescaped = new string(value.Select(c => char.IsControl(c) ? ' ' : c).ToArray());
            if (maxLength >= 0)
            {
                // Math.Min keeps Substring in range, so a 7-character zip code stays whole and a
                // 12-character one keeps its first 10.
                return unescaped.Substring(0, Math.Min(unescaped.Length, maxLength));
            }
            return unescaped;
        }
    }
}
