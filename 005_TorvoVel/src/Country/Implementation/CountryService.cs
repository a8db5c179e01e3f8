/*
 * Looks countries up in a fixed in-memory table and answers whether a code means Poland or an EU
 * country. GetCountry trims the input and matches it case-insensitively against each entry's code
 * or alpha-2. IsUE reuses that lookup, while IsPL compares the trimmed text to PL directly and
 * never touches the table. The table is built once in a static field, so every instance shares it
 * and needs no setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Country.Implementation
{
    /// <summary>
    /// Countries known to the platform, found by their ISO alpha-2 code or their VAT number prefix
    /// (the same letters, except Greece: EL).
    /// </summary>
    public class CountryService : ICountryService
    {
        /// <summary>
        /// Entries are searched in order and the first match wins, so a later entry whose code or
        /// alpha-2 repeats an earlier one would never be returned.
        /// </summary>
        private static readonly Country[] Countries =
        {
            Eu("AT", "AUT", "Austria"), Eu("BE", "BEL", "Belgia"), Eu("BG", "BGR", "Bułgaria"), Eu("HR", "HRV", "Chorwacja"),
            Eu("CY", "CYP", "Cypr"), Eu("CZ", "CZE", "Czechy"), Eu("DK", "DNK", "Dania"), Eu("EE", "EST", "Estonia"),
            Eu("FI", "FIN", "Finlandia"), Eu("FR", "FRA", "Francja"), Eu("GR", "GRC", "Grecja", "EL"), Eu("ES", "ESP", "Hiszpania"),
            Eu("NL", "NLD", "Holandia"), Eu("IE", "IRL", "Irlandia"), Eu("LT", "LTU", "Litwa"), Eu("LU", "LUX", "Luksemburg"),
            Eu("LV", "LVA", "Łotwa"), Eu("MT", "MLT", "Malta"), Eu("DE", "DEU", "Niemcy"), Eu("PL", "POL", "Polska"),
            Eu("PT", "PRT", "Portugalia"), Eu("RO", "ROU", "Rumunia"), Eu("SK", "SVK", "Słowacja"), Eu("SI", "SVN", "Słowenia"),
            Eu("SE", "SWE", "Szwecja"), Eu("HU", "HUN", "Węgry"), Eu("IT", "ITA", "Włochy"),
            NonEu("GB", "GBR", "Wielka Brytania"), NonEu("XI", null, "Irlandia Północna"), NonEu("CH", "CHE", "Szwajcaria"),
            NonEu("NO", "NOR", "Norwegia"), NonEu("UA", "UKR", "Ukraina"), NonEu("US", "USA", "Stany Zjednoczone")
        };

        /// <summary>
        /// code falls back to alfa2, and only the Greece entry passes EL, so Greece is found by
        /// both EL and GR.
        /// </summary>
        private static Country Eu(string alfa2, string alfa3, string name, string code = null) => new Country { code = code ?? alfa2, CodeISO_Alfa2 = alfa2, CodeISO_Alfa3 = alfa3, Name = name, IsEU = true };

        /// <summary>
        /// Non-EU entries always use alfa2 as code. The XI entry has a null alpha-3, which lookup
        /// never reads.
        /// </summary>
        private static Country NonEu(string alfa2, string alfa3, string name) => new Country { code = alfa2, CodeISO_Alfa2 = alfa2, CodeISO_Alfa3 = alfa3, Name = name, IsEU = false };

        /// <summary>
        /// Null for a code no country has; case and surrounding spaces are ignored.
        /// </summary>
        public ICountry GetCountry(string code)
        {
            // Also guards null, which the Trim below would otherwise throw on.
            if (string.IsNullOrWhiteSpace(code))
                return null;

            code = code.Trim();
            // Alpha-3 codes are not matched: "POL" returns null, while " pl " trims to "pl" and
            // finds Poland.
            return Countries.FirstOrDefault(c => string.Equals(c.code, code, StringComparison.OrdinalIgnoreCase)
                                                 || string.Equals(c.CodeISO_Alfa2, code, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsPL(string countryISO)
        {
            // Compares text only, without the table: " PL " is true, while "POL" and null are
            // false.
            return string.Equals(countryISO?.Trim(), "PL", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsUE(string countryISO)
        {
            // The cast reaches IsEU, which ICountry does not expose. An unknown or null code gives
            // null, and null == true is false; "XI" finds a non-EU entry, so it is false too.
            return (GetCountry(countryISO) as Country)?.IsEU == true;
        }
    }
}
