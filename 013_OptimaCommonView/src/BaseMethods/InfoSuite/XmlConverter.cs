/*
 * Turns the current row of an IDataReader into an "Itm" XML element whose attributes carry photo
 * columns, using shared base helpers that each look a column up by name and write its value as
 * text. In every helper a DBNull value becomes an empty attribute rather than a missing one. The
 * static constructor sets the key column name once, and GetKey reads that column as an int,
 * returning 0 for null.
 */
namespace Optima.Common.View.BaseMethods.InfoSuite
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Linq;
	using Optima.Common.View.BaseMethods.InfoSuite.Base;
	using Optima.Common.Helpers;

	using global::System.ComponentModel;

	internal class PhotoXmlConverter : XmlConverterBase
	{

		#region GenXmlHelper methods
		/// <summary>
		/// The reader must already be positioned on a row, and every named column must exist in its
		/// result set. Each attribute is named after its column, so the XML keeps the database
		/// column names.
		/// </summary>
		public static XElement/*!*/ GenerateItem(IDataReader/*!*/ reader)
		{
			return new XElement("Itm",
				IntAttribute("Zdj_Id", reader),
				StringAttribute("Zdj_Nazwa", reader),
				BinaryAttribute("Zdj_Dane", reader),
				DateTimeAttribute("Zdj_TS_Mod", reader), 
				DateTimeAttribute("Zdj_TS_Zal", reader), 
				StringAttribute("Zdj_Typ", reader),
				IntAttribute("Zdj_UzyId", reader));
		}

		#endregion
		#region Properties
		/// <summary>
		/// It is public, static and not readonly, so any caller can change which column GetKey
		/// reads after the static constructor has set it.
		/// </summary>
		[global::System.ComponentModel.Localizable(false)]
		public static string KeyColumnName;
		#endregion
		#region Methods
		/// <summary>
		/// A null key and a stored key of 0 both return 0, so callers cannot tell them apart.
		/// </summary>
		public static int GetKey(IDataReader reader)
		{
			int ordinal = reader.GetOrdinal(KeyColumnName);
			if(!reader.IsDBNull(ordinal))
			{
				return reader.GetInt32(ordinal);
			}
			return 0;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// This runs before the first access to KeyColumnName, so GetKey always sees at least the
		/// initial column name.
		/// </summary>
		static PhotoXmlConverter()
		{
			KeyColumnName = "Zdj_Id";
		}
		#endregion
	}
}
namespace Optima.Common.View.BaseMethods.InfoSuite.Base
{
    using Optima.Common.Helpers;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Xml.Linq;

    using global::System.ComponentModel;

    /// <summary>
    /// Each helper resolves the ordinal on every call, so one reader can serve any column set.
    /// </summary>
    internal class XmlConverterBase
	{
		#region Methods
        protected static XAttribute IntAttribute([Localizable(false)] string columnName, IDataReader/*!*/ reader)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return new XAttribute(columnName, (reader.IsDBNull(ordinal) ? string.Empty : reader.GetInt32(ordinal).ToString()));
        }
        protected static XAttribute ByteAttribute([Localizable(false)] string columnName, IDataReader/*!*/ reader)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return new XAttribute(columnName, (reader.IsDBNull(ordinal) ? string.Empty : reader.GetByte(ordinal).ToString()));
        }
        protected static XAttribute BoolAttribute([Localizable(false)] string columnName, IDataReader/*!*/ reader)
        {
            int ordinal = reader.GetOrdinal(columnName);
            // The boolean is passed through the ToInt extension before being turned into text, so
            // the attribute holds the numeric form and not "True" or "False".
            return new XAttribute(columnName, (reader.IsDBNull(ordinal) ? string.Empty : reader.GetBoolean(ordinal).ToInt().ToString()));
        }
        protected static XAttribute DateTimeAttribute([Localizable(false)] string columnName, IDataReader reader)
        {
            int ordinal = reader.GetOrdinal(columnName);
            // The fixed pattern gives a four-digit year, month and day, then 24-hour time with
            // seconds and no fractional part.
            return new XAttribute(columnName, (reader.IsDBNull(ordinal) ? string.Empty : reader.GetDateTime(ordinal).ToString("yyyy-MM-dd HH:mm:ss")));
        }
        protected static XAttribute StringAttribute([Localizable(false)] string columnName, IDataReader reader)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return new XAttribute(columnName, (reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal).ToString()));
        }
        protected static XAttribute BinaryAttribute([Localizable(false)] string columnName, IDataReader reader)
        {
            int ordinal = reader.GetOrdinal(columnName);
            // GetValue is cast straight to byte[], so the column must hold a byte array, which is
            // then written as Base64 text.
            return new XAttribute(columnName, (reader.IsDBNull(ordinal) ? string.Empty : Convert.ToBase64String((byte[])reader.GetValue(ordinal))));
        }

        #endregion
    }
}
