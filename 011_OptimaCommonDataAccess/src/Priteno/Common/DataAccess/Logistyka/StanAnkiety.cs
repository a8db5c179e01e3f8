/*
 * Maps survey state codes to localized labels, and turns that map into an SQL CASE so a query can
 * show the label instead of the code.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Slowniki.Resources;
using System.Text;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public static class StanAnkiety
	{
		/// <summary>
		/// Generuje sql'a do case stanu ankiety
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		public static string StanAnkietySqlQuery(string columnName)
		{
			// Produces CASE <column> WHEN 1 THEN <label> … END. The CASE has no ELSE, so any code
			// outside 1 to 4 yields NULL.
			StringBuilder query = new StringBuilder(@"CASE  ");
			query.Append(columnName);

			foreach (var stanAnkiety in GetStanyAnkiety())
			{
				query.AppendFormat(" WHEN {0} THEN {1} ",
					stanAnkiety.Key,
					stanAnkiety.Value.ToSqlNVarchar()
					);
			}
			query.Append(" END");
			return query.ToString();
		}

		/// <summary>
		/// Codes 1 to 4 are always present. addWszystkie also adds code 0 with the "all" label;
		/// StanAnkietySqlQuery calls this without it.
		/// </summary>
		public static Dictionary<int, string> GetStanyAnkiety(bool addWszystkie = false)
		{
			var staty = new Dictionary<int, string>();
			if (addWszystkie)
			{
				staty.Add(0, SlownikiResources.LookupItemTypeWszystkie);
			}
			staty.Add(1, Properties.Resources.StanAnkietyCRM_do_wypełnienia);
			staty.Add(2, Properties.Resources.StanAnkietyCRM_wypełniona);
			staty.Add(3, Properties.Resources.StanAnkietyCRM_zatwierdzona);
			staty.Add(4, Properties.Resources.StanAnkietyCRM_odrzucona);
			return staty;
		}
	}
}
