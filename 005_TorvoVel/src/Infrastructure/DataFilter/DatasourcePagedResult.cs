/*
 * Holds one page of items together with a total count, plus helpers for checking, casting and
 * reading the data without null checks at the call site.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Infrastructure.DataFilter
{
    public class DatasourcePagedResult<T> : IPagedResult<T>
    {
        public int TotalCount { get; set; }

        public bool HasData => Data != null && Data.Any();

        public List<T> Data { get; set; }

        /// <summary>
        /// Copies the count and casts each item with LINQ Cast, which throws InvalidCastException
        /// for an item that isn't a U; a null Data stays null.
        /// </summary>
        public DatasourcePagedResult<U> CastTo<U>()
        {
            if (this is null) return null;

            return new DatasourcePagedResult<U>()
            {
                TotalCount = TotalCount,
                Data = Data?.Cast<U>().ToList()
            };
        }

        public T GetFirstResult()
        {
            if (this is null || Data is null) return default;

            return Data.FirstOrDefault();
        }

        public IEnumerable<T> GetData()
        {
            return Data ?? new List<T>();
        }
    }
}
