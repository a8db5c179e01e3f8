/*
 * Exposes a read-write DateTime that implementers offer as a filtering date.
 */
using System;

namespace Optima.Common.View
{
    public interface IDateForFiltering
    {
        DateTime DateForFiltering { get; set; }
    }
}
