/*
 * Sequence helpers: joining items with commas, and splitting a sequence into consecutive chunks of
 * a fixed size.
 */
using System.Collections.Generic;
using System;

namespace Optima.Common.Helpers
{
    public static class EnumerableExtensions
    {
        /// <summary>The items separated by commas (for an SQL IN list), e.g. 1,2,3; empty for no items.</summary>
        public static string ToListWithComma<T>(this IEnumerable<T> @this)
        {
            // Items are rendered with their ToString, and a null sequence gives an empty string.
            return @this == null ? string.Empty : string.Join(",", @this);
        }

        public static IEnumerable<IEnumerable<TElement>> Partition<TElement>(this IEnumerable<TElement> @this, int partitionSize)
        {
            // Checked here because partitionImpl is an iterator, whose body, and so any throw,
            // would run only when enumeration starts.
            if (@this == null)
            {
                throw new ArgumentNullException("this");
            }
            return partitionImpl(@this, partitionSize);
        }

        private static IEnumerable<IEnumerable<TElement>> partitionImpl<TElement>(this IEnumerable<TElement> @this, int partitionSize)
        {
            var enumerator = @this.GetEnumerator();

            var elements = new List<TElement>();
            while (enumerator.MoveNext())
            {
                elements.Add(enumerator.Current);
                // Five items with size 2 give chunks of 2, 2 and 1. A fresh list is started after
                // each yield, so chunks already returned are not changed. With a partitionSize of
                // zero or less the count never matches, so all items come back as one chunk.
                if (elements.Count == partitionSize)
                {
                    yield return elements;
                    elements = new List<TElement>();
                }
            }
            if (elements.Count > 0)
            {
                yield return elements;
            }
        }
    }
}
