/*
 * Builds a date-to-name dictionary of Polish public holidays, with names taken from
 * CommonResources. Each read of HolidaysCollection builds a new dictionary. Fixed-date holidays
 * are generated for every year in a window around the current year, then two helpers add the
 * moveable Easter Monday and Corpus Christi dates from fixed lists. Keys are midnight dates, so
 * lookups must use a date without a time part, as DateTime.Date gives.
 */
using System;
using System.Collections.Generic;
using Optima.Common.ViewResources;
namespace Optima.Common.Helpers
{
    public class HolidaysInPoland
    {
        /// <summary>
        /// Each access recomputes the whole dictionary, so callers that test many dates should keep
        /// the result.
        /// </summary>
        public static Dictionary<DateTime, string> HolidaysCollection
        {
            get
            {
                Dictionary<DateTime, string> result = new Dictionary<DateTime, string>();
                // The window runs from two years before the current year through 99 years after
                // it. For a current year Y that is Y-2 to Y+99: 102 years times 9 fixed holidays
                // gives 918 entries, plus the 62 listed moveable dates.
                for (var i = DateTime.Today.Year - 2; i < DateTime.Today.Year + 100; i++)
                {
                    result.Add(new DateTime(i, 1, 1), CommonResources.HolidaysInPoland_HolidaysCollection_Nowy_Rok);
                    result.Add(new DateTime(i, 1, 6), CommonResources.HolidaysInPoland_HolidaysCollection_Święto_Objawienia_Pańskiego);
                    result.Add(new DateTime(i, 5, 1), CommonResources.HolidaysInPoland_HolidaysCollection__1_Maja);
                    result.Add(new DateTime(i, 5, 3), CommonResources.HolidaysInPoland_HolidaysCollection_Święto_Konstytucji_3_Maja);
                    result.Add(new DateTime(i, 8, 15), CommonResources.HolidaysInPoland_HolidaysCollection_Wniebowzięcie_Najświętszej_Maryji_Panny);
                    result.Add(new DateTime(i, 11, 1), CommonResources.HolidaysInPoland_HolidaysCollection_Wszystkich_Świętych);
                    result.Add(new DateTime(i, 11, 11), CommonResources.HolidaysInPoland_HolidaysCollection_Święto_Niepodległości);
                    result.Add(new DateTime(i, 12, 25), CommonResources.HolidaysInPoland_HolidaysCollection_Boże_Narodzenie);
                    result.Add(new DateTime(i, 12, 26), CommonResources.HolidaysInPoland_HolidaysCollection_Drugi_dzień_Świąt_Bożego_Narodzenia);
                }
                // Dictionary.Add throws on a duplicate key. None of the listed Easter Monday or
                // Corpus Christi dates falls on a fixed holiday, so both helpers can add to the
                // same dictionary.
                AddEasterMonday(result);
                AddCorpusChristi(result);
                return result;
            }
        }

        /// <summary>
        /// Corpus Christi for each year from 2012 to 2042, one entry per year, all between late May
        /// and late June. Years outside that range get no entry, whatever the fixed-date window
        /// covers.
        /// </summary>
        static void AddCorpusChristi(Dictionary<DateTime, string> result)
        {
            string desc = CommonResources.HolidaysInPoland_AddCorpusChristi_Boże_Ciało;
            result.Add(new DateTime(2012, 6, 7), desc);
            result.Add(new DateTime(2013, 5, 30), desc);
            result.Add(new DateTime(2014, 6, 19), desc);
            result.Add(new DateTime(2015, 6, 4), desc);
            result.Add(new DateTime(2016, 5, 26), desc);
            result.Add(new DateTime(2017, 6, 15), desc);
            result.Add(new DateTime(2018, 5, 31), desc);
            result.Add(new DateTime(2019, 6, 20), desc);
            result.Add(new DateTime(2020, 6, 11), desc);
            result.Add(new DateTime(2021, 6, 3), desc);
            result.Add(new DateTime(2022, 6, 16), desc);
            result.Add(new DateTime(2023, 6, 8), desc);
            result.Add(new DateTime(2024, 5, 30), desc);
            result.Add(new DateTime(2025, 6, 19), desc);
            result.Add(new DateTime(2026, 6, 4), desc);
            result.Add(new DateTime(2027, 5, 27), desc);
            result.Add(new DateTime(2028, 6, 15), desc);
            result.Add(new DateTime(2029, 5, 31), desc);
            result.Add(new DateTime(2030, 6, 20), desc);
            result.Add(new DateTime(2031, 6, 12), desc);
            result.Add(new DateTime(2032, 5, 27), desc);
            result.Add(new DateTime(2033, 6, 16), desc);
            result.Add(new DateTime(2034, 6, 8), desc);
            result.Add(new DateTime(2035, 5, 24), desc);
            result.Add(new DateTime(2036, 6, 12), desc);
            result.Add(new DateTime(2037, 6, 4), desc);
            result.Add(new DateTime(2038, 6, 24), desc);
            result.Add(new DateTime(2039, 6, 9), desc);
            result.Add(new DateTime(2040, 5, 31), desc);
            result.Add(new DateTime(2041, 6, 20), desc);
            result.Add(new DateTime(2042, 6, 5), desc);
        }

        /// <summary>
        /// Easter Monday for each year from 2012 to 2042, one entry per year, all in late March or
        /// April. Other years get no entry.
        /// </summary>
        static void AddEasterMonday(Dictionary<DateTime, string> result)
        {
            string desc = CommonResources.HolidaysInPoland_AddEasterMonday_Poniedziałek_Wielkanocny;
            result.Add(new DateTime(2012, 4, 9), desc);
            result.Add(new DateTime(2013, 4, 1), desc);
            result.Add(new DateTime(2014, 4, 21), desc);
            result.Add(new DateTime(2015, 4, 6), desc);
            result.Add(new DateTime(2016, 3, 28), desc);
            result.Add(new DateTime(2017, 4, 17), desc);
            result.Add(new DateTime(2018, 4, 2), desc);
            result.Add(new DateTime(2019, 4, 22), desc);
            result.Add(new DateTime(2020, 4, 13), desc);
            result.Add(new DateTime(2021, 4, 5), desc);
            result.Add(new DateTime(2022, 4, 18), desc);
            result.Add(new DateTime(2023, 4, 10), desc);
            result.Add(new DateTime(2024, 4, 1), desc);
            result.Add(new DateTime(2025, 4, 21), desc);
            result.Add(new DateTime(2026, 4, 6), desc);
            result.Add(new DateTime(2027, 3, 29), desc);
            result.Add(new DateTime(2028, 4, 17), desc);
            result.Add(new DateTime(2029, 4, 2), desc);
            result.Add(new DateTime(2030, 4, 22), desc);
            result.Add(new DateTime(2031, 4, 14), desc);
            result.Add(new DateTime(2032, 3, 29), desc);
            result.Add(new DateTime(2033, 4, 18), desc);
            result.Add(new DateTime(2034, 4, 10), desc);
            result.Add(new DateTime(2035, 3, 26), desc);
            result.Add(new DateTime(2036, 4, 14), desc);
            result.Add(new DateTime(2037, 4, 6), desc);
            result.Add(new DateTime(2038, 4, 26), desc);
            result.Add(new DateTime(2039, 4, 11), desc);
            result.Add(new DateTime(2040, 4, 2), desc);
            result.Add(new DateTime(2041, 4, 22), desc);
            result.Add(new DateTime(2042, 4, 7), desc);
        }
    }
}
