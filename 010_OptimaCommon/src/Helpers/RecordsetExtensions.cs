using System.Text;
using System.Linq;
using ADODB;
using System;
using System.ComponentModel;

namespace Optima.Common.Helpers
{
    /// <summary>Helper do dodawania metod do strandardowego Recordsetu.</summary>
    public static class RecordsetExtensions
    {
        /// <summary>Sprawdza, czy recordset jest pusty.</summary>
        /// <returns>True, gdy recordset jest pusty, false, gdy nie jest pusty.</returns>
        public static bool IsNullOrEmpty(this Recordset recordSet)
        {
            if (recordSet == null) { return true; }
            // An open recordset with no rows has both BOF and EOF set. A null recordset also
            // counts as empty.
            return recordSet.BOF && recordSet.EOF;
        }

        /// <summary>
        /// Returns true only when this call opened the recordset, so the caller knows whether it is
        /// responsible for closing it. It reopens with the recordset's own source, connection,
        /// cursor type and lock type.
        /// </summary>
        public static bool OpenRecordsetIfClosed(this Recordset recordSet)
        {
            var opened = recordSet.State == (int)ObjectStateEnum.adStateClosed;
            if (opened)
            {
                recordSet.Open(recordSet.Source, recordSet.ActiveConnection, recordSet.CursorType, recordSet.LockType);
            }
            return opened;
        }

        /// <summary>
        /// Sprawdza, czy recordSet zawiera pole.
        /// </summary>
        /// <param name="fields">RecordSet do sprawdzenia.</param>
        /// <param name="fieldName">Nazwa sprawdzanego pola.</param>
        /// <returns></returns>
        public static bool Contains(this Fields fields, string fieldName)
        {
            // The name comparison is exact and case-sensitive.
            foreach (Field field in fields)
            {
                if (field.Name == fieldName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Tworzy ciąg Id dla klauzuli IN w SQL, z wartości pól recordsetu. Typy dla <typeparamref>T</typeparamref> dopuszczalne to typy wartościowe i <seealso cref="string"/>.
        /// </summary>
        /// <typeparam name="T">Typ wartości pola.</typeparam>
        /// <param name="recordSet">Recordset, dla którego tworzony jest ciąg Id.</param>
        /// <param name="fieldName">Pole, z którego pobierana jest wartość.</param>
        [Localizable(false)]
        public static string ToListOfId<T>(this Recordset recordSet, string fieldName)
        {
            // Only value types and strings are accepted. Any other T gives an empty string rather
            // than an exception.
            if (!typeof(T).IsValueType && typeof(T) != typeof(string))
            {
                return string.Empty;
            }

            if (recordSet.IsNullOrEmpty())
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            string format = "{0},";
            if (typeof(T) == typeof(string))
            {
                format = "'{0}',";
            }

            // Walks every row from the first, so the cursor ends at EOF and any previous position
            // is lost.
            recordSet.MoveFirst();
            while (!recordSet.EOF)
            {
                foreach (Field field in recordSet.Fields)
                {
                    if (field.Name != fieldName)
                    {
                        continue;
                    }

                    // A DBNull value cannot be cast to a value type T, so this cast throws for
                    // such a field.
                    object value = (T)field.Value;
                    if (typeof(T) == typeof(string) && value != null)
                    {
                        // Embedded quotes are doubled, so O'Brien becomes 'O''Brien'.
                        value = value.ToString().Replace("'", "''");
                    }
                    sb.AppendFormat(format, value);
                    break;
                }
                recordSet.MoveNext();
            }

            // The trailing comma is trimmed, so the rows 1, 2, 3 give "1,2,3". If the field is
            // absent, the result is an empty string.
            string result = sb.ToString();
            if (result.Length > 0)
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Pobiera pole będące kluczem głównym.
        /// </summary>
        public static string GetKeyField(this Recordset recordset)
        {
            // adFldKeyColumn is 0x8000 (32768), so the test keeps fields that carry that flag.
            // Returns null when no field is marked as a key.
            return recordset.Fields.Cast<Field>()
                            .Where(field => (field.Attributes & (int)FieldAttributeEnum.adFldKeyColumn) == 32768)
                            .Select(field => field.Name).FirstOrDefault();
        }

        /// <summary>
        /// Pobiera string z podanego pola recordsetu.
        /// </summary>
        public static string StringValue(this Recordset recordSet, string fieldName)
        {
            if (recordSet.IsNullOrEmpty())
            {
                return string.Empty;
            }
            // Reads the current row only. An empty recordset or a null or DBNull value gives an
            // empty string. An unknown field name is not handled here.
            return recordSet.Fields[fieldName].Value.IsNullOrDBNull() ? string.Empty : recordSet.Fields[fieldName].Value.ToString();
        }

        /// <summary>
        /// Pobiera int32 z podanego pola recordsetu.
        /// </summary>
        public static int Int32Value(this Recordset recordSet, string fieldName)
        {
            if (recordSet.IsNullOrEmpty())
            {
                return 0;
            }
            // An empty recordset or a null value gives 0, so a stored 0 and a missing value cannot
            // be told apart.
            return recordSet.Fields[fieldName].Value.IsNullOrDBNull() ? 0 : Convert.ToInt32(recordSet.Fields[fieldName].Value);
        }

        /// <summary>
        /// Pobiera decimal z podanego pola recordsetu.
        /// </summary>
        public static decimal DecimalValue(this Recordset recordSet, string fieldName)
        {
            if (recordSet.IsNullOrEmpty())
            {
                return 0M;
            }
            return recordSet.Fields[fieldName].Value.IsNullOrDBNull() ? 0M : Convert.ToDecimal(recordSet.Fields[fieldName].Value);
        }

        /// <summary>
        /// Pobiera double z podanego pola recordsetu.
        /// </summary>
        public static double DoubleValue(this Recordset recordSet, string fieldName)
        {
            if (recordSet.IsNullOrEmpty())
            {
                return 0d;
            }
            return recordSet.Fields[fieldName].Value.IsNullOrDBNull() ? 0d : Convert.ToDouble(recordSet.Fields[fieldName].Value);
        }
    }
}
