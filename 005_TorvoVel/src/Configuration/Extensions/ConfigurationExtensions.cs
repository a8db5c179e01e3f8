/*
 * Extension methods that look up entries in a configuration list by Code and read their value
 * fields. Simple getters go through ConfigurationList_Get for the first match or
 * ConfigurationList_GetList for all matches and return null when no entry is found. The mapping
 * methods treat an entry as a pair, Value1 fields (StringValue, IntValue, NumericValue) against
 * Value2 fields, and search one side with an exact pass, sometimes a relaxed pass, then a '*'
 * default. The IAV methods wrap those searches and package the opposite side of the found entry as
 * an IdAndValue.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Configuration.Extensions
{
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Wyciąga listę wartości Int po podanym Code
        /// </summary>
        public static List<int> ConfigurationList_GetIntList(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            // Entries whose IntValue is null are skipped, so the result can be shorter than the
            // number of entries with the code; no matches gives an empty list.
            var list = ConfigurationList_GetList(configurationList, code);
            if (list != null)
            {
                return list
                    .Where(item => item.IntValue != null)
                    .Select(item => item.IntValue.Value)
                    .ToList();
            }
            return null;
        }

        /// <summary>
        /// Wyciąga listę wartości string po podanym Code
        /// </summary>
        public static List<string> ConfigurationList_GetStringList(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            var list = ConfigurationList_GetList(configurationList, code);
            if (list != null)
            {
                // Unlike the int variant, entries with a null StringValue are kept, so there is
                // one element per matching entry, nulls included.
                return list.Select(item => item.StringValue)
                    .ToList();
            }
            return null;
        }

        /// <summary>
        /// Wyciąga wartość StringValue
        /// </summary>
        public static string ConfigurationList_GetString(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            // Only the first entry with this code is read; later entries with the same code are
            // ignored.
            var config = ConfigurationList_Get(configurationList, code);
            if (config != null)
            {
                return config.StringValue;
            }
            return null;
        }

        /// <summary>
        /// Wyciąga wartość StringValue2
        /// </summary>
        public static string ConfigurationList_GetString2(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            var config = ConfigurationList_Get(configurationList, code);
            if (config != null)
            {
                return config.StringValue2;
            }
            return null;
        }

        /// <summary>
        /// Wyciąga wartość IntValue
        /// </summary>
        public static int? ConfigurationList_GetIntNullable(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            var config = ConfigurationList_Get(configurationList, code);
            if (config != null)
            {
                return config.IntValue;
            }
            return null;
        }

        /// <summary>
        /// Wyciąga wartość IntValue2
        /// </summary>
        public static int? ConfigurationList_GetIntNullable2(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            var config = ConfigurationList_Get(configurationList, code);
            if (config != null)
            {
                return config.IntValue2;
            }
            return null;
        }

        /// <summary>
        /// Wyciąga obiekt Config
        /// </summary>
        public static TorvoVel.Configuration.Implementation.Configuration ConfigurationList_Get(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code, int moduleId, int accoutnId)
        {
            // Returns the first entry matching code, module and account together, or null when
            // none does.
            return configurationList.FirstOrDefault(a => a.Code == code && a.ModuleId == moduleId && a.AccountId == accoutnId);
        }

        /// <summary>
        /// Wyciąga obiekt Config
        /// </summary>
        public static TorvoVel.Configuration.Implementation.Configuration ConfigurationList_Get(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            // Matches on Code alone, so when several modules or accounts share a code the list
            // order decides which entry is returned.
            return configurationList.FirstOrDefault(a => a.Code == code);
        }

        /// <summary>
        /// Wyciąga listę obiektów Config po podanym Code
        /// </summary>
        public static List<TorvoVel.Configuration.Implementation.Configuration> ConfigurationList_GetList(this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code)
        {
            // FindAll returns a new list in the original order, empty when nothing matches.
            return configurationList.FindAll(a => a.Code == code);
        }

        /// <summary>
        /// Resolves a Value1 input to an entry in up to three passes. The exact pass needs a
        /// non-empty string equal to StringValue after trimming both, plus equal IntValue and
        /// NumericValue when those inputs are given; a null input matches anything when
        /// nullOrWhiteSpaceAsValue is false, and only null or blank entry fields when it is true.
        /// An empty stringValue1 never matches in this pass because of the length check.
        /// </summary>
        public static TorvoVel.Configuration.Implementation.Configuration ConfigurationList_GetMappedConfigurationByValue1
            (this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code,
            string stringValue1, int? intValue1, float? numericValue1, bool nullOrWhiteSpaceAsValue)
        {
            //brak wczytanej konfiguracji
            if (configurationList == null)
                return null;

            // Every entry with the code is written to the console before matching, on each call,
            // including calls that then find an exact match.
            configurationList.FindAll(a => a.Code == code).ForEach(a =>
            {
                System.Console.WriteLine("{0} - stringValue1 '{1}' stringValue2 '{2}'", code, a.StringValue, a.StringValue2);
            });

            //sprawdzanie konkretnych wartoœci
            var result = configurationList.FirstOrDefault(a => a.Code == code
                && ((stringValue1 == null && (!nullOrWhiteSpaceAsValue || string.IsNullOrWhiteSpace(a.StringValue)))
                    || (stringValue1 != null && stringValue1.Length > 0 && a.StringValue?.Trim() == stringValue1.Trim()))
                && ((intValue1 == null && (!nullOrWhiteSpaceAsValue || (a.IntValue == null)))
                    || (intValue1 != null && a.IntValue == intValue1))
                && ((numericValue1 == null && (!nullOrWhiteSpaceAsValue || (a.NumericValue == null)))
                    || (numericValue1 != null && a.NumericValue == numericValue1))
            );

            //sprawdenie bez intValue1 i numericValue1 (sytuacja gdy NIE podana w EKM jest wartoœæ '*' i config z value1 zawieraj¹cym wartoœci
            //tylko dla stringValue1
            if (result == null && stringValue1 != null)
            {
                // The relaxed pass runs only when a string came with an int or numeric value, and
                // drops those two criteria. Example: an entry with StringValue A and IntValue 5,
                // queried with A and 7, fails the exact pass but matches here.
                if (intValue1 != null || numericValue1 != null)
                {
                    result = configurationList.FirstOrDefault(a => a.Code == code
                        && ((stringValue1 == null && (!nullOrWhiteSpaceAsValue || string.IsNullOrWhiteSpace(a.StringValue)))
                            || (stringValue1 != null && stringValue1.Length > 0 && a.StringValue?.Trim() == stringValue1.Trim()))
                    );
                }
            }

            //wartoœci domyœlne
            //np. configuration_1=*|0:000000|1000
            if (result == null)
            {
                // Default entry: StringValue '*', no IntValue, and an output in IntValue2 or
                // StringValue2; a '*' entry with no output is never chosen.
                result = configurationList.FirstOrDefault(a => a.Code == code
                    && ((a.StringValue == "*"))
                    && (a.IntValue == null)
                    && ((a.IntValue2 != null) || (!string.IsNullOrWhiteSpace(a.StringValue2)))
                );
            }

            // Null when no pass finds an entry.
            return result;
        }

        /// <summary>
        /// Returns only the StringValue2 of the resolved entry, or null when nothing resolves.
        /// </summary>
        public static string ConfigurationList_GetMappedValue2ByValue1
            (this IEnumerable<IConfiguration> configurationList, string code, 
            string stringValue1, int? intValue1, float? numericValue1, bool nullOrWhiteSpaceAsValue)
        {
            // The receiver is IEnumerable<IConfiguration>, so this binds to the interface overload
            // below, which writes nothing to the console.
            var config = ConfigurationList_GetMappedConfigurationByValue1(configurationList, code, stringValue1, intValue1, numericValue1, nullOrWhiteSpaceAsValue);
            return config?.StringValue2;
        }

        /// <summary>
        /// Same three passes as the List overload, except that a null code matches entries of every
        /// code and nothing is written to the console.
        /// </summary>
        public static IConfiguration ConfigurationList_GetMappedConfigurationByValue1
            (this IEnumerable<IConfiguration> configurationList, string code,
            string stringValue1, int? intValue1, float? numericValue1, bool nullOrWhiteSpaceAsValue)
        {
            //brak wczytanej konfiguracji
            if (configurationList == null)
                return null;

            //sprawdzanie konkretnych wartoœci
            IConfiguration result = configurationList.FirstOrDefault(a =>
                        ((code == null) || (a.Code == code))
                        && ((stringValue1 == null && (!nullOrWhiteSpaceAsValue || string.IsNullOrWhiteSpace(a.StringValue)))
                            || (stringValue1 != null && stringValue1.Length > 0 && a.StringValue?.Trim() == stringValue1.Trim()))
                        && ((intValue1 == null && (!nullOrWhiteSpaceAsValue || (a.IntValue == null)))
                            || (intValue1 != null && a.IntValue == intValue1))
                        && ((numericValue1 == null && (!nullOrWhiteSpaceAsValue || (a.NumericValue == null)))
                            || (numericValue1 != null && a.NumericValue == numericValue1))
            );

            //sprawdenie bez intValue1 i numericValue1 (sytuacja gdy NIE podana w EKM jest wartoœæ '*' i config z value1 zawieraj¹cym wartoœci
            //tylko dla stringValue1
            if (result == null && stringValue1 != null)
            {
                // An int-only or numeric-only query skips this pass and falls straight to the
                // default.
                if (intValue1 != null || numericValue1 != null)
                {
                    result = configurationList.FirstOrDefault(a =>
                        ((code == null) || (a.Code == code))
                        && ((stringValue1 == null && (!nullOrWhiteSpaceAsValue || string.IsNullOrWhiteSpace(a.StringValue)))
                            || (stringValue1 != null && stringValue1.Length > 0 && a.StringValue?.Trim() == stringValue1.Trim()))
                    );
                }
            }

            // wartoœci domyœlne
            //np. configuration_1=*|0:000000|1000
            if (result == null)
            {
                // With a null code the first '*' default of any code is returned, so list order
                // decides between codes.
                result = configurationList.FirstOrDefault(a =>
                    ((code == null) || (a.Code == code))
                    && ((a.StringValue == "*"))
                    && (a.IntValue == null)
                    && ((a.IntValue2 != null) || (!string.IsNullOrWhiteSpace(a.StringValue2)))
                );
            }

            return result;
        }

        /// <summary>
        /// Zwraca obiekt TorvoVel.Configuration.Implementation.Configuration na podstawie konfiguracji oraz
        /// wartoœci wejœciowej których szuka w konfiguracji (praca w ENG_KLIENT_MAP_STR_STR i ENG_KLIENT_MAP_STR_INT)
        /// </summary>
        public static TorvoVel.Configuration.Implementation.Configuration ConfigurationList_GetMappedConfigurationByValue2(
            this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code,
            string stringValue2, int? intValue2, float? numericValue2, bool nullOrWhiteSpaceAsValue
        )
        {
            // Reverse search on the Value2 side. StringValue2 is compared without trimming, unlike
            // the Value1 search, and there is no relaxed pass: an unmatched query goes straight to
            // the default.
            var result = configurationList.FirstOrDefault(a => a.Code == code
                // Value2 (wartoœæ wejœciowa)
                && ((stringValue2 == null && (!nullOrWhiteSpaceAsValue || string.IsNullOrWhiteSpace(a.StringValue2)))
                    || (stringValue2 != null && stringValue2.Length > 0 && a.StringValue2 == stringValue2))
                && ((intValue2 == null && (!nullOrWhiteSpaceAsValue || (a.IntValue2 == null)))
                    || (intValue2 != null && a.IntValue2 == intValue2))
                && ((numericValue2 == null && (!nullOrWhiteSpaceAsValue || (a.NumericValue2 == null)))
                    || (numericValue2 != null && a.NumericValue2 == numericValue2))
            );

            //wartoœci domyœlne
            //np. configuration_1=*|0:000000|1000
            if (result == null)
            {
                // Mirror of the Value1 default: StringValue2 '*', no IntValue2, and an output in
                // IntValue or StringValue.
                result = configurationList.FirstOrDefault(a => a.Code == code
                    && ((a.StringValue2 == "*"))
                    && (a.IntValue2 == null)
                    && ((a.IntValue != null) || (!string.IsNullOrWhiteSpace(a.StringValue)))
                );
            }

            return result;
        }

        /// <summary>
        /// Zwraca IAV na podstawie konfiguracji oraz
        /// wartoœci wejœciowej których szuka w konfiguracji (praca w ENG_KLIENT_MAP_STR_STR i ENG_KLIENT_MAP_STR_INT)
        /// </summary>
        public static TorvoVel.Main.IIdAndValue ConfigurationList_GetMappedConfigurationIAVByValue1
            (this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code,
                string stringValue1, int? intValue1, bool returnInuptStringIfNull)
        {
            // A blank string with no int leaves nothing to map, so null is returned without
            // searching.
            if (string.IsNullOrWhiteSpace(stringValue1) && intValue1 == null)
            {
                return null;
            }

            // Binds to the List overload, the more specific receiver, so matching entries are
            // written to the console. Passing false makes a null intValue1 match any IntValue:
            // input A with no int returns the first entry whose trimmed StringValue is A, whatever
            // its IntValue.
            var result = ConfigurationList_GetMappedConfigurationByValue1(
                configurationList, code, stringValue1, intValue1, null, false);

            // Id and Code come from the Value2 side of the entry found.
            if (result != null)
                return new TorvoVel.Main.Implementation.IdAndValue() { Id = result.IntValue2, Code = result.StringValue2 };

            // Fallback passes the input string through unmapped with a null Id; an int-only input
            // gets no fallback and yields null.
            if (returnInuptStringIfNull && !string.IsNullOrWhiteSpace(stringValue1))
                return new TorvoVel.Main.Implementation.IdAndValue() { Id = null, Code = stringValue1 };

            return null;
        }

        /// <summary>
        /// Zwraca IAV na podstawie konfiguracji oraz
        /// wartoœci wejœciowej których szuka w konfiguracji (praca w inverse)
        /// </summary>
        public static TorvoVel.Main.IIdAndValue ConfigurationList_GetMappedConfigurationIAVByValue2
            (this List<TorvoVel.Configuration.Implementation.Configuration> configurationList, string code,
                string stringValue2, int? intValue2, bool returnInuptStringIfNull)
        {
            // Same guard as the Value1 variant: nothing to map returns null without searching.
            if (string.IsNullOrWhiteSpace(stringValue2) && intValue2 == null)
            {
                return null;
            }

            // Passes false and a null numeric, so a null intValue2 matches any IntValue2 and
            // NumericValue2 is never compared.
            var result = ConfigurationList_GetMappedConfigurationByValue2(
                configurationList, code, stringValue2, intValue2, null, false
            );

            // The result is read from the Value1 side, the inverse of the Value1 mapper.
            if (result != null)
                return new TorvoVel.Main.Implementation.IdAndValue() { Id = result.IntValue, Code = result.StringValue };

            // Unmapped string input is echoed back with a null Id when requested; int-only input
            // yields null.
            if (returnInuptStringIfNull && !string.IsNullOrWhiteSpace(stringValue2))
                return new TorvoVel.Main.Implementation.IdAndValue() { Id = null, Code = stringValue2 };

            return null;
        }
    }
}
