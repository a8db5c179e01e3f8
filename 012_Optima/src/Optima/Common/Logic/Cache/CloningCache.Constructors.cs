namespace Optima.Common.Logic.Cache
{
	using System.Collections.Generic;

	/// <summary>
	/// The constructors the other ones and CloningCacheList chain to: each gives the cache its own dictionary.
	/// </summary>
	public partial class CloningCache<TKey, TValue>
	{
		public CloningCache(bool cloneKeys)
			: this(cloneKeys, new Dictionary<TKey, TValue>())
		{
		}

		public CloningCache(IEqualityComparer<TKey> comparer)
			: this(false, new Dictionary<TKey, TValue>(comparer))
		{
		}
	}
}
