/*
 * Presenter for the list of databases (the CDN.Bazy rows with Baz_ columns). After loading, it
 * moves the cursor to the first row whose Baz_Nazwa starts with the view's selected name. In the
 * change dialog it also builds a filter that hides databases whose per-operator module settings
 * forbid a module chosen at sign-in. CustomFilter joins the base filter, the inactive flag, the
 * operator's exclusions from CDN.BazZakazy and that module filter. AcceptItem copies the current
 * row's name back to the view before the base acceptance runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;

using Optima.Common.Logic;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Main;
using Optima.Common.DataAccess.Querying;
using OptimaModule = Optima.Common.Module;

using CDNBase;
using Optima.Common;
using Optima.Base.Abstractions.License;

namespace Optima.Common.View.Presenters
{
	public class BazListaPresenter : ProviderListPresenter<IBazListaView>
    {
        public BazListaPresenter(IBazListaView view)
            : base(view)
        {
            // Starts empty so CustomFilter has a defined value before AfterLoad can compute the
            // module filter.
            _FilterString = string.Empty;
        }

		public bool CIV { get { return this.Context.OptimaAccess.CIV; } }
		public bool BRMode { get { return this.Context.OptimaAccess.BRMode; } }

		public override void AcceptItem()
		{
			// With no current row, the previously selected name is kept.
			if (this.View.CurrentRow != null)
				this.View.SelectedCompanyName = (string)this.View.CurrentRow["Baz_Nazwa"];
			base.AcceptItem();
		}

        protected override IListDataProvider CreateDataProvider()
        {
            return new BazListaDataProvider(this.DataContext, 0);
        }

        internal override void AfterLoad()
        {
            base.AfterLoad();

            if (!string.IsNullOrEmpty(this.View.SelectedCompanyName))
            {
				// The name is turned into an SQL literal and then joined with '%', so the LIKE
				// condition matches every name that begins with the selected one.
				var condition = $"Baz_Nazwa LIKE {this.DataContext.FieldValueConverter.ConvertValue(this.View.SelectedCompanyName, false)}";

				condition = this.DataContext.QueryStringHelper.Concat(condition, "'%'");

				// When nothing matches, the current item stays where loading left it.
				var key = this.DataProvider.GetFirstMatchingKey(condition, new[] { "Baz_Nazwa" });
                if (key != null)
                {
                    this.View.SetCurrentItem(key);
                }
            }

            // The module filter is computed only in this dialog. Filters are reapplied only when
            // the result is non-empty, because an empty result means no database is hidden.
            if (this.View.ChangeFirmDialog)
            {
                _FilterString = DBIdsModulesFilter(this.Context);
                if (!string.IsNullOrEmpty(_FilterString))
                    ApplyFilters();
            }
        }

        private string _FilterString;
        /// <summary>
        /// Each AppendIf part is added only when its flag matches. Baz_Nieaktywna = 0 is added when
        /// ShowInactiveItems is false, and both the BazZakazy exclusion and the module filter are
        /// added only when CheckProhibitions is true.
        /// </summary>
        protected override string CustomFilter
        {
            get
            {
				// The subquery lists the database ids recorded in CDN.BazZakazy for the signed-in
				// operator; NotIn then drops those databases.
				var SqlSelect = this.DataContext.Where.Equals("BZa_OpeID", this.Context.LoginData.OperatorId);
                var filter = this.DataContext.Where.NotIn("Baz_BazID", this.DataContext.Query.Select("BZa_BazID").From("CDN.BazZakazy").Where(SqlSelect));

                return
                    this.DataContext.Where.Condition(base.CustomFilter)
                          .And.Equals("Baz_Nieaktywna", 0, AppendIf.IsFalse, this.View.ShowInactiveItems)
                          .And.Condition(filter.ToString(), AppendIf.IsTrue, this.View.CheckProhibitions)
                          .And.Condition(_FilterString, AppendIf.IsTrue, this.View.CheckProhibitions).ToString();
            }
        }

		protected override bool CheckPermissions { get { return true; } }

		protected override bool CheckLicences { get { return true; } }

		protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

		public void CheckPermission(ProcedureId procId)
		{
			this.Context.LoginData.HasPermission(procId);
		}

		/// <summary>
		/// Reloads the whole database row by its Baz_BazId with every available field, so the edit
		/// view gets all columns. Indexing Rows[0] throws when no row matches.
		/// </summary>
		public void InitEdit(IBazEdycjaView bazedit, DataRow row)
		{
			var dt = new DataTable();
			DataProvider.LoadAllData(dt, DataProvider.GetAvailableFields(), "Baz_BazId = " + row["Baz_BazId"], null);
			bazedit.Item = dt.Rows[0];
		}

        /// <summary>
        /// Returns a NOT IN condition on Baz_BazID listing the databases to hide, or an empty
        /// string when nothing is hidden. Admins and the Ede license plan are never restricted.
        /// </summary>
        public static string DBIdsModulesFilter(Optima.Common.Logic.OptimaContext Context)
        {
            ILoginData logData = Context.LoginData;

            if (logData.IsAdmin)
                return "";

			if (Context.OptimaAccess.CurrentLicensePlan == LicensePlan.Ede)
				return string.Empty;// Wyswietlamy wszystkie bazy

			var sql = Context.Data.SqlUtils;

			// The left outer join keeps databases that have no module row for this operator; their
			// BMO columns come back as DBNull, which the check below treats like the
			// general-settings case.
			System.Data.DataTable baseIds = sql.GetSqlDataTable("select * from CDN.Bazy left outer join CDN.BazModulyOperatora ON Baz_BazId = BMO_BazID AND BMO_OpeID = " + Context.LoginData.OperatorId, true);

			List<int> idsBaz;

			idsBaz = new List<int>();
			foreach (DataRow row in baseIds.Rows)
			{
				// The module columns are overwritten only in this in-memory table. Rows whose
				// general-settings flag is 0 keep their own per-database values.
				if (row["BMO_UstawieniaOgolne"] == DBNull.Value || Convert.ToInt32(row["BMO_UstawieniaOgolne"]) != 0)
				{
					//gdy ustawienia ogolne zaznaczone to nadpisujemy ustawienia modulow dla operatora ustawieniami z ustawien ogolnych bazy,
					row["BMO_ModulKP"] = Context.LoginData.Login.OperatorParam.ModulKP;
					row["BMO_ModulKH"] = Context.LoginData.Login.OperatorParam.ModulKH;
					row["BMO_ModulST"] = Context.LoginData.Login.OperatorParam.ModulST;
					row["BMO_ModulFA"] = Context.LoginData.Login.OperatorParam.ModulFA;
					row["BMO_ModulHA"] = Context.LoginData.Login.OperatorParam.ModulMAG; //MAG->HA
					row["BMO_ModulPK"] = Context.LoginData.Login.OperatorParam.ModulPK;
					row["BMO_ModulPKP"] = Context.LoginData.Login.OperatorParam.ModulPKXL;
					row["BMO_ModulANL"] = Context.LoginData.Login.OperatorParam.ModulANL;
					row["BMO_ModulANLP"] = Context.LoginData.Login.OperatorParam.PelneMenu;
					row["BMO_ModulCRM"] = Context.LoginData.Login.OperatorParam.ModulCRM;
					row["BMO_ModulCRMP"] = Context.LoginData.Login.OperatorParam.ModulCRMP;
					row["BMO_ModulKHP"] = Context.LoginData.Login.OperatorParam.ModulKHP;
					row["BMO_ModulSRW"] = Context.LoginData.Login.OperatorParam.ModulSRW;
					row["BMO_ModulOBD"] = Context.LoginData.Login.OperatorParam.ModulOBD;
					row["BMO_ModulKB"] = Context.LoginData.Login.OperatorParam.ModulKB;
					row["BMO_ModulKBP"] = Context.LoginData.Login.OperatorParam.ModulKBP;
					row["BMO_ModulHAP"] = Context.LoginData.Login.OperatorParam.ModulHAP;
				}

				// A database is rejected when any module chosen at sign-in has 0 in its column.
				// For example, choosing KsiegaPodatkowa with BMO_ModulKP = 0 hides that database.
				bool allow = true;
				// Moduły wybrane na oknie logowania
				// Jeżeli moduł zaznaczony 
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.KsiegaPodatkowa) && Convert.ToInt32(row["BMO_ModulKP"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.KsiegaHandlowa) && Convert.ToInt32(row["BMO_ModulKH"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.SrodkiTrwale) && Convert.ToInt32(row["BMO_ModulST"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.Faktury) && Convert.ToInt32(row["BMO_ModulFA"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.Handel) && Convert.ToInt32(row["BMO_ModulHA"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.FenvoVex) && Convert.ToInt32(row["BMO_ModulPK"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.FenvoVexPlus) && Convert.ToInt32(row["BMO_ModulPKP"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.Analizy) && Convert.ToInt32(row["BMO_ModulANL"]) == 0) allow = false;
				// The full analysis menu is tested through its own sign-in flag instead of the
				// module set.
				if (logData.SelectedFullAnalisisMenu && Convert.ToInt32(row["BMO_ModulANLP"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.CRM) && Convert.ToInt32(row["BMO_ModulCRM"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.CRMPlus) && Convert.ToInt32(row["BMO_ModulCRMP"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.KsiegaHandlowaPlus) && Convert.ToInt32(row["BMO_ModulKHP"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.Serwis) && Convert.ToInt32(row["BMO_ModulSRW"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.ObiegDokumentow) && Convert.ToInt32(row["BMO_ModulOBD"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.KasaBank) && Convert.ToInt32(row["BMO_ModulKB"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.KasaBankPlus) && Convert.ToInt32(row["BMO_ModulKBP"]) == 0) allow = false;
				if (logData.ModulesSelectedOnLoginWindow.ContainsExaclty(OptimaModule.HandelPlus) && Convert.ToInt32(row["BMO_ModulHAP"]) == 0) allow = false;

				// A database is listed once whenever any of the checks above rejected it.
				if (!allow)
					idsBaz.Add(Convert.ToInt32(row["BAZ_BazId"]));
			}

			// For example, if databases 3 and 7 are rejected, this yields a NotIn condition on
			// Baz_BazID for 3 and 7. When none are rejected, an empty string is returned, which
			// AfterLoad takes to mean no filter.
			if (idsBaz.Count > 0)
				return Context.Data.Where.NotIn("Baz_BazID", idsBaz.Cast<object>().ToArray()).ToString();
			else
				return String.Empty;
		}
    }
}
