using System;
using System.Data.SqlClient;

namespace Optima.Common.Logic.Validation
{
    /// <summary>
    /// Sprawdza, czy wartość nie występuje już w kolumnie fieldName tabeli from (z warunkiem filter) w innym
    /// wierszu niż edytowany. Identyfikator wiersza to kolumna według nazewnictwa tabel Optimy: przedrostek
    /// kolumny pola, "_", przedrostek i "ID" (Gru_Nazwa -> Gru_GruID).
    /// </summary>
    public class UniqueFieldNameValidator
    {
        public bool Validate(object value, string from, string fieldName, string filter, int? id, bool companyDatabase)
        {
            if (value == null || value is DBNull || string.IsNullOrEmpty(from) || string.IsNullOrEmpty(fieldName))
                return true;

            string sql = "SELECT COUNT(*) FROM " + from + " WHERE " + fieldName + " = @value";
            if (!string.IsNullOrEmpty(filter))
                sql += " AND (" + filter + ")";
            int underscore = fieldName.IndexOf('_');
            if (id.HasValue && underscore > 0)
            {
                string prefix = fieldName.Substring(0, underscore);
                sql += " AND " + prefix + "_" + prefix + "ID <> @id";
            }
            var parameters = id.HasValue && underscore > 0
                ? new[] { new SqlParameter("@value", value), new SqlParameter("@id", id.Value) }
                : new[] { new SqlParameter("@value", value) };
            return OptimaContext.Instance.Data.SqlUtils.GetSqlInt(sql, !companyDatabase, parameters) == 0;
        }
    }
}
