/*
 * Holds shared string constants and naming helpers for attribute columns in generated SQL. It
 * provides separators, an empty placeholder, a FOR XML PATH suffix and CAST fragments producing
 * DECIMAL(16, 4). It also provides prefixes that mark generated column names.
 */
using System;
using System.Globalization;

namespace Optima.Common.DataAccess.Slowniki.Infrastructure
{
    public static class AttributeConstItems
    {
        public const string Separator = "\n";
        public const string SeparatorNewLine = "\r\n";
        public const string SeparatorSql = "CHAR(10)";
        public const string Separator13Sql = "CHAR(13)";
        public const string Empty = "{pusty}";
        public const string EmptyDecimal = "0.0000";
        public const string ForXmlPath = "FOR XML PATH('')";
        public const string BeginCast = "CAST(";
        public const string EndCast = "AS DECIMAL(16, 4))";
        public static string ConstructName(int attributeId)
        {
            // Invariant culture keeps the id digits free of culture formatting. For example, id 12
            // gives "Attr_12", and GetId turns that back into 12.
            return "Attr_" + attributeId.ToString(CultureInfo.InvariantCulture);
        }

        public static string ConstructFiledNameSortGroupName(string fieldName)
        {
            return "FNSG_" + fieldName;
        }

        public static string ConstructBinaryValueName(string fieldName)
        {
            return "BV_" + fieldName;
        }

        public static bool IsAttributeName(string name)
        {
            return name.StartsWith("Attr_");
        }

        public static int GetId(string name)
        {
            // Expects a name that passes IsAttributeName. Everything after the prefix must parse
            // as an int, otherwise Int32.Parse throws.
            return Int32.Parse(name.Substring("Attr_".Length));
        }
    }
}
