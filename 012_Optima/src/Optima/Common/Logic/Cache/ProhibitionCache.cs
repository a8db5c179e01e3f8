namespace Optima.Common.Logic.Cache
{
	using System.Collections.Generic;

	using Common.Helpers;

	/// <summary>
	/// Cache of prohibitions.
	/// Cache keys are pairs <c>(operatorId, procedureId)</c>
	/// </summary>
	public class ProhibitionCache : ICache<KeyValuePair<int, ProcedureId>, int?>
	{
		private readonly IDictionary<int, IDictionary<ProcedureId, int?>> innerCache;

		/// <summary>
		/// Creates empty instance of procedure cache.
		/// </summary>
		public ProhibitionCache()
		{
			innerCache = new Dictionary<int, IDictionary<ProcedureId, int?>>();
		}

		/// <summary>
		/// Clears all cached prohibitions for specified operator.
		/// </summary>
		/// <param name="operatorId">Operator.</param>
		public void Clear(int operatorId)
		{
			innerCache.Remove(operatorId);
		}

		/// <summary>
		/// Clears all cached prohibitions for specified procedure.
		/// </summary>
		/// <param name="procedureId">Procedure.</param>
		public void Clear(ProcedureId procedureId)
		{
			// This visits every operator's map; an operator left with no procedures keeps an empty
			// map until Clear(operatorId) or Clear().
			innerCache.ForEach(procedureCache => procedureCache.Value.Remove(procedureId));
		}

		/// <summary>
		/// Clears cache.
		/// </summary>
		public void Clear()
		{
			innerCache.Clear();
		}

		/// <summary>
		/// Gets prohibition for specified hash key.
		/// </summary>
		/// <param name="key">Hash key.</param>
		/// <param name="value">Prohibition value.</param>
		public bool TryGetValue(KeyValuePair<int, ProcedureId> key, out int? value)
		{
			// The operator is checked first so that reading the inner map never throws; a stored
			// null counts as found and still returns true.
			if (innerCache.ContainsKey(key.Key) && innerCache[key.Key].ContainsKey(key.Value))
			{
				value = innerCache[key.Key][key.Value];
				return true;
			}
			value = null;
			return false;
		}

		/// <summary>
		/// Sets prohibition value for specified hash key.
		/// </summary>
		/// <param name="key">Hash key.</param>
		/// <param name="value">Prohibition value.</param>
		public void Add(KeyValuePair<int, ProcedureId> key, int? value)
		{
			IDictionary<ProcedureId, int?> procedureCache;
			if (!innerCache.TryGetValue(key.Key, out procedureCache))
			{
				procedureCache = new Dictionary<ProcedureId, int?>();
				// Each operator's map is created on its first Add and reused by later Adds for
				// that operator.
				innerCache[key.Key] = procedureCache;
			}
			procedureCache[key.Value] = value;
		}

		/// <summary>
		/// Returns information, if cache contains provided key.
		/// </summary>
		/// <param name="key">Checked key.</param>
		public bool Contains(KeyValuePair<int, ProcedureId> key)
		{
			return innerCache.ContainsKey(key.Key) && innerCache[key.Key].ContainsKey(key.Value);
		}

		/// <summary>
		/// Gets prohibition for specified hash key.
		/// </summary>
		/// <param name="key">Hash key.</param>
		/// <returns>Value under provided key</returns>
		public int? this[KeyValuePair<int, ProcedureId> key]
		{
			// A missing operator or procedure throws KeyNotFoundException.
			get { return innerCache[key.Key][key.Value]; }
			// Like Add, the setter creates an operator's map when the operator has no entries.
			set { Add(key, value); }
		}
	}
}
