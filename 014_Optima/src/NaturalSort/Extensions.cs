/*
 * Orders values numerically when both parse as decimals, maps visible grid rows to source rows
 * while hiding a chosen set, auto-scrolls a DevExpress GridView near its edges, and holds column
 * filter settings. GridAutoScroller and EdgeScrollState share a two-way link: the scroller
 * measures the mouse and writes four edge flags into the state. Each flag change restarts or stops
 * a WinForms timer. Each tick asks the scroller to re-measure before it moves the view.
 */
using System;
using System.Collections;
using DevExpress.Data.Helpers;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using System.Linq;


namespace NaturalSort
{
    /// <summary>
    /// Mixed input falls back to text, so "2" vs "10" compares as 2 &lt; 10, but "2a" vs "10"
    /// compares as strings.
    /// </summary>
    internal class NumericAwareComparer : IComparer
    {
        public int Compare(object a, object b)
        {
            decimal x, y;
            // Parsing uses the current culture, and a null operand yields a null string that fails
            // TryParse, so null pairs reach the string comparison.
            if (decimal.TryParse(a?.ToString(), out x) &&
                decimal.TryParse(b?.ToString(), out y))
            {
                return decimal.Compare(x, y);
            }
            // A null string sorts before any non-null one here, and two nulls compare equal.
            return string.Compare(a?.ToString(), b?.ToString(), StringComparison.InvariantCulture);
        }
    }
}

namespace VisibleRowsMapping
{
    using GridAutoScroll;
    using NaturalSort; 

    class ExcludedRowsListMapper : VisibleToSourceRowsListMapper
    {
        /// <summary>
        /// Holds visible-row indices, not source indices, and starts empty.
        /// </summary>
        private readonly List<int> _excludedRows;

        public ExcludedRowsListMapper(IEnumerable<int> visible, int start)
            : base(visible, start)
        {
            _excludedRows = new List<int>();
        }

        public ExcludedRowsListMapper(VisibleToSourceRowsMapper exi)
            : base(exi)
        {
            _excludedRows = new List<int>();
        }

        /// <summary>
        /// Returns the live list, so callers exclude rows by adding to it directly.
        /// </summary>
        public List<int> GetExcludedRows()
        {
            return _excludedRows;
        }

        public override int GetListSourceIndex(int index)
        {
            // The lookup is a linear scan of the list on every call.
            if (GetExcludedRows().Contains(index))
            {
                // int.MinValue marks the row as having no source index instead of forwarding to
                // the base mapping.
                return int.MinValue;
            }
            return base.GetListSourceIndex(index);
        }
    }
}


namespace GridAutoScroll
{
    using EdgeScrolling;
    using NaturalSort;

    class GridAutoScroller
    {
        private readonly GridView _view;
        private readonly EdgeScrollState _edgeState;

        public GridAutoScroller(GridView view)
        {
            _view = view;
            _edgeState = new EdgeScrollState(this, view);
        }

        public void UpdateEdgeFlags()
        {
            // Without an attached control there is no client area to measure against, so all flags
            // keep their last values.
            if (_view.GridControl == null) return;

            var point = _view.GridControl.PointToClient(Control.MousePosition);
            var rect = _view.ViewRect;
            // Each band reaches 100 pixels outside the view and 20 inside, with exclusive ends.
            // For example, with rect.Left = 0, X = 10 sets the left flag, while X = 25 or X = -100
            // clears it.
            _edgeState.SetNearLeftEdge(point.X > rect.Left - 100 && point.X < rect.Left + 20);
            _edgeState.SetNearRightEdge(point.X > rect.Right - 20 && point.X < rect.Right + 100);
            _edgeState.SetNearTopEdge(point.Y < rect.Top + 20 && point.Y > rect.Top - 100);
            _edgeState.SetNearBottomEdge(point.Y > rect.Bottom - 20 && point.Y < rect.Bottom + 100);
        }
    }
}

namespace EdgeScrolling
{
    using GridAutoScroll;
    using NaturalSort; 

    class EdgeScrollState
    {
        private readonly GridAutoScroller _scroller;
        private readonly GridView _view;
        private readonly Timer _timer;
        private bool _nearLeftEdge;
        private bool _nearRightEdge;
        private bool _nearTopEdge;
        private bool _nearBottomEdge;

        public EdgeScrollState(GridAutoScroller scroller, GridView view)
        {
            _scroller = scroller;
            _view = view;
            _timer = new Timer();
            _timer.Tick += OnTimerTick; 
        }

        public bool GetNearLeftEdge()
        {
            return _nearLeftEdge;
        }

        public void SetNearLeftEdge(bool value)
        {
            if (_nearLeftEdge != value)
            {
                _nearLeftEdge = value;
                UpdateTimer();
            }
        }

        public bool GetNearRightEdge()
        {
            return _nearRightEdge;
        }

        public void SetNearRightEdge(bool value)
        {
            if (_nearRightEdge != value)
            {
                _nearRightEdge = value;
                UpdateTimer();
            }
        }

        public bool GetNearTopEdge()
        {
            return _nearTopEdge;
        }

        public void SetNearTopEdge(bool value)
        {
            if (_nearTopEdge != value)
            {
                _nearTopEdge = value;
                UpdateTimer();
            }
        }

        public bool GetNearBottomEdge()
        {
            return _nearBottomEdge;
        }

        public void SetNearBottomEdge(bool value)
        {
            if (_nearBottomEdge != value)
            {
                _nearBottomEdge = value;
                UpdateTimer();
            }
        }

        /// <summary>
        /// Re-measuring first lets the scroll stop once the mouse leaves a band. A flag change made
        /// there calls UpdateTimer during this tick.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            _scroller.UpdateEdgeFlags();
            // Each tick moves one row vertically and 10 pixels horizontally, and opposite edges
            // cancel if both are set.
            if (GetNearBottomEdge()) _view.TopRowIndex++; 
            if (GetNearTopEdge()) _view.TopRowIndex--; 
            if (GetNearLeftEdge()) _view.LeftCoord -= 10; 
            if (GetNearRightEdge()) _view.LeftCoord += 10; 
            // Releasing the left button stops the timer but leaves the flags set. Only a later
            // flag change starts it again.
            if ((Control.MouseButtons & MouseButtons.Left) == 0) _timer.Stop();
        }

        public void UpdateTimer()
        {
            // Taken with the next line, the timer runs while any flag is set and is stopped when
            // none are. With only the bottom flag set, it is stopped and then started again.
            if (!(GetNearBottomEdge() && GetNearLeftEdge() && GetNearRightEdge() && GetNearTopEdge())) _timer.Stop();
            if (GetNearBottomEdge() || GetNearLeftEdge() || GetNearRightEdge() || GetNearTopEdge()) _timer.Start();
        }
    }
}


namespace FilterState
{
    using NaturalSort;

    class ColumnFilterState
    {
        private bool _filterEnabled;
        private string _filterExpression;
        private string[] _filterValues;

        public ColumnFilterState()
        {
            _filterEnabled = false;
            _filterExpression = string.Empty;
            // An empty array rather than null lets callers enumerate the values without a null
            // check.
            _filterValues = new string[0];
        }

        public bool GetFilterEnabled()
        {
            return _filterEnabled; 
        }

        public void SetFilterEnabled(bool value)
        {
            _filterEnabled = value;
        }

        public string FilterExpression
        {
            get
            {
                return _filterExpression;
            }
            set
            {
                _filterExpression = value;
            }
        }

        public string[] GetFilterValues()
        {
            return _filterValues;
        }

        public void SetFilterValues(string[] value)
        {
            // The array reference is stored as given, so later changes by the caller show through,
            // and null is accepted.
            _filterValues = value;
        }

        /// <summary>
        /// Restores exactly the constructor's initial state.
        /// </summary>
        public void Clear()
        {
            _filterEnabled = false;
            _filterExpression = string.Empty;
            _filterValues = new string[0];
        }
    }
}
