/*
 * Small extension helpers for null-safe value reading, numeric type checks and equality, int
 * flags, and turning sets of ids into lists or comma-separated text. The Get... readers treat null
 * and DBNull alike and fall back to a fixed default. The ToListOf... family accepts ints, DataRow,
 * DataRowView or any other object and takes an id from each according to its kind; its text forms
 * drop empty ids and trim the final separator.
 */
namespace Optima.Common.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    public static class CommonExtensions
    {
        public static bool In<T>(this T val, params T[] values)
        {
            return values.Contains(val);
        }

        public static bool IsNullOrDBNull(this object o)
        {
            return o == null || o == DBNull.Value;
        }

        public static string GetString(this object o)
        {
            if (!o.IsNullOrDBNull()) return o.ToString();
            return string.Empty;
        }       

        public static int GetInt(this object o)
        {
            if (!o.IsNullOrDBNull()) return o.ToString().ToInt();
            return 0;
        }

        public static decimal GetDecimal(this object o)
        {
            if (!o.IsNullOrDBNull()) return o.ToString().ToDec();
            return 0.0m;
        }

        public static DateTime GetDateTime(this object o)
        {
            if (!o.IsNullOrDBNull()) return o.ToString().ToDateT();
            return DateTimeExtensions.NullDateTime;
        }

        /// <summary>
        /// String.Empty.Equals(o) is true only when o is a string of length zero, so whitespace is
        /// not empty here.
        /// </summary>
        public static bool IsNullOrDBNullOrStringEmpty(this object o)
        {
            return (o == null || o == DBNull.Value || String.Empty.Equals(o));
        }

        public static bool IsNullOrDBNullOrZero(this object o)
        {
            // Each Object.Equals compares against a boxed Int32, Double or Decimal zero and is
            // false across types, so 0L, 0f or a zero short gives false.
            return (o == null || o == DBNull.Value || Object.Equals(o, 0) || Object.Equals(o, 0.0) || Object.Equals(o, decimal.Zero));
        }

        public static bool IsNumeric(this object value)
        {
            return value != null && IsNumeric(value.GetType());
        }

        public static bool IsNumeric(this Type type)
        {
            // Char counts as numeric, so 'A' passes, while Boolean, String and DateTime do not.
            return Type.GetTypeCode(type).In(new[] 
                    {
                        TypeCode.Byte, TypeCode.SByte, 
                        TypeCode.UInt16, TypeCode.Int16, TypeCode.Char,
                        TypeCode.Double, TypeCode.Single,TypeCode.Decimal,
                        TypeCode.Int32, TypeCode.UInt32,
                        TypeCode.Int64, TypeCode.UInt64
                    });
        }

        public static bool IsInt(this object value)
        {
            return value != null && value.GetType().In(new[] 
                    {
                        typeof(short),
                        typeof(int),
                        typeof(long)
                    });
        }
        
        public static bool NumericValuesEquals(object value1, object value2)
        {
            if (!value1.IsNumeric() || !value2.IsNumeric() )
                return false;

            Type nt1 = value1.GetType();
            Type nt2 = value2.GetType();

            // If either side is float or double both are compared as double, else as decimal: int
            // 2 and double 2.0 give true, and int 3 with 3.00m also gives true because decimal
            // equality ignores scale.
            if (nt1.In(new[] { typeof(float), typeof(double) }) || nt2.In(new[] { typeof(float), typeof(double) }))
                    return Convert.ToDouble(value1).Equals(Convert.ToDouble(value2));
            else
                return Convert.ToDecimal(value1).Equals(Convert.ToDecimal(value2));
        }

        public static T Default<T>()
        {
            Type t = typeof(T);

            // For an enum the result is the first entry of Enum.GetValues, which is sorted by
            // underlying value rather than declaration order, so it can differ from default(T); an
            // enum with no members makes First throw.
            if (t.IsEnum)
            {
                return ((T[])Enum.GetValues(t)).First();
            }
            return default(T);
        }

        public static bool Condition(this int val)
        {
            return val != 0;
        }

        public static int NegateCondition(this int val)
        {
            // Maps to a 0/1 flag: 5 gives 0 and 0 gives 1.
            return val != 0 ? 0 : 1;
        }


        /// <summary>
        /// Every element adds exactly one entry, so the result has the same count and order as the
        /// input.
        /// </summary>
        public static IList<int> ToListOfIds(this IEnumerable checkedObjSet, string columnName = "ID")
        {
            List<int> retList = new List<int>();
            foreach (object j in checkedObjSet)
            {                
                int retVal;
                if (j is int)
                    retVal = j.ToInteger();
                else if (j is DataRow)
                    retVal = (j as DataRow).GetIntOrDefault(columnName);
                else if (j is DataRowView)
                    retVal = ((j as DataRowView).Row).GetIntOrDefault(columnName);
                else
                {                    
                    // Any other object has its id taken from ReflectionHelper.GetProperty with the
                    // column name, then converted by ToInteger.
                    var propVal = ReflectionHelper.GetProperty(j, columnName);
                    retVal = propVal.ToInteger();
                }

                retList.Add(retVal);
            }
            return retList;
        }

        public static string ToListOfId<T>(this IEnumerable checkedObjSet, string columnName)
        {
            // T only chooses the formatting: a reference type other than string yields empty text
            // without reading the set, and values are never converted to T.
            if (!typeof(T).IsValueType && typeof(T) != typeof(string)) return string.Empty;
            StringBuilder sb = new StringBuilder();
            // Each id gets a trailing comma and is quoted when T is string: ids 3 and 7 give
            // "3,7", or "'3','7'" for string.
            string format = "{0},";
            if (typeof(T) == typeof(string))
            {
                format = "'{0}',";
            }
            foreach (object j in checkedObjSet)
            {
                string retId;
                if (j is int)
                    retId = j.ToString();
                else if(j is DataRow)
                    retId = (j as DataRow).GetStringOrDefault(columnName);
                else if (j is DataRowView)
                    retId = ((j as DataRowView).Row).GetStringOrDefault(columnName);
                else
                {
                    var val = ReflectionHelper.GetProperty(j, columnName);
                    retId = (val == null) ? string.Empty : val.ToString();                                       
                }

                // Elements giving empty text, such as a DBNull column or a null property, are
                // skipped rather than written as empty entries.
                if (retId != string.Empty)
                    sb.AppendFormat(format, retId);
            }
            string ret = sb.ToString();
            // Drops the final comma; an empty or all-skipped set returns empty text.
            if (ret.Length > 0)
                ret = ret.Substring(0, ret.Length - 1);
            return ret;
        }

        public static string ToListOfId<T, T2>(this IEnumerable checkedObjSet) 
        {
            if (!typeof(T).IsValueType && typeof(T) != typeof(string)) return string.Empty;
            StringBuilder sb = new StringBuilder();
            string format = "{0},";
            if (typeof(T) == typeof(string))
            {
                format = "'{0}',";
            }
            // Every element must cast to T2 or enumeration throws InvalidCastException; elements
            // that are not IId become empty text and are filtered out, the rest contribute their
            // Id.
            foreach (string j in checkedObjSet.Cast<T2>().Select(item => item as IId).Select(idObj => idObj != null ? idObj.Id.ToString() : String.Empty).Where(id => id != String.Empty))
            {
                sb.AppendFormat(format, j);
            }
            string ret = sb.ToString();
            if (ret.Length > 0)
                ret = ret.Substring(0, ret.Length - 1);
            return ret;
        }

        public static string ToListOfId(this object[] checkedIds)
        {
            // Each element must be a boxed int, because Cast does not convert, so a long or string
            // element throws InvalidCastException.
            var tempArray = checkedIds.Cast<int>().ToArray();
            return ToListOfId(tempArray);
        }        

        public static string ToListOfId(this int[] checkedIds)
        {
            // Null or empty gives empty text; otherwise ids join with commas, so {4, 9} gives
            // "4,9".
            if ( checkedIds == null || checkedIds.Length == 0 ) 
                return string.Empty;
            return string.Join(",", checkedIds);
        }
        public static string ToStringOrEmpty(this object value)
        {
            return value != null ? value.ToString() : string.Empty;
        }
    }
}
