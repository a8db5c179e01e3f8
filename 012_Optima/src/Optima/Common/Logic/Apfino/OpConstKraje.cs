// Stands in for the country catalogue of the ResourceService library (OpConstKraje, not in this repository), as far
// as its callers read it (012 ApfinoOptimaWrapper.GetCountryCode, 013 CountryList). The countries are held nowhere in
// this repository, so the catalogue is empty (like ResourceService/OpConst.cs): a country name finds no code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common
{
    public interface IOpConstKraj
    {
        /// <summary>The country code (PL, DE, ...).</summary>
        string Skrot { get; }

        /// <summary>The country name in Polish.</summary>
        string NazwaPL { get; }

        /// <summary>1 marks an EU member (CountryList).</summary>
        int Rodzaj { get; }
    }

    public class OpConstKraje
    {
        public readonly IDictionary<string, IOpConstKraj> itemsDictionary = new Dictionary<string, IOpConstKraj>();

        /// <summary>The country of the given Polish name (case ignored), or null.</summary>
        public IOpConstKraj getItemByNazwaPL(string _nazwaPL)
        {
            return itemsDictionary.Values.FirstOrDefault(k => string.Equals(k.NazwaPL, _nazwaPL, StringComparison.OrdinalIgnoreCase));
        }
    }
}
