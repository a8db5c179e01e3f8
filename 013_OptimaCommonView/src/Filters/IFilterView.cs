using System;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Presenters.Filters;

namespace Optima.Common.View.Filters
{
    /// <summary>
    /// Widok, umożliwiający wyświetlenie filtrów, dla określonej listy.
    /// </summary>
    public interface IFilterView : IFilterViewBase
    {
        #region Events

        /// <summary>
        /// Zdarzenie pojawiające się po zastosowaniu wybranego filtra
        /// </summary>
        event EventHandler FilterApply;

        #endregion Events

        /// <summary>
        /// Właściwość z tekstem zastosowanego filtra
        /// </summary>
        string CurrentFilterExpression { get; }

        /// <summary>
        /// Właściwość z rodzajem zastosowanego filtra
        /// </summary>
        FilterKind CurrentFilterKind { set; get; }
        
        /// <summary>
        /// Właściwość kolekcja pól nowego filtra
        /// </summary>
        FilteredFieldsCollection FilteredFields { get; }

        /// <summary>
        /// Właściwość rodzaju listy
        /// </summary>
        string ListName { set;get;}
        
        /// <summary>
        /// Właściwość identyfikatora listy
        /// </summary>
        int ListID { get; }
        
        /// <summary>
        /// Właściwość nowego filtra
        /// </summary>
        string TableNames { set; get;}
        
        /// <summary>
        /// Właściwość pojedynczego filtra prostego
        /// </summary>
        string FilterExpression { get; }

        /// <summary>
        /// Właściwość informująca o konieczności odświeżenia filtra
        /// </summary>
        bool ForceFilterApply { get; }

        /// <summary>
        /// Set when the simple filter must be rebuilt before it is applied again.
        /// </summary>
        bool NeedRefreshSimpleFilter { set; get;}
        
        /// <summary>
        /// Zapytanie o parametr do filtra
        /// </summary>
        void AskForFilterParameter();

        /// <summary>
        /// Called after filtering has been applied to the list.
        /// </summary>
        void FilteringApplied();
    }
}
