namespace Optima.Common.Logic.Cache
{
    /// <summary>
    /// Pamięć podręczna wartości według klucza.
    /// </summary>
    public interface ICache<TKey, TValue>
    {
        /// <summary>
        /// Generic key-value cache; whether Add on an existing key overwrites or throws depends on
        /// the implementation.
        /// </summary>
        bool Contains(TKey key);

        void Add(TKey key, TValue value);

        TValue this[TKey key] { get; set; }

        /// <summary>
        /// Preferred over Contains followed by the indexer, which looks the key up twice and can
        /// race with Clear.
        /// </summary>
        bool TryGetValue(TKey key, out TValue value);

        void Clear();
    }
}
