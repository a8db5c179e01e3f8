/*
 * Filter collection on top of ICollection, adding indexed access, predicate search, insert at a
 * position, sort and reload.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Filters
{
    public interface IFilterRepository : ICollection<IFilter>
    {
        IFilter this[Int32 index] { get; set; }

        Int32 IndexOf(IFilter filter);
        Int32 IndexOf(Predicate<IFilter> match);

        IFilter Find(Predicate<IFilter> match);

        /// <summary>
        /// Insert takes the filter first and the index second, the reverse of List&lt;T&gt;.Insert.
        /// </summary>
        void Insert(IFilter filter, Int32 index);

        IFilter[] FindAll(Predicate<IFilter> match);
        void Sort();

        void Reload();
    }
}
