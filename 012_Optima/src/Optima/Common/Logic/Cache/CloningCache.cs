namespace Optima.Common.Logic.Cache
{
	using System;
	using System.Collections.Generic;

	using Common.Helpers;

	/// <summary>
	/// Cache storing objects as clones.
	/// </summary>
	/// <typeparam name="TKey">Cache key type.</typeparam>
	/// <typeparam name="TValue">Cache value type.</typeparam>
	public partial class CloningCache<TKey, TValue> : ICache<TKey, TValue>
	{
		/// <summary>
		/// When true, keys are cloned on store, so later changes to the caller's key object cannot
		/// alter the stored key.
		/// </summary>
		private readonly bool cloneKeys;
		
		private readonly IDictionary<TKey, TValue> innerCache;

		/// <summary>
		/// Creates instance of <see cref="CloningCache{TKey,TValue}"/>.
		/// </summary>
		public CloningCache()
			: this(false)
		{
		}
		
		/// <summary>
		/// Creates instance of <see cref="CloningCache{TKey,TValue}"/>.
		/// </summary>
		/// <param name="cloneKeys">Whether keys are stored as clones.</param>
		/// <param name="innerCache">Inner cache.</param>
		public CloningCache(bool cloneKeys, IDictionary<TKey, TValue> innerCache)
		{
			// The dictionary is used as given, with no null check and no copy; anything else
			// holding it sees and changes the same entries.
			this.innerCache = innerCache;
			this.cloneKeys = cloneKeys;
		}

		protected IDictionary<TKey, TValue> InnerCache
		{
			get { return innerCache; }
		}

		/// <summary>
		/// Gets clone of value for provided key from cache.
		/// </summary>
		/// <param name="key">Key value.</param>
		/// <param name="value">wartość.</param>
		public bool TryGetValue(TKey key, out TValue value)
		{
			TValue cachedValue;
			// Lookups use the caller's key as is; only values are cloned on the way out.
			if (InnerCache.TryGetValue(key, out cachedValue))
			{
				// Each read returns a fresh clone, so changing the returned object never changes
				// the cached one.
				value = CloneObject(cachedValue);
				return true;
			}
			value = default(TValue);
			return false;
		}

		/// <summary>
		/// Adds clone of provided value under provided key.
		/// Overwrites value under this key if it existed.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value to store.</param>
		public virtual void Add(TKey key, TValue value)
		{
			// The value is cloned before storing, so the caller may keep changing its own object
			// afterwards without affecting the cache.
			InnerCache[cloneKeys ? CloneObject(key) : key] = CloneObject(value);
		}

		/// <summary>
		/// Clones provided object, using <see cref="ICloneable"/> when it is implemented.
		/// </summary>
		/// <param name="source">Object to clone.</param>
		/// <returns>Clone of the object.</returns>
		private T CloneObject<T>(T source)
		{
			// ICloneable takes priority; CloneHelper handles only types that do not implement it.
			var cloneable = source as ICloneable;
			if (cloneable != null)
			{
				// A Clone result that is not of type T throws InvalidCastException here.
				return (T)cloneable.Clone();
			}
			return CloneHelper.Clone(source);
		}
		
		/// <summary>
		/// Clears cache.
		/// </summary>
		public virtual void Clear()
		{
			InnerCache.Clear();
		}

		/// <summary>
		/// Removes provided key with associated value from cache. 
		/// </summary>
		/// <param name="key">Key.</param>
		public virtual void Remove(TKey key)
		{
			InnerCache.Remove(key);
		}

		/// <summary>
		/// Returns information, if cache contains provided key.
		/// </summary>
		/// <param name="key">Checked key.</param>
		public bool Contains(TKey key)
		{
			return InnerCache.ContainsKey(key);
		}

		/// <summary>
		/// Gets (or sets) clonned value stored under provided key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <returns>Cloned value.</returns>
		public TValue this[TKey key]
		{
			// A missing key throws KeyNotFoundException from the dictionary, unlike TryGetValue.
			get { return CloneObject(InnerCache[key]); }
			set
			{
				var clone = cloneKeys ? CloneObject(key) : key;
				InnerCache[clone] = CloneObject(value);
			}
		}
	}
}
