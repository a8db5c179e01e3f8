// IndexLoopExtensions: NegationNormalizer runs `list.For(i => ...)` over a group's operands, an index loop declared
// nowhere in the first commit; written from that caller. The body may replace the element at its index.
using System;
using System.Collections.Generic;

namespace Criteria.NegationPushdown;

internal static class IndexLoopExtensions
{
    public static void For<T>(this IList<T> list, Action<int> body)
    {
        for (int i = 0; i < list.Count; i++)
            body(i);
    }
}
