using System.Collections.Generic;
using System;

namespace Optima.Common.View.Presenters
{
	/// <remarks><preliminary/></remarks>
	public class DynamicVariableValues: SortedDictionary<string, string>, ICloneable
	{
		/// <summary>
		/// Clone the dynamic variable values.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		/// <remarks><preliminary/></remarks>
		public object Clone()
		{
            // The copy is independent of this instance; the string values are immutable, so
            // sharing them is harmless.
            DynamicVariableValues newValues = new DynamicVariableValues();
			foreach(KeyValuePair<string, string> keyValuePair in this)
			{
				newValues[keyValuePair.Key] = keyValuePair.Value;
			}
			return newValues;
		}

		/// <summary>
		/// Determines whether or not this value set has the same values as the given value set.
		/// </summary>
		/// <param name="other">Another value set.</param>
		public bool HasSameValuesAs(DynamicVariableValues other)
		{
			if (other == null) return false;
			// Once the counts match, a one-way lookup of every key is enough to prove the sets are
			// equal.
			if (other.Count != Count) return false;
			foreach (KeyValuePair<string, string> keyValuePair in this)
			{
				string otherValueForKey;
				if (!other.TryGetValue(keyValuePair.Key, out otherValueForKey)) return false;
				// Values compare ordinally and case-sensitively; two null values count as equal.
				if (otherValueForKey != keyValuePair.Value) return false;
			}
			return true;	
		}
	}
}
