/*
 * Queries the cdn.Filtry rows with Fil_ProcID -1 for the logged-in operator on first read and
 * caches the table until the cache is cleared.
 */
using Optima.Common;
using Optima.Common.DataAccess;
using System.Data;

namespace Optima.Common.Logic.Services
{
	public class FiltryService : BaseModuleService
	{
		private DataTable _filtryObowiazkoweGenRap;
		internal FiltryService(OptimaContext context) : base(context)
		{
		}

		public DataTable FiltryObowiazkoweGenRap
		{
			get
			{
				if (_filtryObowiazkoweGenRap == null)
				{
					// Rows with Fil_ListaID 0 are included for every operator, alongside the
					// current operator's own.
					string sql = "SELECT Fil_FiltrSym, Fil_FiltrSQL FROM cdn.Filtry " +
						" WHERE Fil_ProcID=-1 AND (Fil_ListaID = " + context.LoginData.OperatorId.ToString() + " OR Fil_ListaID = 0)";
					_filtryObowiazkoweGenRap = context.Data.SqlUtils.GetSqlDataTable(sql, true);
				}
				return _filtryObowiazkoweGenRap;
			}
		}

		public void ClearFiltryObowiazkoweGenRapCache()
		{
			// The next read of FiltryObowiazkoweGenRap queries the database again.
			_filtryObowiazkoweGenRap = null;
		}
	}
}
