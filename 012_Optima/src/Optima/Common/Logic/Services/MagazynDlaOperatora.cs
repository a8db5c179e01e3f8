using System.Data.SqlClient;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Services
{
	/// <summary>
	/// Resolves which warehouse the logged-in operator may use, honouring per-operator warehouse
	/// prohibitions.
	/// </summary>
	public class MagazynDlaOperatora
	{
		readonly IOptimaContext context;
		readonly IDataContext data;

		public MagazynDlaOperatora(IOptimaDataContext optimaContext)
		{
			context = optimaContext;
			data = optimaContext.Data;
		}

		/// <summary>
		/// Zwraca <c>domyslny magazyn</c> dla operatora <br/>
		/// <list paramref="type">
		/// <item>sprawdza, czy domyslny magazyn nie jest zastrzezony dla operatora</item>
		/// <item>w razie gdyby pierwszy nie przeszedl sprawdza pozostale magazyny, ale juz nie pod katem domyslnasci</item>
		/// <item>zwraca pierwszy magazyn do ktorego operator ma dostep (poprzez zakazy) pobierając  to z bazy</item>
		/// </list>
		/// </summary>
		public int CurrentOrFirst(int magId, bool throwExceptionIfNotFound)
		{
			// A zero result means no usable warehouse was found; the caller chooses whether that
			// is an error.
			var result = CurrentOrFirst(magId);
			if (result == 0 && throwExceptionIfNotFound)
			{
				throw new OptimaMessageException(OptimaMessageId.OperationFailed);
			}
			return result;
		}
		
		/// <summary>
		/// Zwraca <c>domyslny magazyn</c> dla operatora <br/><br/>
		/// <list paramref="type">
		/// <item>sprawdza, czy domyslny magazyn nie jest zastrzezony dla operatora</item>
		/// <item>w razie gdyby pierwszy nie przeszedl sprawdza pozostale magazyny, ale juz nie pod katem domyslnasci</item>
		/// <item>zwraca pierwszy magazyn do ktorego operator ma dostep (poprzez zakazy) pobierając  to z bazy</item>
		/// </list>
		/// </summary>
		public int CurrentOrFirst(int magId)
		{
			// Order matters: default or requested warehouse first, then prohibition check, then
			// active check, and only then any unprohibited warehouse.
			var result = Find(magId);
			if (result > 0)
			{
				// A prohibited warehouse is reset to 0 so the fallback below runs instead of
				// returning it.
				result = new ZakazyDlaMagazynu(data).ZakazDlaMagazynuIOperatora(result, OperatorId) ? 0 : result;
				if (result > 0)
				{
					// Returns 0 when the warehouse is inactive, which also sends control to the
					// fallback.
					string operatorSql = $"SELECT TOP 1 Mag_MagId FROM CDN.MAGAZYNY WHERE Mag_Nieaktywny=0" +
						$" AND Mag_MagId={result}";
					result = data.SqlUtils.GetSqlInt(operatorSql);
				}
			}
			if (result == 0)
			{
				// Fallback ignores defaults entirely and takes the first active warehouse without
				// a prohibition for this operator.
				result = GetPericMagazineWhoIdDontHaveProhibition(OperatorId);
			}
			return result;
		}

		public int Find(int magId, out int magazynDomyslnyId)
		{
			int opeId = context.LoginData.OperatorId;
			// Unlike the one-argument overload, this one also rejects a warehouse prohibited for
			// the operator.
			int odpowiedz = FindMagazyn(magId, opeId, MagazynDomyslny1, MagazynDomyslny2);
			magazynDomyslnyId = MagazynDomyslnyId;
			if (odpowiedz > 0)
			{
				ZakazyDlaMagazynu zakazyDlaMagazynu = new ZakazyDlaMagazynu(data);
				if (!zakazyDlaMagazynu.ZakazDlaMagazynuIOperatora(odpowiedz, OperatorId))
				{
					return odpowiedz;
				}
				return 0;
			}
			return 0;
		}

		public int Find(int magId)
		{
			int opeId = OperatorId;
			return FindMagazyn(magId, opeId, MagazynDomyslny1, MagazynDomyslny2);
		}

		private int FindMagazyn(int magId, int opeId, string magDomyslnyStr1, string magDomyslnyStr2)
		{
			int oprohibiton = 0;
			int result = 0;
			// magId and opeId are ints, so only the two symbol strings need to be passed as
			// parameters.
			string strcmd = $"exec CDN.SprawdzMagazyn @magDomyslny1, @magDomyslny2, {magId}, {opeId}";
			object[] objArray = data.SqlUtils.GetSqlValues(strcmd, false,
				new SqlParameter("@magDomyslny1", magDomyslnyStr1 ?? ""),
				new SqlParameter("@magDomyslny2", magDomyslnyStr2 ?? ""));
			// Any result other than exactly two values is treated as not found.
			if (objArray != null && objArray.Length == 2)
			{
				result = objArray[0].GetInt();
				oprohibiton = objArray[1].GetInt();
			}

			// A non-zero second value marks a prohibition, so the found warehouse is discarded and
			// 0 returned.
			if (oprohibiton == 0)
			{
				return result;
			}
			return 0;
		}

		public int MagId(string symbol)
		{
			if (string.IsNullOrEmpty(symbol))
			{
				return 0;
			}
			// LIKE means wildcard characters in the symbol take part in the match; TOP 1 keeps the
			// first hit.
			string strCmd = "SELECT TOP 1 Mag_MagId FROM CDN.MAGAZYNY WHERE Mag_Symbol LIKE @symbol";
			return data.SqlUtils.GetSqlInt(strCmd, false, new SqlParameter("@symbol", symbol));
		}

		private string GetSymbol(int id)
		{
			if (id == 0)
			{
				return "";
			}
			string strCmd = $"SELECT TOP 1 Mag_Symbol FROM CDN.MAGAZYNY WHERE Mag_MagId = {id}";
			return data.SqlUtils.GetSqlString(strCmd);
		}

		private int OperatorId => context.LoginData.OperatorId;

		public bool BrakMagazynowDomyslnych
		{
			get
			{
				// True only when neither the operator parameter nor the configuration value is
				// set.
				return (string.IsNullOrEmpty(MagazynDomyslny1) && string.IsNullOrEmpty(MagazynDomyslny2));
			}
		}

		public int MagazynDomyslnyId
		{
			get
			{
				if (!string.IsNullOrEmpty(MagazynDomyslny1) || !string.IsNullOrEmpty(MagazynDomyslny2))
				{
					// The operator's own default wins; the configuration value is used only when
					// the operator has none.
					return MagId(
						string.IsNullOrEmpty(MagazynDomyslny1) ? MagazynDomyslny2 : MagazynDomyslny1
					);
				}
				return 0;
			}
		}

		/// <returns>Id or 0 if not found</returns>
		private int GetPericMagazineWhoIdDontHaveProhibition(int opeId)
		{
			// Operator id 0 never gets a fallback warehouse.
			if (opeId == 0)
			{
				return 0;
			}
			string strCmd = $"SELECT TOP 1 Mag_MagId, Mag_Symbol FROM CDN.Magazyny " +
				$"WHERE Mag_Nieaktywny=0 AND Mag_MagId NOT IN (SELECT MaZ_MagId FROM cdn.MagazynZakazy WHERE MaZ_OpeId = " +
				$"{opeId})";
			return data.SqlUtils.GetSqlInt(strCmd);
		}

		public bool JestSerwisowy(int magId)
		{
			// Type 3 is the only type treated as a service warehouse here.
			string strCmd =
				$"IF EXISTS(SELECT Mag_MagId FROM CDN.Magazyny WHERE Mag_Typ = 3 AND Mag_MagId = {magId}) " +
				$"SELECT 1 " +
				$"ELSE SELECT 0";
			return data.SqlUtils.GetSqlInt(strCmd) == 1;
		}

		/// <summary>
		/// The first default comes from the operator's parameters, the second from configuration.
		/// </summary>
		private string MagazynDomyslny1 => ((CDNBase.IParametryOperatora)context.LoginData.Login.OperatorParam).Magazyn;
		private string MagazynDomyslny2 => context.ConfigAccess.GetValue("MagazynDomyslny");
	}
}
