/*
 * Looks up a value in the ADO recordset behind a collection by matching search text against up to
 * three fields. SearchForClosestValue first tries a prefix filter on each non-empty field in turn.
 * It then falls back to a greater-or-equal filter on the first field. Each attempt sorts by the
 * searched field and reads the value field of the first row. The recordset's filter and sort are
 * restored afterwards, and the recordset is closed again if the search had to open it.
 */
using System;
using System.Text;
using ADODB;
using CDNBase;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Filters.AdoConversion;

namespace Optima.Common.View.WinForms.Common
{
	public class LookupSearchHelper
	{
    private static readonly AdoFilterConverter filterConverter = new AdoFilterConverter();

    public static object SearchForClosestValue(CDNBase.ICollection collection, string searchText,
      string searchField, string searchField2, string searchField3, string valueField, string filterExpression)
    {
      // The cast requires the collection to implement IAdoCollection. isReopened decides at the
      // end whether the recordset is closed again.
      var recordset = ((IAdoCollection)collection).Recordset;
      var isReopened = recordset.OpenRecordsetIfClosed();
      object foundValue = null;

      // These are saved because every attempt overwrites Sort and Filter, and the caller's view
      // must be restored afterwards.
      var oldFilter = recordset.Filter;
      var oldSort = recordset.Sort;

      // Exact value matching
      if (!string.IsNullOrEmpty(searchField))
        foundValue = GetExactValue(recordset, searchField, searchText, valueField, filterExpression);

      // Later fields are tried only while nothing has been found, so the first field that matches
      // wins.
      if (foundValue == null && !string.IsNullOrEmpty(searchField2))
        foundValue = GetExactValue(recordset, searchField2, searchText, valueField, filterExpression);

      if (foundValue == null && !string.IsNullOrEmpty(searchField3))
        foundValue = GetExactValue(recordset, searchField3, searchText, valueField, filterExpression);

      // Incomplete value matching
      if (foundValue == null && !string.IsNullOrEmpty(searchField))
        foundValue = GetIncrementalValue(recordset, searchField, searchText, valueField, filterExpression);

      recordset.Filter = oldFilter;
      recordset.Sort = oldSort;

      if (isReopened)
        recordset.Close();

      return foundValue;
    }

    private static object GetExactValue(Recordset recordset, string searchField, string searchText,
      string valueField, string filterExpression)
    {
      object foundValue = null;

      // Sorting before filtering makes MoveFirst land on the smallest matching value of the search
      // field.
      recordset.Sort = searchField;
      recordset.Filter = CreateExactExpression(searchField, searchText, filterExpression);
      if (!recordset.IsNullOrEmpty())
      {
        recordset.MoveFirst();
        foundValue = recordset.Fields[valueField].Value;
      }

      return foundValue;
    }

    /// <summary>
    /// Because the rows are sorted by the search field, the first row passing "field &gt;= text" is
    /// the nearest value at or after the text. For example, "Kow" with no prefix match lands on the
    /// next value in sort order.
    /// </summary>
    private static object GetIncrementalValue(Recordset recordset, string searchField, string searchText,
      string valueField, string filterExpression)
    {
      object foundValue = null;

      recordset.Sort = searchField;
      recordset.Filter = CreateIncrementalExpression(searchField, searchText, filterExpression);
      if (!recordset.IsNullOrEmpty())
      {
        recordset.MoveFirst();
        foundValue = recordset.Fields[valueField].Value;
      }

      return foundValue;
    }

    [System.ComponentModel.Localizable(false)]
    private static string CreateExactExpression(string searchField, string searchText, string filterExpression)
    {
      var filterBuilder = new StringBuilder();

      // Single quotes are doubled to escape them inside the literal. The trailing % makes this a
      // prefix match, so "ab" matches "abc". A null searchText is interpolated as an empty string.
      filterBuilder.Append($"{searchField} Like '{searchText?.Replace("'", "''")}%'");
      if (!string.IsNullOrEmpty(filterExpression))
      {
        // Parentheses keep the search condition grouped before the caller's filter is ANDed on,
        // e.g. "( Name Like 'ab%' ) AND (Active = 1)".
        filterBuilder.Insert(0, "( ");
        filterBuilder.Append(" ) AND (");
        filterBuilder.Append(filterExpression);
        filterBuilder.Append(")");
      }
      
      return filterConverter.ConvertToAdoFilter(filterBuilder.ToString());
    }

    [System.ComponentModel.Localizable(false)]
    private static string CreateIncrementalExpression(string searchField, string searchText, string filterExpression)
    {
      var filterBuilder = new StringBuilder();

      // This uses the same escaping and grouping as the prefix expression, but with a >=
      // comparison, so values sorting after the text also pass.
      filterBuilder.Append($"{searchField} >= '{searchText?.Replace("'", "''")}'");
      if (!string.IsNullOrEmpty(filterExpression))
      {
        filterBuilder.Insert(0, "( ");
        filterBuilder.Append(" ) AND (");
        filterBuilder.Append(filterExpression);
        filterBuilder.Append(")");
      }

      return filterConverter.ConvertToAdoFilter(filterBuilder.ToString());
    }
  }
}
