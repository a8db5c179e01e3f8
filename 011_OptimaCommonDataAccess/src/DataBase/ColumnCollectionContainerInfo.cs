/*
 * Converts between a comma-separated column list and a string array for derived schema elements.
 * Joining adds no spaces and splitting trims each part, so "A, B" reads back as ["A","B"] and is
 * written again as "A,B".
 */
using System;
using System.Linq;

namespace Optima.Common.DataAccess.DataBase
{
    [Serializable()]
    public abstract class ColumnCollectionContainerInfo: DatabaseExraElementInfo 
    {
        protected string GetCollumnCollectionString(params string[] values)
        {
            return string.Join(",", values);
        }

        protected string[] GetCollumnCollection(string value)
        {
            // A null string gives an empty array, but an empty string gives one empty entry
            // because Split keeps it.
            return value == null
                ? new string[0]
                : value
                .Split(',')
                .Select(s => s.Trim())
                .ToArray();
        }
    }
}
