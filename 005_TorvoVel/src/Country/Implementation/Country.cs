/*
 * Plain data holder for one country: its code and name, two- and three-letter ISO codes, names per
 * localization keyed by integer, and a nullable EU flag.
 */
using System.Collections.Generic;

namespace TorvoVel.Country.Implementation
{
    /// <inheritdoc cref="ICountry"/>
    public class Country : ICountry
    {
        public string code { get; set; }
        public string Name { get; set; }
        public string CodeISO_Alfa2 { get; set; }
        public string CodeISO_Alfa3 { get; set; }
        public KeyValuePair<int, string>[] NameLocalizations { get; set; }
        public bool? IsEU { get; set; }
    }
}
