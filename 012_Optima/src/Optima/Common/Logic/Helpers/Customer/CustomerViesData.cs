/*
 * Builds a customer record from a dynamic object holding VAT lookup results. Identity fields are
 * copied by cast. Most text fields go through a cleaner that turns control characters into spaces
 * and cuts each field to a fixed length. When no street arrives, the street is taken from the full
 * address instead.
 */
using System;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerViesData
    {
        public string VatNumber { get; set; }
        public string CountryCode { get; set; }
        public bool IsValid { get; set; }
        public string Name { get; set; }
        public string FullAddress { get; set; }
        public string StateForDay { get; set; }
        public string Street { get; set; }
        public string StreetAndNumber { get; set; }
        public string BuildingNumber { get; set; }
        public string ApartmentNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }

        public static CustomerViesData FromDynamic(dynamic dynamicData)
        {
            var data = new CustomerViesData()
            {
                VatNumber = (string)dynamicData.VatNumber,
                CountryCode = (string)dynamicData.CountryCode,
                IsValid = (bool)dynamicData.IsValid,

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

            if (string.IsNullOrEmpty(data.Street))
            {
                // The fallback copies FullAddress with the same 40-character cut applied to Street.
                data.Street = ConvertValue(data.FullAddress, 40);
            }

            return data;
        }

        protected static string ConvertValue(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Null and empty input come back unchanged, so a null field stays null rather than
                // becoming an empty string.
                return value;
            }

            // Each control character is swapped for one space, so the length stays the same; for
            // example "A\r\nB" becomes "A  B".
            var valueChars = value.Select(x => { if (Char.IsControl(x)) { return ' '; } else { return x; } }).ToArray();
            var convertedValue = new string(valueChars);

            // Any negative limit means no cut. With a limit of 40, a 45-character street keeps its
            // first 40 characters, and a 30-character one stays whole because of Math.Min.
            if (maxLength >= 0)
            {
                return convertedValue.Substring(0, Math.Min(convertedValue.Length, maxLength));
            }
            else
            {
                return convertedValue;
            }
        }
    }
}
