using System.Collections;
using System.Collections.Generic;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Collection helpers the program's code calls (field lists, key lists).
	/// </summary>
	public static class CollectionExtensions
	{
		/// <summary>
		/// Adds the item when the collection does not hold it yet; true when it was added.
		/// </summary>
		public static bool AddIfNotContains<T>(this ICollection<T> collection, T item)
		{
			if (collection.Contains(item))
				return false;
			collection.Add(item);
			return true;
		}

		/// <summary>
		/// Adds the item only when the condition holds.
		/// </summary>
		public static void AddIf<T>(this ICollection<T> collection, T item, bool condition)
		{
			if (condition)
				collection.Add(item);
		}

		/// <summary>
		/// Removes the item when the collection holds it; true when it was removed.
		/// </summary>
		public static bool RemoveIfContains<T>(this ICollection<T> collection, T item)
		{
			return collection.Contains(item) && collection.Remove(item);
		}

		/// <summary>
		/// The items of a non-generic collection, cast to T.
		/// </summary>
		public static T[] ToArray<T>(IEnumerable collection)
		{
			List<T> result = new List<T>();
			foreach (object item in collection)
				result.Add((T)item);
			return result.ToArray();
		}

		/// <summary>
		/// The first item that matches, or the default of T when none does.
		/// </summary>
		public static T Find<T>(T[] array, System.Predicate<T> match)
		{
			return System.Array.Find(array, match);
		}
	}
}
