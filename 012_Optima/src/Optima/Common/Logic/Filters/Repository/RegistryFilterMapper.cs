/*
 * Stores filters in the current user's registry under a key built from the application root,
 * procId and listName. Each filter is four string values, FiltrN_Nazwa, FiltrN_FiltrSym,
 * FiltrN_FiltrSQL and FiltrN_Domyslny, where N is its number. Insert assigns N, Update writes
 * under Lp and Remove deletes under OriginalLp.
 */
using Microsoft.Win32;

using Optima.ERP;

using System;
using System.ComponentModel;
using System.Text.RegularExpressions;


namespace Optima.Common.Logic.Filters.Repository
{
    [Localizable(false)]
    public class RegistryFilterMapper : IFilterMapper
    {
        #region Pola prywatne

        private ProcedureId procId;

        private string listName;

        #endregion Pola prywatne

        #region Konstruktor

        public RegistryFilterMapper(ProcedureId procId, string listName)
        {
            this.listName = string.Empty;
            this.procId = procId;
            this.listName = listName;
        }

        #endregion Konstruktor

        #region Implementacja IFilterMapper

        /// <summary>
        /// Gives the filter one more than the highest N among the FiltrN_Nazwa values, so gaps are
        /// never reused: with Filtr1 and Filtr3 present the new filter gets 4, and with none it
        /// gets 1. CreateSubKey also creates the key on first use.
        /// </summary>
        public void Insert(IFilter filter)
        {
            string subKey = ErpResources.ApplicationRegistryPathRoot + @"\Wspólne\Filtry\" + procId.ToString() + @"\" + listName;
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(subKey);
            string[] values = rk.GetValueNames();
            int i = 0;
            foreach (string value in values)
                if (Regex.IsMatch(value, @"^Filtr[0-9]+_Nazwa$"))
                {
                    // Removing the 6-character "_Nazwa" and the 5-character "Filtr" turns
                    // "Filtr12_Nazwa" into 12.
                    int j = Convert.ToInt32(value.Remove(value.Length - 6, 6).Remove(0, 5));
                    if (j > i)
                        i = j;
                }
            i++;
            filter.Lp = i;
            string key = "Filtr" + i.ToString();

            rk.SetValue(key + "_Nazwa", filter.Name);
            rk.SetValue(key + "_FiltrSym", filter.SymbolicExpression);
            rk.SetValue(key + "_FiltrSQL", filter.SQLExpression);
            rk.SetValue(key + "_Domyslny", filter.IsStandard ? "1" : "0");

            rk.Close();

            filter.Refresh();
        }

        /// <summary>
        /// Overwrites the four values under the current Lp. OpenSubKey returns null while the key
        /// does not exist, so this relies on an earlier Insert.
        /// </summary>
        public void Update(IFilter filter)
        {
            string subKey = ErpResources.ApplicationRegistryPathRoot + @"\Wspólne\Filtry\" + procId.ToString() + @"\" + listName;
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey, true);
            string key = "Filtr" + filter.Lp.ToString();

            rk.SetValue(key + "_Nazwa", filter.Name);
            rk.SetValue(key + "_FiltrSym", filter.SymbolicExpression);
            rk.SetValue(key + "_FiltrSQL", filter.SQLExpression);
            rk.SetValue(key + "_Domyslny", filter.IsStandard ? "1" : "0");

            rk.Close();

            filter.Refresh();
        }

        /// <summary>
        /// Deletes under OriginalLp rather than Lp. DeleteValue throws ArgumentException if any of
        /// the four values is missing.
        /// </summary>
        public void Remove(IFilter filter)
        {
            string subKey = ErpResources.ApplicationRegistryPathRoot + @"\Wspólne\Filtry\" + procId.ToString() + @"\" + listName;
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey, true);
            int i = filter.OriginalLp;
            string key = "Filtr" + i.ToString();

            rk.DeleteValue(key + "_Nazwa");
            rk.DeleteValue(key + "_FiltrSym");
            rk.DeleteValue(key + "_FiltrSQL");
            rk.DeleteValue(key + "_Domyslny");

            rk.Close();
        }

        #endregion Implementacja IFilterMapper
    }
}
