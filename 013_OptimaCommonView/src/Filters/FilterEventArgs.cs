/*
 * Carries the data for two filter events. The first reports a changed filter expression, with
 * flags for checking it and forcing a refresh, and lets handlers answer through a writable
 * validity flag; the second only hands a FilterManager to its handlers.
 */
using System;
using Optima.Common.Logic.Filters;

namespace Optima.Common.View.Filters
{
    public class FilterChangedEventArgs : EventArgs
    {
        private readonly string _newFilterExpression;
        private readonly bool _checkFilter;
        /// <summary>
        /// Starts true, so the expression counts as valid unless some handler sets IsValid to
        /// false. It is the only mutable state, and it is how handlers report back to the code that
        /// raised the event.
        /// </summary>
        private bool _isValid = true;
        private readonly bool _forceRefresh;

        public FilterChangedEventArgs(string newFilterExpression, bool checkFilter, bool forceRefresh)
        {
            _forceRefresh = forceRefresh;
            _newFilterExpression = newFilterExpression;
            _checkFilter = checkFilter;
        }

        public bool CheckFilter
        {
            get { return _checkFilter; }
        }

        public string NewFilterExpression
        {
            get { return _newFilterExpression; }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public bool ForceRefresh
        {
            get { return _forceRefresh; }
        }
    }

    public class FilterEventArgs : EventArgs
    {
        /// <summary>
        /// No constructor sets this, so it stays null until the raiser or a handler assigns
        /// FilterManager.
        /// </summary>
        private FilterManager _filterManager;

        public FilterManager FilterManager
        {
            get { return _filterManager; }
            set { _filterManager = value; }
        }
    }
}
