using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Sequence and array helpers the program's code calls as extensions.
	/// </summary>
	public static class SequenceExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
				action(item);
		}

		/// <summary>Position of the item in enumeration order, -1 when absent.</summary>
		public static int IndexOf<T>(this IEnumerable<T> items, T item)
		{
			int index = 0;
			var comparer = EqualityComparer<T>.Default;
			foreach (T current in items)
			{
				if (comparer.Equals(current, item))
					return index;
				index++;
			}
			return -1;
		}

		public static T Find<T>(this T[] items, Predicate<T> match)
		{
			return Array.Find(items, match);
		}

		/// <summary>The first element of an untyped collection (e.g. XmlNodeList) that matches, default when none.</summary>
		public static T Find<T>(this IEnumerable items, Predicate<T> match)
		{
			foreach (T item in items)
				if (match(item))
					return item;
			return default(T);
		}

		/// <summary>Every element of an untyped collection that matches, in order.</summary>
		public static T[] FindAll<T>(this IEnumerable items, Predicate<T> match)
		{
			return items.Cast<T>().Where(item => match(item)).ToArray();
		}

		/// <summary>Position of the first element of an untyped collection that matches, -1 when none.</summary>
		public static int IndexOf<T>(this IEnumerable items, Predicate<T> match)
		{
			int index = 0;
			foreach (T item in items)
			{
				if (match(item))
					return index;
				index++;
			}
			return -1;
		}

		/// <summary>The elements of an untyped array (e.g. Enum.GetValues) as T[].</summary>
		public static T[] ToArray<T>(this Array array)
		{
			return array.Cast<T>().ToArray();
		}
	}
}
