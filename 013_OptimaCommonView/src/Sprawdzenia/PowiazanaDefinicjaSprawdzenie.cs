/*
 * Tells whether the DokDefinicje row for a given definition class links to a given related
 * definition ID, querying through the injected IDataContext.
 */
using System.Data.SqlClient;
using Optima.Common.DataAccess;
using Optima.Common.Enums;

namespace Optima.Common.View.Sprawdzenia {
	internal class PowiazanaDefinicjaSprawdzenie {
		private readonly IDataContext dataContext;
		public PowiazanaDefinicjaSprawdzenie(IDataContext dataContext) {
			this.dataContext = dataContext;
		}
		public bool CzyPowiazanaDefinicja(OptimaType klasa, int powiazanaDefinicjaId) {
			// The stored class code is the type's value offset by 900000; a type value of 302 is
			// looked up as 900302.
			int klasaDefinicji = 900000 + (int)klasa;
			string sql = "SELECT DDf_PowDDfID FROM cdn.DokDefinicje WHERE DDf_Klasa = @klasa";
			return dataContext.SqlUtils.GetSqlInt(sql, false, new SqlParameter("@klasa", klasaDefinicji)) == powiazanaDefinicjaId;
		}
	}
}
