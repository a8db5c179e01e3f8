/*
 * Finds the row position a lookup list should jump to for a search value, working on the ADO
 * recordset behind a COM collection. It first records each row's bookmark against its position. It
 * then tries prefix matches on up to three search fields in turn, falls back to a greater-or-equal
 * match on the first field, and maps the first hit's bookmark back to a position. Before
 * returning, the recordset's filter, its sort and its closed state are restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using ADODB;
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters.Helpers
{
    public class ComListSearchInfoHelper
    {
        private readonly ICollection _list;

        private Dictionary<object, int> _bookmarkPositionMapping;

        public ComListSearchInfoHelper(ICollection collection)
        {
            _list = collection;
        }

        public int FindClosestRecordIndex(LookupSearchInfo info, string filterExpression)
        {
            Recordset rs = ((IAdoCollection) _list).Recordset;

            // The recordset is opened here if needed; rsWasClosed decides whether it is closed
            // again at the end.
            var rsWasClosed = rs.OpenRecordsetIfClosed();
            object currentFilter = rs.Filter;
            string currentSort = rs.Sort;


            if (!rs.IsNullOrEmpty())
            {
                rs.MoveFirst();
            }

            // Positions are counted under the filter and sort in force at call time, before any
            // search filter replaces them.
            _bookmarkPositionMapping = new Dictionary<object, int>();
            int currentPosition = 0;
            while (!rs.IsNullOrEmpty())
            {
                _bookmarkPositionMapping.Add(rs.Bookmark, currentPosition);
                currentPosition++;
                rs.MoveNext();
            }

            int newPosition = -1;
            if (!string.IsNullOrEmpty(info.SearchField))
            {
                newPosition = GetNewSearchPosition(rs, info.SearchField,
                    MakeFilterExpression(info.SearchField, info.SearchValue, filterExpression));
            }

            if (newPosition == -1 && !string.IsNullOrEmpty(info.SearchField2))
            {
                newPosition = GetNewSearchPosition(rs, info.SearchField2,
                    MakeFilterExpression(info.SearchField2, info.SearchValue, filterExpression));
            }

            if (newPosition == -1 && !string.IsNullOrEmpty(info.SearchField3))
            {
                newPosition = GetNewSearchPosition(rs, info.SearchField3,
                    MakeFilterExpression(info.SearchField3, info.SearchValue, filterExpression));
            }

            // This is the last resort: when no field gives a prefix match, the first record whose
            // first search field sorts at or after the value is used.
            if (newPosition == -1 && !string.IsNullOrEmpty(info.SearchField))
            {
                newPosition = GetNewSearchPosition(rs, info.SearchField,
                    MakeExpressionForGreaterSearch(info.SearchField, info.SearchValue, filterExpression));
            }

            _bookmarkPositionMapping.Clear();

            rs.Filter = currentFilter;
            rs.Sort = currentSort;
            if (rsWasClosed)
            {
                rs.Close();
            }

            return newPosition;
        }

        private int GetNewSearchPosition(Recordset rs, string sortField, string expression)
        {
            int newPosition = -1;
            rs.Sort = sortField;
            rs.Filter = expression;
            if (!rs.IsNullOrEmpty())
            {
                rs.MoveFirst();
                // Sorting by the search field makes the first filtered record the one with the
                // lowest matching value; that record's bookmark is then looked up in the position
                // mapping.
                newPosition = _bookmarkPositionMapping[rs.Bookmark];
            }


            return newPosition;
        }

        // Created here to avoid repetitions
        [Localizable(false)]
        private static string MakeFilterExpression(string field, string value, string filterExpression)
        {
            // Example: field Name, value O'Neil and filter Active = 1 give ( Name Like 'O''Neil%'
            // ) AND (Active = 1); doubling the quote keeps the value inside the literal.
            var sb = new StringBuilder();
            sb.Append(string.Format("{0} Like '{1}%'", field, value?.Replace("'", "''")));
            if (!string.IsNullOrEmpty(filterExpression))
            {
                sb.Insert(0, "( ");
                sb.Append(" ) AND (");
                sb.Append(filterExpression);
                sb.Append(")");
            }

            return sb.ToString();
        }

        // Created here to avoid repetitions
        [Localizable(false)]
        private static string MakeExpressionForGreaterSearch(string field, string value, string filterExpression)
        {
            var sb = new StringBuilder();
            sb.Append(string.Format("{0} >= '{1}'", field, value?.Replace("'", "''")));
            if (!string.IsNullOrEmpty(filterExpression))
            {
                sb.Insert(0, "( ");
                sb.Append(" ) AND (");
                sb.Append(filterExpression);
                sb.Append(")");
            }

            return sb.ToString();
        }
    }
}
