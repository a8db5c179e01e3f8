/*
 * Caches filter lists by procedure and list number, and separately one obligatory-filter
 * expression string per key. FilterCacheKey supplies the equality and hashing that both
 * dictionaries use. The filter lists sit in the base dictionary, the expressions in a private one,
 * and Clear empties both.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Klucz cache'a filtrów: procedura i numer listy.
    /// </summary>
    public struct FilterCacheKey : IEquatable<FilterCacheKey>
    {
        public FilterCacheKey(ProcedureId procedureId, int listId)
        {
            ProcedureId = procedureId;
            ListId = listId;
        }

        public ProcedureId ProcedureId { get; }

        public int ListId { get; }

        public bool Equals(FilterCacheKey other)
        {
            return ProcedureId == other.ProcedureId && ListId == other.ListId;
        }

        public override bool Equals(object obj)
        {
            return obj is FilterCacheKey && Equals((FilterCacheKey)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying before the XOR spreads the two parts apart, e.g. ProcedureId 2 and
            // ListId 5 give 794 ^ 5 = 799.
            return ((int)ProcedureId * 397) ^ ListId;
        }
    }

    /// <summary>
    /// Cache filtrów list (po procedurze i liście) oraz wyrażeń filtrów obligatoryjnych operatora.
    /// Wspólny dla repozytoriów jednej fabryki; Clear opróżnia obie części.
    /// </summary>
    public class FilterCache : Dictionary<FilterCacheKey, IList<IFilter>>
    {
        private readonly Dictionary<FilterCacheKey, string> obligatoryExpressions = new Dictionary<FilterCacheKey, string>();

        public bool TryGetObligaroryExpression(FilterCacheKey key, out string expression)
        {
            return obligatoryExpressions.TryGetValue(key, out expression);
        }

        public void UpdateObligatoryExpression(FilterCacheKey key, string expression)
        {
            // The indexer replaces an expression already stored for the key instead of throwing.
            obligatoryExpressions[key] = expression;
        }

        /// <summary>
        /// This hides the base Clear, so calling Clear through a Dictionary or IDictionary
        /// reference leaves the expressions in place.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            obligatoryExpressions.Clear();
        }
    }
}
