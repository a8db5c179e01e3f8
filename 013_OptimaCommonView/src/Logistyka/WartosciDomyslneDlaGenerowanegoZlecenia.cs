using Optima.Common.DataAccess.Slowniki;
using Optima.Common.DataAccess.Common;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Optima.Common.View.Logistyka
{
	public class WartosciDomyslneDlaGenerowanegoZlecenia
	{
		private readonly OptimaContext _context;

		public WartosciDomyslneDlaGenerowanegoZlecenia(OptimaContext context)
		{
			 _context = context;
		}

		/// <summary>Zwraca parametry dla zlecenia serwisowego wypełnione przyk³dowymi wartościami lub wartościami na podstawie uprawnień operatora</summary>
		/// <remarks>Prowadzący = operator <br />
		/// Serwisant = operator <br />
		/// MagSerwisowy = pierwszy aktywny magazyn serwisowy, do którego operator nie ma zakazu <br />
		/// MagCzesci = ostatnio wybrany magazyn lub pierwszy istniejący. <br />
		/// PrawoDodawaniaZlecen = uprawnienie na dodawanie nowego zlecenia</remarks>
		public ParametryDlaZleceniaSerwisowego Parametry
		{
			// Every read runs fresh database and permission queries and may throw when no service
			// warehouse exists.
			get
			{
				return new ParametryDlaZleceniaSerwisowego(
					prowadzacyId: this.OperatorAktualnyId,
					serwisantTyp: PodmiotType.Operator,
					serwisantId: this.OperatorAktualnyId,
					magazynSerwisowyId: this.MagazynSerwisoweDomyslny,
					magazynCzesciId: this.MagazynCzesciyDomyslny,
					prawoDodawaniaZlecen: !this.BrakPrawaDoDodawaniaZlecen());
			}
		}

		/// <summary>Zwraca <c>true</c> jeżeli użytkownik nie ma prawa do dodawania zleceń serwisowych</summary>
		/// <remarks>W oparciu o sprawdzenie czy użytkownik ma uprawnienie na generowanie nowego zlecenia</remarks>
		private bool BrakPrawaDoDodawaniaZlecen(ProcedureId procedureId = ProcedureId.ZlecenieSerwisoweWywolanieWindowsowe, ActionMode actionMode = ActionMode.Insert, bool showMessageStopInfo = false)
		{
			return !_context.LoginData.HasPermission(procedureId, ref actionMode, showMessageStopInfo ? Optima.Common.Licensing.NoPermissionAction.ShowMessageStopAndInfo : Optima.Common.Licensing.NoPermissionAction.EventFalseReturn);
		}

		private int MagazynCzesciyDomyslny	// <= int magCzesci
		{
			get
			{
				var magazynDlaOperatora = new MagazynDlaOperatora(_context);
				var magLokalny = magazynDlaOperatora.CurrentOrFirst(1);
				if(magazynDlaOperatora.BrakMagazynowDomyslnych)
				{
					magLokalny = 0;
				}

				// A missing default gives 0, which is replaced by warehouse id 1, so this never
				// returns 0.
				return magLokalny != 0 ? magLokalny : 1;
			}
		}
		private int MagazynSerwisoweDomyslny //< int magSerwisowyId
		{
			get
			{
				// Picks the lowest id among active warehouses of type 3 that the current operator
				// is not barred from; 0 means none was found.
				string command = string.Format(@"SELECT ID=IsNull(Min(Mag_MagId),0) FROM cdn.Magazyny WHERE Mag_Typ={0} AND Mag_NieAktywny=0 AND Mag_MagId NOT IN (SELECT MaZ_MagId FROM cdn.MagazynZakazy WHERE MaZ_OpeId={1})", 3, this.OperatorAktualnyId);
				var magazyn = _context.Data.SqlUtils.GetSqlInt(command);
				if (magazyn == 0)
					throw new OptimaMessageException(OptimaMessageId.NoServiceWarehouse);
				return magazyn;
			}
		}
		private int OperatorAktualnyId
		{
			get
			{
				return _context.OptimaAccess.LoginInfo.OperatorID;
			}
		}

		/// <summary>Zwraca słownik magazynów do jakich użytkownik ma uprawnienie. Wylicza lokalny lub serwisowy</summary>
		/// <remarks>Wylicza w oparciu o dane na temat tego czy użytkownik ma uprawnienie do magazynu lokalnego lub/i do magazynu serwisowego</remarks>
		public IDictionary<int, string> MagazynyCzesci(int magSerwisowyId)
		{
			var prawoDoPobrCzesciMagLok = _context.OptimaAccess.LoginInfo.OperatorParam.PrawoDoPobrCzesciMagLok.Condition();
			var prawoDoPobrCzesciMagSerw = _context.OptimaAccess.LoginInfo.OperatorParam.PrawoDoPobrCzesciMagSerw.Condition();

			// With neither right the result is empty, never null.
			if(!prawoDoPobrCzesciMagSerw && !prawoDoPobrCzesciMagLok)
			{
				return new Dictionary<int, string>();
			}
			var magLokId = 0;
			// With the warehouse-change lock on, local parts come only from the operator's own
			// warehouse, looked up by symbol and skipped if barred.
			if (_context.OptimaAccess.LoginInfo.OperatorParam.BlokadaZmianMagazynu.Condition())
			{
				string magazynOperatora = _context.OptimaAccess.LoginInfo.OperatorParam.Magazyn;
				if (!magazynOperatora.IsNullOrEmpty())
				{
					string command = string.Format("SELECT TOP 1 Mag_MagId FROM cdn.Magazyny WHERE Mag_Symbol=@symbol AND Mag_MagId NOT IN (SELECT MaZ_MagId FROM cdn.MagazynZakazy WHERE MaZ_OpeId={0})", this.OperatorAktualnyId);
					magLokId = _context.Data.SqlUtils.GetSqlInt(command, false, new[] { new SqlParameter("@symbol", magazynOperatora) });
				}
			}
			var magazynyDlaOperatora = string.Empty;
			if (prawoDoPobrCzesciMagLok)
			{
                // Without a locked warehouse, every type 1 warehouse is allowed.
                magazynyDlaOperatora = magLokId > 0 ? "Mag_MagId=" + magLokId : "Mag_Typ=1";
			}
			// The service warehouse is added with OR, so parts may come from either the local or
			// the service set.
			if (magSerwisowyId > 0 & prawoDoPobrCzesciMagSerw)
			{
				var orSerw = "Mag_MagId=" + magSerwisowyId;
				magazynyDlaOperatora = magazynyDlaOperatora.IsNullOrEmpty() ? orSerw : "(" + magazynyDlaOperatora + ") OR " + orSerw;
			}

			var filter = "Mag_Nieaktywny=0";
			if (!magazynyDlaOperatora.IsNullOrEmpty())
				filter += " AND (" + magazynyDlaOperatora + ")";

			var magazyny = new SlownikiDataAccess(_context.Data).LoadDictionary("CDN.Magazyny", "Mag_MagId", "Mag_Symbol", selector: string.Empty, types: null, filter: filter, orderBy: "Mag_Symbol");
			magazyny.SortByValue();

			return magazyny;
		}
	}
}
