/*
 * Lists KSeF document rows for one register type and server, with display columns computed in SQL.
 * The constructor registers plain DKF fields and the CASE expressions built by the
 * Get...Expression methods, each under its own alias. From joins categories to supply
 * Kat_KodSzczegol, and MandatoryFilter pins DKF_Typ and DKF_Server to the constructor values.
 */
namespace Optima.Common.DataAccess.Common.DokumentyKSeF
{
	using System.Collections.Generic;

	using Optima.Common.DataAccess.Properties;
	using Optima.Common.Helpers;

	public class DokumentyKSeFDataProvider : ListDataProviderBase
	{
		public DokumentyKSeFDataProvider(IDataContext dataContext, int _typRejestru, int _server)
			: base(dataContext)
		{
			this._typRejestru = _typRejestru;
			this._server = _server;

			this.KeyField = "DKF_DKFID";
			this.AddFields(new[] { "DKF_DataWystawienia", "DKF_NumerDokumentu", "DKF_NumerKSeF", "DKF_NIP", "DKF_PelnaNazwa", "DKF_Netto", "DKF_VAT", "DKF_Brutto", "DKF_Status", "DKF_Ewidencja", "DKF_TrNId", "DKF_VaNId", "DKF_Server", "DKF_RejestrDocelowy", "DKF_Kategoria", "Kat_KodSzczegol", "DKF_Opis", "DKF_NIPJednostki", "DKF_IdWew", "DKF_ContractorVerificationStatus", "DKF_AutomaticHeaderCategorizationStatus", "DKF_AutomaticInvoiceQualificationStatus" });
			this.AddExpression(this.GetStatusExpression(), "DKF_StatusAsString");
			this.AddExpression(this.GetKWalifikacjaExpression(), "DKF_KwalifikacjaAsString");
			this.AddExpression(this.GetWalutaExpression(), "DKF_Waluta");
			this.AddExpression(this.GetKategoriaChangedByUserExpression(), "DKF_KategoriaChangedByUser");
			this.AddExpression(this.GetEwidencjaChangedByUserExpression(), "DKF_EwidencjaChangedByUser");
			this.AddExpression(this.GetNipZPrefiksemExpression(), "DKF_NIPZPrefiksem");
		}

		protected string GetNipZPrefiksemExpression()
		{
			// When DKF_NIPKraj is non-empty, the tax number gets its country code and a space in
			// front: 'DE' and '123' give 'DE 123'. When it is NULL or '', DKF_NIP is returned
			// unchanged.
			return @"CASE WHEN ISNULL(DKF_NIPKraj, '') = '' THEN DKF_NIP ELSE DKF_NIPKraj + ' ' + DKF_NIP END";
		}

		protected string GetStatusExpression()
		{
			// The first matching WHEN wins, so order matters: a row with DKF_Ewidencja = 3,
			// DKF_Typ = 1 and a DKF_TrNId gets the FZ text, not 'A'. Rows matching no branch yield
			// NULL.
			return @"CASE WHEN DKF_Ewidencja = 0 then '' " + // nie rejestrować
				   @"WHEN DKF_VaNID is not Null then '" + Resources.KSeF_lista_status_vat + "' " + // zarejestrowano fv
				   @"WHEN DKF_EDNID is not Null then '" + Resources.KSeF_lista_status_ewidencja_dodatkowa + "' " + // zarejestrowano listę płac
				   @"WHEN DKF_Typ = 1 and DKF_TrNId is not null then '" + Resources.KSeF_lista_status_fz + "' " + // zarejestrowano fz
				   @"WHEN DKF_Typ = 2 and DKF_TrNId is not null then '" + Resources.KSeF_lista_status_fs + "' " + // zarejestrowano fs
				   @"WHEN DKF_Ewidencja = 3 then 'A' END"; // zarejestrowano w archiwum
		}
		protected string GetKWalifikacjaExpression()
		{
			// Value 2 gets a label only when DKF_Typ = 1; any other value or combination yields
			// NULL.
			return @"CASE WHEN DKF_Ewidencja = 0 then '" + Resources.KSeF_lista_kwalifikacja_nieokreslono + "' " +  // nie rejestrować
					 @"WHEN DKF_Ewidencja = 1 then '" + Resources.KSeF_lista_kwalifikacja_vat + "' " + //  vat
					 @"WHEN DKF_Ewidencja = 2 and DKF_Typ = 1 then '" + Resources.KSeF_lista_kwalifikacja_fz + "' " + // fz
					 @"WHEN DKF_Ewidencja = 3 then '" + Resources.KSeF_lista_kwalifikacja_archiwum + "' " + // archiwum
					 @"WHEN DKF_Ewidencja = 4 then '" + Resources.KSeF_lista_kwalifikacja_ewidencja_dodatkowa + "' END";// listy płac
		}
		protected string GetWalutaExpression()
		{
			// A NULL or empty currency shows as '...'.
			return @"case when IsNull(DkF_Waluta, '')='' then '...' else DkF_Waluta end";
		}

		protected string GetKategoriaChangedByUserExpression()
		{
			// Returns 1 only when an AI category exists and differs from the current one, with a
			// NULL current id compared as 0: KatIdByAI 5 and KatId NULL give 1.
			return @"CASE WHEN DKF_KatIdByAI IS NULL THEN 0 WHEN ISNULL(DKF_KatId, 0) <> DKF_KatIdByAI THEN 1 ELSE 0 END";
		}

		protected string GetEwidencjaChangedByUserExpression()
		{
			// Same rule as the category flag, applied to DKF_Ewidencja against DKF_EwidencjaByAI.
			return @"CASE WHEN DKF_EwidencjaByAI IS NULL THEN 0 WHEN ISNULL(DKF_Ewidencja, 0) <> DKF_EwidencjaByAI THEN 1 ELSE 0 END";
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			// The first six fields are appended unconditionally and the last five only when
			// absent. The two ChangedByUser names refer to expressions registered in the
			// constructor.
			base.UpdateRequiredFields(fields);

			fields.Add("DKF_NumerKSeF");
			fields.Add("DKF_Ewidencja");
			fields.Add("DKF_TrNId");
			fields.Add("DKF_VaNId");
			fields.Add("DKF_NIPJednostki");
			fields.Add("DKF_IdWew");
			fields.AddIfNotContains("DKF_ContractorVerificationStatus");
			fields.AddIfNotContains("DKF_AutomaticHeaderCategorizationStatus");
			fields.AddIfNotContains("DKF_AutomaticInvoiceQualificationStatus");
			fields.AddIfNotContains("DKF_KategoriaChangedByUser");
			fields.AddIfNotContains("DKF_EwidencjaChangedByUser");
		}

		protected override string From
		{
			get { return "CDN.DokumentyKSeF A " +
				"LEFT OUTER JOIN CDN.Kategorie B ON A.DKF_Katid = B.KAT_Katid"; }
		}

		protected override string MandatoryFilter
		{
			get
			{
				// Both values are ints, so the formatted filter contains only numbers.
				return string.Format("DKF_Typ={0} and DKF_Server = {1}", _typRejestru, _server);
			}
		}

		private int _typRejestru;
		private int _server;
	}
}
