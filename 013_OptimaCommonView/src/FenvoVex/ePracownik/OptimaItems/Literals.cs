using System;
using System.Data;
using System.Xml.Linq;

namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// Base of the ePracownik record-to-XML conversions (missing from the first commit, written from its callers):
	/// each Get* reads the named column of the current record and gives an element of that name holding its value,
	/// or nothing (null, which XElement skips) when the column is NULL.
	/// </summary>
	internal class Literals
	{
		protected static XElement GetInt32(string name, IDataReader reader)
		{
			return Element(name, reader, value => Convert.ToInt32(value));
		}

		protected static XElement GetString(string name, IDataReader reader)
		{
			return Element(name, reader, value => Convert.ToString(value));
		}

		protected static XElement GetChar(string name, IDataReader reader)
		{
			return Element(name, reader, value => Convert.ToString(value));
		}

		protected static XElement GetBoolean(string name, IDataReader reader)
		{
			return Element(name, reader, value => Convert.ToBoolean(value));
		}

		protected static XElement GetDateTime(string name, IDataReader reader)
		{
			return Element(name, reader, value => Convert.ToDateTime(value));
		}

		protected static XElement GetBase64String(string name, IDataReader reader)
		{
			return Element(name, reader, value => Convert.ToBase64String((byte[])value));
		}

		private static XElement Element(string name, IDataReader reader, Func<object, object> convert)
		{
			object value = reader[name];
			return value == null || value is DBNull ? null : new XElement(name, convert(value));
		}
	}
}
