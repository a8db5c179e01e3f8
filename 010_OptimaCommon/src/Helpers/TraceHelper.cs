/*
 * Declares static tracing hooks for method calls, property access and indexer access, each taking
 * the member name or index and the values involved; as shown, their bodies record nothing. A
 * private helper renders arbitrary values as readable text.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Text;

namespace Optima.Common.Helpers
{
	[Localizable(false)]
	public static class TraceHelper
	{
		#region Methods Logging

		public static void LogMethodCall(string name, params object[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
			}
		}

		public static void LogMethodCallWithResult(string name, object result, params object[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
			}
		}

		#endregion

		#region Property Logging

		public static void LogPropertyGet(string name)
		{
		}

		public static void LogPropertyGet(string name, object result)
		{
		}

		public static void LogPropertySet(string name, object value)
		{
		}

		#endregion

		#region Indexer Logging

		public static void LogIndexerGet(object index)
		{
		}

		public static void LogIndexerGet(object index, object result)
		{
		}

		public static void LogIndexerSet(object index, object value)
		{
		}

		#endregion

		#region Parameter Helper Methods

		/// <summary>
		/// Renders null as null, strings in quotes, a DataRow through its ItemArray, other
		/// sequences recursively as { a, b }, and anything else through ToString. Strings are
		/// tested before IEnumerable because a string is itself a sequence of chars and would
		/// otherwise print as { a, b, c }.
		/// </summary>
		private static string CreateDemoString(object o)
		{
			if (o == null)
			{
				return "null";
			}

			if (o is string)
			{
				return "\"" + o.ToString() + "\"";
			}

			if (o is System.Data.DataRow)
			{
				System.Data.DataRow row = o as System.Data.DataRow;
				return CreateDemoString(row.ItemArray);
			}

			if (o is IEnumerable)
			{
				StringBuilder text = new StringBuilder("{ ");
				int count = 0;
				foreach (object item in (o as IEnumerable))
				{
					++count;
					text.Append(CreateDemoString(item));
					text.Append(", ");
				}
				if (count > 0)
				{
					// Removes the ", " left after the last item; an empty sequence gives "{  }".
					text.Remove(text.Length - 2, 2);
				}
				text.Append(" }");

				return text.ToString();
			}

			return o.ToString();
		}

		#endregion
	}
}
