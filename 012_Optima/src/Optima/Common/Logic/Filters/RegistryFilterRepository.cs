/*
 * Loads User filters for the context's procedure and list name from values under a per-list key in
 * the current user's registry, or from the cached merged list. The base constructor creates a
 * RegistryFilterMapper and calls LoadCore. Each filter is stored as a group of values named
 * FiltrN_Nazwa, FiltrN_FiltrSQL, FiltrN_FiltrSym and FiltrN_Domyslny, where the number N ties the
 * group together. Any value that is missing reads as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using Microsoft.Win32;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.Logic.Filters.Repository;
using log4net;
using System.Text.RegularExpressions;


namespace Optima.Common.Logic.Filters
{
    [System.ComponentModel.Localizable(false)]
    public class RegistryFilterRepository : FilterRepositoryBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RegistryFilterRepository));

        public RegistryFilterRepository(FilterContext context, FilterCache cache, IKeyGenerator generator) : 
                                        base(context, cache, true, generator)
        { }

        protected override IFilterMapper CreateFilterMapper()
        {
            return new RegistryFilterMapper(this.FilterContext.ProcedureId, this.FilterContext.ListName);
        }

        protected override void LoadFromCache(IList<IFilter> list)
        {
            // Keeps only filters whose current Type is User, the complement of the database
            // repository's filter.
            IEnumerable<IFilter> filters = list.Where(o => o.Type == FilterType.User);
            this.Generator.Reset();

            foreach (IFilter filter in filters)
            {
                //przypisanie wygenerowanego identyfikatora, który służy
                //do jednoznacznego wskazywania filtra w liście
                filter.GeneratedId = this.Generator.GetNextId();
                this.List.Add(filter);
            }
        }

        protected override void ReloadAll()
        {
            // A null or empty list name means no registry key is read and no filters are loaded.
            if (!string.IsNullOrEmpty(this.FilterContext.ListName))
            {
                // The key path is made from the application root, the procedure id's string form
                // and the list name.
                string filterRegistryPath = Optima.ERP.ErpResources.ApplicationRegistryPathRoot + "\\Wspólne\\Filtry\\" + this.FilterContext.ProcedureId.ToString() + "\\" +
                        this.FilterContext.ListName;
                RegistryKey listRegistry = Registry.CurrentUser.OpenSubKey(filterRegistryPath);
                if (listRegistry != null)
                {
                    this.Generator.Reset();
                    string[] names = listRegistry.GetValueNames();

                    // Filter numbers are collected in the order GetValueNames returns them, not
                    // sorted, and that order sets their GeneratedId values.
                    List<int> filterList = new List<int>();
                    foreach (string key in names)
                    {
                        // Only the _Nazwa value marks that a filter exists. The other fields are
                        // then read by its number.
                        if (Regex.IsMatch(key, "^Filtr[0-9]+_Nazwa$"))
                        {
                            // Cuts off the 6-character "_Nazwa" suffix and the 5-character "Filtr"
                            // prefix. For example, "Filtr12_Nazwa" becomes "12".
                            string value = key.Remove(key.Length - 6, 6).Remove(0, 5);

                            // The regex allows only digits, but a run of digits too large for int
                            // makes Convert.ToInt32 throw an OverflowException.
                            filterList.Add(Convert.ToInt32(value));
                        }
                    }

                    IFilterParser parser = this.FilterContext.Parser;
                    foreach (int filterInRegistry in filterList)
                    {
                        //konstrukcja filtra
                        Filter filter = new Filter();

                        string filterKey = "Filtr" + filterInRegistry.ToString();
                        filter.BeginUpdate();

                        
                        //przypisanie wygenerowanego identyfikatora generowanego na użytek listy
                        filter.GeneratedId = this.Generator.GetNextId();
                        filter.Name = objectToStringConvert(listRegistry.GetValue(filterKey + "_Nazwa"));
                        filter.SQLExpression = objectToStringConvert(listRegistry.GetValue(filterKey + "_FiltrSQL"));
                        filter.SymbolicExpression = objectToStringConvert(listRegistry.GetValue(filterKey + "_FiltrSym"));
                        // IsStandard is set only when the stored text is exactly "1".
                        filter.IsStandard = (objectToStringConvert(listRegistry.GetValue(filterKey + "_Domyslny")) == "1");
                        //wszystkie filtry pochodzące z rejestru to filtry użytkownika z informacją, że
                        //odczytane filtry nie są oryginalnymi filtrami (nie mogą być więc filtrami globalnymi)
                        filter.OriginalType = FilterType.User;
                        // The registry number N serves as the filter's original Lp.
                        filter.OriginalLp = filterInRegistry;
                        filter.Operators = this.FilterContext.Operators;
                        // Parsing follows the same rules as the database repository: the SQL is
                        // rebuilt from the symbolic form, and an error is only logged.
                        if (parser.CanConvertSymbolicFilter(filter.SymbolicExpression))
                        {
                            try
                            {
                                filter.Expression = parser.ParseSymbolicFilter(this.FilterContext.DatabaseEntityInfoCollection ,filter.SymbolicExpression);
                                filter.SQLExpression = parser.ConvertToSqlExpression(this.FilterContext.DatabaseEntityInfoCollection ,filter.Expression);
                                filter.IsModified = true;
                            }
                            catch (Exception)
                            {
                                log.Error(string.Format("Filter {0} : error while parsing the following expression - {1}", filter.Name, filter.SymbolicExpression));
                            }
                        }
                        else if (filter.SymbolicExpression.StartsWith("A ") || filter.SymbolicExpression.StartsWith("N "))
                        {
                            filter.Expression = filter.SymbolicExpression.Remove(0, 2);
                        }
                        filter.EndUpdate();
                        this.List.Add(filter);
                    }
                }
                else
                {
                    //Rejestr dla danej listy nie został zcreate'owany, trzeba go utworzyć ...
                    listRegistry = Registry.CurrentUser.CreateSubKey(filterRegistryPath);
                }
            }
        }

        /// <summary>
        /// Turns a missing value (null) into an empty string and any other value into its ToString
        /// text. For example, a stored number 1 becomes "1".
        /// </summary>
        private static string objectToStringConvert(object a)
        {
            if (a != null)
                return a.ToString();
            return string.Empty;
        }
    }
}
