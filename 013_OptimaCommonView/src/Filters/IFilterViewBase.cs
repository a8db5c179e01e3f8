using System;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Filters
{
	/// <summary>
	/// Widok, umożliwiający wyświetlenie filtrów, dla określonej listy.
	/// </summary>
	public interface IFilterViewBase : IView
  {
    /// <summary>
    /// Raises FilterChanged; setting SelectedFilter goes through it as well.
    /// </summary>
    void OnFilterChanged(FilterChangedEventArgs args);
    
    #region Events

    /// <summary>
    /// InitializeFilters lets subscribers fill the filter list.
    /// </summary>
    event EventHandler<FilterChangedEventArgs> FilterChanged;
    event EventHandler<FilterEventArgs> InitializeFilters;

    #endregion Events

    #region Properties
    /// <summary>
    /// Właściwość służy do pobierania/określania zaznaczonego filtra na oknie.
    /// Uwaga! Ustawienie tej właściwości powoduje automatyczne wyzwolenie zdarzenia FilterChanged.
    /// </summary>
    IFilter SelectedFilter { get; set; }

    /// <summary>
    /// Właściwość służy do ustawienia listy filtrów na oknie.
    /// </summary>
    IFilter[] FilterList { set; }
		
    #endregion Properties
	}
}
