/*
 * Owns one FilterCache that is shared by every ComplexFilterRepository it creates, so repositories
 * for the same procedure and list reuse loaded filters. Dispose only empties that cache.
 */
using System;

namespace Optima.Common.Logic.Filters
{
    public class FilterRepositoryFactory : IFilterRepositoryFactory, IDisposable
    {
        private readonly FilterCache cache;

        public FilterRepositoryFactory()
        {
            cache = new FilterCache();
        }

        #region IFilterRepositoryFactory Members

        public IFilterRepository CreateRepository(FilterContext context)
        {
            // Each call builds a new repository, and that repository loads its filters in its
            // constructor.
            return new ComplexFilterRepository(context, this.cache);
        }

        #endregion

        public FilterCache Cache
        {
            get { return this.cache; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.cache.Clear();
        }
        #endregion
    }
}
