/*
 * Presents user filters and database filters as one list, keeping each kind in its own store. The
 * base constructor calls LoadCore, which builds a registry-backed repository for User filters and
 * a database-backed one for every other type. Each of them loads from the shared cache or from its
 * own source. LoadCore then appends the registry filters first and the database filters after
 * them, and stores the merged list in the cache under the context key. Add, Insert and Remove send
 * the change to the matching sub-repository, then update the merged list and the cache entry.
 */
using System;
using System.Collections.Generic;
using Optima.Common.DataAccess;
using System.Data.SqlClient;
using System.Linq;
using log4net;
using Optima.Common.Logic.Filters.Repository;


namespace Optima.Common.Logic.Filters
{
    public class ComplexFilterRepository : FilterRepositoryBase
    {
        /// <summary>
        /// Assigned in LoadCore, which the base constructor runs before this class's constructor
        /// body.
        /// </summary>
        private DatabaseFilterRepository databaseRepository;
        private RegistryFilterRepository registryRepository;

        public ComplexFilterRepository(FilterContext context, FilterCache cache) :
            base(context, cache)
        {
        }

        public override void Add(IFilter item)
        {
            if (item.Type == FilterType.User)
                this.registryRepository.Add(item);
            else
                this.databaseRepository.Add(item);

            // This class uses the two-argument base constructor and does not override
            // CreateFilterMapper, so it has no mapper and the base call only changes the merged
            // list.
            base.Add(item);
            this.UpdateCache();
        }

        public override void Insert(IFilter filter, int index)
        {
            if (filter.Type == FilterType.User)
            {
                // The type was changed away from its stored kind, so the filter moves from the
                // database to the registry.
                if (filter.OriginalType != FilterType.User)
                {
                    this.databaseRepository.Remove(filter);
                    this.registryRepository.Add(filter);
                }
                else
                    this.registryRepository.Insert(filter, index);
            }
            else
            {
                if (filter.OriginalType == FilterType.User)
                {
                    this.registryRepository.Remove(filter);
                    this.databaseRepository.Add(filter);
                }
                else
                    this.databaseRepository.Insert(filter, index - this.registryRepository.Count);
            }

            base.Insert(filter, index);
            this.UpdateCache();
        }

        public override bool Remove(IFilter item)
        {
            // Uses OriginalType because it shows which store still holds the filter.
            if (item.OriginalType == FilterType.User)
                this.registryRepository.Remove(item);
            else
                this.databaseRepository.Remove(item);

            bool removed = base.Remove(item);
            this.UpdateCache();
            return removed;
        }

        public override void Reload()
        {
            this.registryRepository.Reload();
            this.databaseRepository.Reload();
            // The base Reload clears the merged list and its ReloadAll hook is empty here, so the
            // list is rebuilt only by the next call.
            base.Reload();
            this.AddRepositoriesToList();
            this.UpdateCache();
        }

        protected override void LoadCore()
        {
            this.registryRepository = new RegistryFilterRepository(this.FilterContext, this.Cache, new KeyGeneration.SequenceKeyGenerator(true));
            this.databaseRepository = new DatabaseFilterRepository(this.FilterContext, this.Cache, new KeyGeneration.SequenceKeyGenerator(false));
            this.AddRepositoriesToList();
            this.UpdateCache();
        }

        private void UpdateCache()
        {
            this.Cache[this.Key] = this.List;
        }

        private void AddRepositoriesToList()
        {
            // Registry filters must come first, because Insert's index offset depends on this
            // order.
            this.AddRangeCore(registryRepository);
            this.AddRangeCore(databaseRepository);
        }
    }
}
