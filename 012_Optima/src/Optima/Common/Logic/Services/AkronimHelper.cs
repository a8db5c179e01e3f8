/*
 * Turns numeric record identifiers into short display codes or names by running single-value SQL
 * lookups through the data context. Each public lookup returns an empty string for a zero or empty
 * identifier without querying; otherwise it builds a TOP 1 query and runs it through
 * SafeGetSqlScalar, so callers get text and never null.
 */
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using System.ComponentModel;

namespace Optima.Common.Logic.Services
{
    [Localizable(false)]
    public class AkronimHelper
    {
        private readonly IDataContext DataContext;

        public AkronimHelper(IDataContext dataContext)
        {
            DataContext = dataContext;
        }

        /// <summary>
        /// A null scalar becomes an empty string; returnNullIfEmpty is only forwarded to
        /// GetSqlScalar.
        /// </summary>
        private string SafeGetSqlScalar(string query, bool returnNullIfEmpty)
        {
            return DataContext.SqlUtils.GetSqlScalar(query, returnNullIfEmpty)?.ToString() ?? string.Empty;
        }

        private string SafeGetSqlScalar(string query)
        {
            return SafeGetSqlScalar(query, false);
        }

        public string Magazyn(int id)
        {
            if (id != 0)
                return SafeGetSqlScalar($"SELECT TOP 1 Mag_Symbol FROM CDN.MAGAZYNY WHERE Mag_MagId = {id}");
            return string.Empty;
        }

        public string Towar(int id)
        {
            if (id != 0)
                return SafeGetSqlScalar($"SELECT TOP 1 Twr_Kod FROM cdn.Towary WHERE TwR_TwRId = {id}");
            return string.Empty;
        }

        public string Kontrahent(TypAndId id)
        {
            if (!id.IsEmpty)
                return SafeGetSqlScalar($"SELECT TOP 1 Pod_Kod FROM cdn.PodmiotyView WHERE {id.PodmiotySqlFilter}");
            return string.Empty;
        }

        public string KontrahentNazwa(TypAndId id)
        {
            // The three name parts are joined with single spaces, so "A", "B", "C" gives "A B C".
            if (!id.IsEmpty)
                return SafeGetSqlScalar($"SELECT TOP 1 Pod_Nazwa1 + SPACE(1) + Pod_Nazwa2 + SPACE(1) + Pod_Nazwa3 FROM cdn.PodmiotyView WHERE {id.PodmiotySqlFilter}");
            return string.Empty;
        }

        /// <summary>
        /// The pair is wrapped so the row filter comes from PodmiotySqlFilter.
        /// </summary>
        public string Kontrahent(int podmiotTyp, int podmiotId)
        {
            return Kontrahent(new TypAndId(podmiotTyp, podmiotId));
        }

        public string User(int id)
        {
            // Only this lookup asks GetSqlScalar for null on an empty result, which
            // SafeGetSqlScalar still maps to an empty string.
            if (id != 0)
                return SafeGetSqlScalar($"SELECT TOP 1 Ope_Kod FROM cdn.Operatorzy WHERE Ope_OpeID = {id}", true);
            return string.Empty;
        }
    }
}
