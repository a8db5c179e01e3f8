/*
 * Describes one sort field of a printout as a field name plus a direction, built either from a
 * sort string or from explicit values.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki
{
    public class PoleSortowaniaWydruku
    {
        private PoleSortowaniaWydrukuKierunek kierunek;
        private string nazwa;

        public PoleSortowaniaWydruku(string sortString)
        {
            nazwa = string.Empty;
            // The suffix match is case-sensitive and needs the leading space: "Data DESC" gives
            // name "Data" with Desc, while "Data desc" keeps the whole text as the name and leaves
            // the direction at the enum's zero value; a null string throws.
            if (sortString.EndsWith(" DESC"))
            {
                sortString = sortString.Remove(sortString.Length - 5, 5);
                kierunek = PoleSortowaniaWydrukuKierunek.Desc;
            }
            nazwa = sortString;
        }

        public PoleSortowaniaWydruku(string nazwa, PoleSortowaniaWydrukuKierunek Kierunek)
        {
            this.nazwa = string.Empty;
            this.nazwa = nazwa;
            kierunek = Kierunek;
        }

        /// <summary>
        /// Nazwa pola po którym następylj sortownaie
        /// </summary>
        public string Nazwa { get { return nazwa; } set { nazwa = value; } }
        /// <summary>
        /// Kiernoek sortowania
        /// </summary>
        public PoleSortowaniaWydrukuKierunek Kierunek { get { return kierunek; } set { kierunek = value; } }
    }
}
