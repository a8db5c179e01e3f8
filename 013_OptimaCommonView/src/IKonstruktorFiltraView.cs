using System.Collections.Generic;
using System.Data.Common;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Filters;

namespace Optima.Common.View
{

    /// <summary>
    /// Filter builder editor; it works on a named filter through FilterManager.
    /// </summary>
    public interface IKonstruktorFiltraView : IEditView
    {
        /// <summary>
        /// ustawia/zwraca nazwę filtra
        /// </summary>
        string FilterName { get; set; }

        /// <summary>
        /// ustawia/zwraca bieżący filtr
        /// </summary>
        IFilter Filter { get; set; }

        /// <summary>
        /// Manager that stores and renames filters.
        /// </summary>
        FilterManager FilterManager { get; set; }

        /// <summary>
        /// ustawia kolekcję encji
        /// </summary>
        DatabaseEntityInfoCollection DatabaseEntityInfoCollection { set; }

        /// <summary>
        /// Write-only flag that locks the filter options.
        /// </summary>
        bool LockOptions { set; }

        /// <summary>
        /// ustawia tabelę danych operatorów dostępnych na wybór
        /// </summary>
        object OparatorsDataSource { set; }

        /// <summary>
        /// prosi o zmianę nazwy filtra
        /// </summary>
        void RenameFilter();

        /// <summary>
        /// wyświetla informację o obligatoryjnym filtrze
        /// </summary>
        void ShowObligatoryFilterInfo();

        /// <summary>
        /// słownik zmiennych dynamicznych
        /// </summary>
        IDictionary<string, DynamicVariable> DynamicVariables { get; }

        /// <summary>
        /// Wyświetla komunikat o niepoprawnym wyrażeniu SQL dla filtra
        /// </summary>
        void ShowInvalidSqlMessage(DbException dbException);
    }
}
