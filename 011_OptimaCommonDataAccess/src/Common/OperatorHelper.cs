/*
 * Loads operator id-to-code and id-to-name dictionaries from CDN.Operatorzy and uses them to
 * resolve single operators and to build SQL CASE expressions that translate id columns. Both
 * dictionaries are static, so all instances share them. Each property or lookup call reloads its
 * dictionary from the database, replacing whatever an earlier call with another ItemsToShow filter
 * left there. The class also reads prohibited procedure ids, classifies a code as an operator or
 * another entity type, and reads or writes single columns of one operator row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using Optima.Common.DataAccess.Logistyka;
using Optima.Common.DataAccess.Slowniki;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    /// <summary>
    /// Helper for handling operators in Optima.
    /// </summary>
    public class OperatorHelper
    {
        private readonly IDataContext m_dataContext;

        // słowniki operatorów
        private static IDictionary<int, string> m_operatorzyIdKodLookup;

		/// <summary>
		/// Shared across all instances like the code dictionary; each load replaces the reference.
		/// </summary>
		private static IDictionary<int, string> m_operatorzyIdNazwaLookup;

        public OperatorHelper(IDataContext dataContext)
        {
            m_dataContext = dataContext;            
        }

        /// <summary>
        /// Always reloads with ItemsToShow.All, so reading it replaces any filtered dictionary
        /// loaded before.
        /// </summary>
        public IDictionary<int, string> OperatorzyLookup
        {
            get
            {
                LoadModernLookup();
                return m_operatorzyIdKodLookup;
            }
        }

        public IDictionary<int, string> OperatorzyGetLookup (ItemsToShow itemsToShow)
        {
            LoadModernLookup (itemsToShow);
            return m_operatorzyIdKodLookup;
        }

		public IDictionary<int, string> OperatorzyNameLookup
		{
			get
			{
				LoadModernNameLookup();
				return m_operatorzyIdNazwaLookup;
			}
		}

		/// <summary>
		/// addInactiveId only has an effect together with ItemsToShow.Active.
		/// </summary>
		public IDictionary<int, string> OperatorzyNameGetLookup(ItemsToShow itemsToShow, int addInactiveId = 0)
		{
			LoadModernNameLookup(itemsToShow, addInactiveId);
			return m_operatorzyIdNazwaLookup;
		}

        private void LoadModernLookup(ItemsToShow itemsToShow = ItemsToShow.All)
        {
            SlownikiDataAccess slownikiDao = new SlownikiDataAccess(m_dataContext);
            // Any value other than Active or Inactive leaves the filter as an empty string.
            string filter = "";
            if (itemsToShow == ItemsToShow.Active)
            {
                filter = "Ope_Nieaktywny=0";
            }
            if (itemsToShow == ItemsToShow.Inactive)
            {
                filter = "Ope_Nieaktywny=1";
            }

            m_operatorzyIdKodLookup = slownikiDao.LoadDictionary("CDN.Operatorzy", "Ope_OpeID", "Ope_Kod", "", null, filter, "Ope_Kod");
        }

		private void LoadModernNameLookup(ItemsToShow itemsToShow = ItemsToShow.All, int addInactiveId = 0)
		{
			SlownikiDataAccess slownikiDao = new SlownikiDataAccess(m_dataContext);
			string filter = "";
			if (itemsToShow == ItemsToShow.Active)
			{
				filter = "Ope_Nieaktywny=0";
                // Keeps one chosen inactive operator alongside the active ones: addInactiveId 7
                // gives "(Ope_Nieaktywny=0 OR Ope_OpeId=7)", and the parentheses keep the OR
                // grouped.
                if (addInactiveId > 0) filter = $"({filter} OR Ope_OpeId={addInactiveId})";
			}
			if (itemsToShow == ItemsToShow.Inactive)
			{
				filter = "Ope_Nieaktywny=1";
			}

			// LEN of an empty or NULL surname is not greater than 0, so in both cases the value
			// falls back to Ope_Kod.
			m_operatorzyIdNazwaLookup = slownikiDao.LoadDictionary("CDN.Operatorzy", "Ope_OpeID", "CASE WHEN LEN(Ope_Nazwisko) > 0 THEN  Ope_Nazwisko ELSE Ope_Kod END As Ope_Nazwisko", "", null, filter, "Ope_Nazwisko");
		}

		public string Kod(int id)
		{
			string result;
			// Returns null when the id is absent, because TryGetValue then sets the out value to
			// its default.
			OperatorzyLookup.TryGetValue(id, out result);
			return result;
		}

		public int Id(string kod)
		{
			return OperatorzyLookup.FindKeyByValue(kod);
		}
	
		public string Nazwa(int id)
		{
			string result;
			// Reads the unfiltered name dictionary, so the names of inactive operators are found
			// too; an unknown id yields null.
			OperatorzyNameLookup.TryGetValue(id, out result);
            return result;
		}

        /// <summary>
        /// Generates Sql Case to convert source operator id to its kod.
        /// </summary>
        /// <param name="idColumnName">Column name where operator id is found.</param>
        /// <returns>Sql Case representation.</returns>
        [Localizable(false)]
        public string SqlCaseForOpeId(string idColumnName, ItemsToShow itemsToShow = ItemsToShow.All)
        {
            OperatorzyGetLookup(itemsToShow);
            // With no operators the method returns the SQL literal '' so that the caller still
            // gets a usable expression.
            if (m_operatorzyIdKodLookup.Count == 0) return @"''";

            StringBuilder sb = new StringBuilder(@"CASE " + idColumnName);
            // Ids 1 and 5 produce "CASE col WHEN 1 THEN x WHEN 5 THEN y END", with each code
            // passed through ToSql. An id that matches no WHEN evaluates to NULL, as the CASE has
            // no ELSE.
            m_operatorzyIdKodLookup.ForEach(ope => sb.AppendFormat(@" WHEN {0} THEN {1}", ope.Key, ope.Value.ToSql()));
            sb.Append(@" END");
            return sb.ToString();
        }

        /// <summary>
        /// Generates Sql Case to convert source operator id to its name.
        /// </summary>
        /// <param name="idColumnName">Column name where operator id is found.</param>
        /// <returns>Sql Case representation.</returns>
        [Localizable(false)]
		public string SqlCaseForOpeName(string idColumnName, ItemsToShow itemsToShow = ItemsToShow.All)
		{
			OperatorzyNameGetLookup(itemsToShow);
			if (m_operatorzyIdNazwaLookup.Count == 0) return @"''";

			StringBuilder sb = new StringBuilder(@"CASE " + idColumnName);
			m_operatorzyIdNazwaLookup.ForEach(ope => sb.AppendFormat(@" WHEN {0} THEN {1}", ope.Key, ope.Value.ToSql()));
			sb.Append(@" END");
			return sb.ToString();
		}

        public IList<int> ListOfProhibitedProcId(int userId, int mode)
        {
            // The bitwise test keeps rows whose mask holds every bit of mode. For mode 6, a mask
            // of 7 matches and a mask of 4 does not.
            string sql = string.Format($@"SELECT PZa_ProcID FROM CDN.ProZakazy WHERE PZa_MaskaFormy & {mode} = {mode} AND PZa_OpeID = {userId}");
            DataTable dt = m_dataContext.SqlUtils.GetSqlDataTable(sql, true);

            List<int> output = new List<int>();

            output.AddRange(dt.Rows.Cast<DataRow>().Select(
                row => row.GetIntOrDefault(0)));

            return output;
        }

        /// <summary>
        /// Сlassifies the input code into Operator or Serviceman without checking the ASC module being active
        /// </summary>
        /// <param name="opeKod">code of operator or serviceman</param>
        /// <returns></returns>
        public TypAndId GetSerwisantTypAndId(string opeKod)
        {
            TypAndId typAndId = new TypAndId(0, 0);
            // Null or empty input returns type 0 and id 0.
            if (opeKod.IsNullOrEmpty()) return typAndId;

            int opeId = Id(opeKod);
            // A match in the operator dictionary gets type 8. A result of 0 counts as no match,
            // and the code then searches the entity view instead.
            if (opeId != 0) typAndId = new TypAndId(8, opeId);
            else
            {
                var sql = $"SELECT Pod_PodmiotTyp, Pod_PodId FROM CDN.PodmiotyView WHERE (Pod_PodmiotTyp=3 OR Pod_PodmiotTyp=4 OR Pod_PodmiotTyp=8) AND Pod_Kod LIKE {opeKod.ToSql()}";
                var row = m_dataContext.SqlUtils.GetSqlValues(sql);

                // Only a result of exactly two values is accepted; otherwise the method returns
                // type 0 and id 0.
                if (row != null && row.Length == 2)
                {
                    int typ = row[0].GetInt();
                    opeId = row[1].GetInt();
                    typAndId = new TypAndId(typ, opeId);
                }
            }
            return typAndId;
        }

        /// <summary>
        /// Wartość 1 dla handlowćw.
        /// </summary>
        /// <param name="columnName"> Prz_Magazynier - referent magazyności, Prz_Serwisant - referent serwisu.</param>
        /// <param name="newValue"> 1 - Tak.</param>
        /// <param name="userId"></param>
        public void UpdateColumnValue(string columnName, int newValue, int userId)
        {
            // The column name is bracket-quoted by QuoteColumnName, while the id and the new value
            // go in as SQL parameters.
            var sql = $"UPDATE cdn.Operatorzy SET {QuoteColumnName(columnName)} = @newValue WHERE Ope_OpeID = @id";

            m_dataContext.SqlUtils.ExecuteSqlQuery(sql, true, new SqlParameter[]
            {
                new SqlParameter("@id", SqlDbType.Int) { Value = userId },
                new SqlParameter("@newValue", SqlDbType.Int) { Value = newValue },
            });
        }

        public int GetValue(string columnName, int userId)
        {
            if(m_dataContext == null)
            {
                // Without a data context the method returns 0 instead of querying.
                return 0;   
            }

            var sql = "SELECT TOP 1 " + QuoteColumnName(columnName) + " FROM cdn.Operatorzy WHERE Ope_OpeID = @id";
            return m_dataContext.SqlUtils.GetSqlInt(sql, true, new SqlParameter("@id", SqlDbType.Int) { Value = userId });
        }

        private static string QuoteColumnName(string columnName)
        {
            // Doubling each closing bracket keeps it inside the identifier: "a]b" becomes
            // "[a]]b]", and null becomes "[]".
            return "[" + (columnName ?? string.Empty).Replace("]", "]]") + "]";
        }
    }
}
