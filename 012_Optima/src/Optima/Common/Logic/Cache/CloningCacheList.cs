namespace Optima.Common.Logic.Cache
{
	using System.Collections.Generic;

	/// <summary>
	/// Cache storing lists as clones.
	/// </summary>
	/// <typeparam name="TKey">Cache key type.</typeparam>
	/// <typeparam name="TValue">Type of list items.</typeparam>
	public class CloningCacheList<TKey, TValue> : CloningCache<TKey, IList<TValue>>
		where TValue : ICloneable<TValue>
	{
		/// <summary>
		/// Constructs <see cref="CloningCacheList{TKey,TValue}"/>.
		/// </summary>
		public CloningCacheList()
		{
		}

		/// <summary>
		/// Constructs <see cref="CloningCacheList{TKey,TValue}"/>.
		/// </summary>
		/// <param name="comparer">Klucze comparer.</param>
		public CloningCacheList(IEqualityComparer<TKey> comparer)
			: base(comparer)
		{
		}

		/// <summary>
		/// Adds clone of provided value under provided key.
		/// Overwrites value under this key if it existed.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value to store.</param>
		public override void Add(TKey key, IList<TValue> value)
		{
			// The list is wrapped in a CloneableList before the base class clones it, so the
			// stored copy is cloned per item through ICloneable<TValue> rather than sharing the
			// caller's items.
			base.Add(key, new CloneableList<TValue>(value));
		}
	}
}
