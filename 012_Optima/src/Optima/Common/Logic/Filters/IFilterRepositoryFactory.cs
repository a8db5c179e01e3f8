/*
 * Disposable source of filter repositories: CreateRepository builds one for a context, and the
 * factory exposes a FilterCache.
 */
using System;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.Logic.Filters.Repository;

namespace Optima.Common.Logic.Filters
{
    public interface IFilterRepositoryFactory : IDisposable
    {
        FilterCache Cache { get; }
        IFilterRepository CreateRepository(FilterContext context);
    }
}
