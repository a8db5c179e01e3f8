/*
 * An in-memory filter list with optional persistence, implementing IFilterRepository and the
 * ICollection members. When CreateFilterMapper returns a mapper, Add, Insert, Remove and Clear
 * send each change to it before the list is changed. The constructor sets its fields, builds the
 * cache key from the procedure and list id, creates the mapper and then calls LoadCore. LoadCore
 * uses the cached list when there is one and otherwise calls ReloadAll. These virtual calls run
 * subclass overrides before the subclass constructor body, so overrides can rely only on base
 * state. The default hooks load nothing and create no mapper.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Optima.Common.Logic.Filters.Repository
{
    [Serializable]
    public class FilterRepositoryBase : IFilterRepository
    {
        private List<IFilter> filterList;
        private FilterContext context;
        private IFilterMapper mapper;
        private IKeyGenerator generator;
        private bool needsKeyGenerator;
        private FilterCache cache;
        /// <summary>
        /// Repositories with the same procedure and list id share one cache entry through this key.
        /// </summary>
        private FilterCacheKey key;

        public FilterRepositoryBase(FilterContext context, FilterCache cache) :
            this(context, cache, false, null)
        {
        }

        public FilterRepositoryBase(FilterContext context, FilterCache cache, bool needsKeyGenerator, IKeyGenerator generator)
        {
            this.filterList = new List<IFilter>();
            this.context = context;
            this.cache = cache;
            this.needsKeyGenerator = needsKeyGenerator;
            this.generator = generator;
            this.key = new FilterCacheKey(context.ProcedureId, context.ListId);
            // The mapper is created before LoadCore, so it exists before any loading begins.
            this.mapper = this.CreateFilterMapper();
            this.LoadCore();
        }

        #region IFilterRepository Members

        public IFilter this[int index]
        {
            get
            {
                return filterList[index];
            }
            set
            {
                // Setting by index goes through Insert, so it replaces the element and may write
                // through the mapper.
                this.Insert(value, index);
            }
        }

        public int IndexOf(IFilter filter)
        {
            return this.filterList.IndexOf(filter);
        }

        /// <summary>
        /// Returns the position of the first match, or -1 when nothing matches.
        /// </summary>
        public int IndexOf(Predicate<IFilter> match)
        {
            IFilter filter = this.filterList.Find(match);
            if (filter == null)
                return -1;
            
            return this.IndexOf(filter);
        }

        public IFilter Find(Predicate<IFilter> match)
        {
            return this.filterList.Find(match);
        }

        public virtual void Insert(IFilter filter, int index)
        {
            // Only modified filters are written back; an unmodified one just replaces the list
            // element.
            if (this.mapper != null && filter.IsModified)
                this.mapper.Update(filter);

            // Replaces the element rather than shifting others. An index out of range throws
            // ArgumentOutOfRangeException after any mapper update has already run.
            filterList[index] = filter;
        }

        public IFilter[] FindAll(Predicate<IFilter> match)
        {
            return this.filterList.FindAll(match).ToArray();
        }

        public void Sort()
        {
            // Uses the default comparer, so the filter objects must be comparable or List.Sort
            // throws InvalidOperationException.
            this.filterList.Sort();
        }

        /// <summary>
        /// Reads from the source again and skips the cache, because ReloadAll is called directly.
        /// </summary>
        public virtual void Reload()
        {
            this.filterList.Clear();
            this.ReloadAll();
        }

        #endregion

        #region ICollection<IFilter> Members

        public virtual void Add(IFilter item)
        {
            // The mapper runs first; the database mapper assigns Lp during its insert.
            if (this.mapper != null)
                this.mapper.Insert(item);

            this.filterList.Add(item);

            // GeneratedId is given only after the filter is appended, continuing the sequence that
            // the load started.
            if (this.needsKeyGenerator)
                item.GeneratedId = this.generator.GetNextId();
        }

        public void Clear()
        {
            if (this.mapper != null)
            {
                // Each filter is deleted from the store before the list is emptied.
                foreach (IFilter f in this.filterList)
                    this.mapper.Remove(f);
            }
            this.filterList.Clear();
        }

        public bool Contains(IFilter item)
        {
            return this.filterList.Contains(item);
        }

        public void CopyTo(IFilter[] array, int arrayIndex)
        {
            this.filterList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.filterList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public virtual bool Remove(IFilter item)
        {
            if (this.mapper != null)
                this.mapper.Remove(item);

            return this.filterList.Remove(item);
        }

        #endregion

        #region IEnumerable<IFilter> Members

        public IEnumerator<IFilter> GetEnumerator()
        {
            return this.filterList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.filterList.GetEnumerator();
        }

        #endregion

        protected FilterContext FilterContext
        {
            get { return this.context; }
        }

        protected IList<IFilter> List
        {
            get { return this.filterList; }
        }

        protected IFilterMapper Mapper
        {
            get { return this.mapper; }
        }

        protected IKeyGenerator Generator
        {
            get { return this.generator; }
        }

        protected FilterCache Cache
        {
            get { return this.cache; }
        }

        protected FilterCacheKey Key
        {
            get { return this.key; }
        }

        protected virtual IFilterMapper CreateFilterMapper()
        {
            return null;
        }

        /// <summary>
        /// Appends directly, with no mapper call and no GeneratedId assignment.
        /// </summary>
        protected void AddRangeCore(IEnumerable<IFilter> list)
        {
            this.filterList.AddRange(list);
        }

        protected virtual void LoadCore()
        {
            IList<IFilter> filters;
            // A cache hit replaces the source read completely; LoadFromCache decides which cached
            // filters to keep.
            if (this.Cache.TryGetValue(this.key, out filters))
            {
                this.LoadFromCache(filters);
                return;
            }
            this.ReloadAll();
        }

        protected virtual void ReloadAll()
        {
        }

        protected virtual void LoadFromCache(IList<IFilter> list)
        {
        }
    }
}
