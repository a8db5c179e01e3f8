/*
 * Tree provider for an account statement built from CDN.Konta. When enabled, the statement comes
 * from the CDN.ZestawienieKonta function, which is joined in with the period as its first
 * argument. Rows are keyed by ZKaId and linked through ParentZKaId, so the tree follows the
 * statement rather than the account hierarchy. The sTypKontaTxt column is filled in three steps:
 * UpdateRequiredFields, AddCustomColumns and ProcessRow, reading KsiegowoscOpisy.opisKonta.
 * MandatoryFilter additionally limits accounts to BiezOkrObrID when it is non-zero.
 */
namespace Optima.Common.DataAccess.Ksiegowosc 
{
	#region using areas
	using System;
	using Optima.Common.Helpers;
	using System.Security;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Optima.Common.DataAccess.Properties;
	#endregion

	public class ZestawieniaKontaDataProvider : TreeDataProviderBase
	{
		#region Fields

		/// <summary>
		/// Set only by the eight-argument constructor; with the other constructors,
		/// zestawieniaKontaEnabled is false and From has no join.
		/// </summary>
		private bool zestawieniaKontaEnabled;
		private int zestawienieId;
		private int podpieteNiepodpiete;
		private bool kontaWszystkie;
		private bool kontaKoszty4;
		private bool kontaKoszty5;
		#endregion

		#region Properties

		public int BiezOkrObrID { get; set; }
        #endregion

        #region Constructors

        public ZestawieniaKontaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			// ZKaId and ParentZKaId are unqualified, so they are resolved from the joined
			// CDN.ZestawienieKonta result rather than from CDN.Konta.
			this.KeyField = "ZKaId";
			this.ParentKeyField = "ParentZKaId";
			this.AddFields("Acc_Numer",
					"Acc_Segment",
					"Acc_Waluta",
					"Acc_Nazwa",
					"Acc_Nazwa2",
					"Acc_Poziom",
					"Acc_AccId",
					"Acc_ParId",
					"Acc_OObId",
					"Acc_TypKonta",
					"Acc_NumerIdx",
					"Acc_KorektaKosztow",
					"Acc_NieAktywne",
					"ParentZKaId",
					"ZKNId",
					"ZKPId",
					"Funkcja",
					"FunkcjaNorma",
					"ZKN_Symbol",
					"ZKN_Nazwa",
					"ZKP_Nazwa"
				);

			this.AddExpression("case when Acc_NieAktywne <> 0 then 'N' else '' end", "STATUS");
			// The text 'Tak' is written into the SQL directly, not read from resources.
			this.AddExpression("case when IsNull(Acc_KorektaKosztow, 0) <> 0 then 'Tak' else '' End", "KorektaKosztowAsString");
			this.AddExpression("case when IsNull(Acc_BezRozliczenia, 0) <> 0 then 'Tak' else '' End", "BezRozliczeniaAsString");

			this.DeclareCustomFields("sTypKontaTxt");
			// Required so that ProcessRow runs per row and fills sTypKontaTxt.
			this.EnableRowProcessing = true;

		}

		public ZestawieniaKontaDataProvider(IDataContext dataContext, int okresObrID, bool ZestawieniaKontaEnabled, int ZestawienieId, int PodpieteNiepodpiete, bool KontaWszystkie, bool KontaKoszty4, bool KontaKoszty5)
			: this(dataContext)
		{
			this.BiezOkrObrID = okresObrID;

			this.zestawieniaKontaEnabled = ZestawieniaKontaEnabled;
			this.zestawienieId = ZestawienieId;
			this.podpieteNiepodpiete = PodpieteNiepodpiete;
			this.kontaWszystkie = KontaWszystkie;
			this.kontaKoszty4 = KontaKoszty4;
			this.kontaKoszty5 = KontaKoszty5;
		}

		#endregion

		#region Methods

		public ZestawieniaKontaDataProvider(IDataContext dataContext, int okresObrID)
			: this(dataContext)
		{
			this.BiezOkrObrID = okresObrID;
		}

		/// <summary>
		/// Besides the account columns, the statement columns are always loaded so that the tree
		/// keys and statement texts exist whatever the caller selects.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			fields.AddIfNotContains("Acc_AccID");
			fields.AddIfNotContains("Acc_ParID");
			fields.AddIfNotContains("Acc_OObID");
			fields.AddIfNotContains("Acc_Segment");
			fields.AddIfNotContains("Acc_KorektaKosztow");
			fields.AddIfNotContains("Acc_NieAktywne");
			fields.AddIfNotContains("ZKaId");
			fields.AddIfNotContains("ParentZKaId");
			fields.AddIfNotContains("ZKNId");
			fields.AddIfNotContains("ZKPId");
			fields.AddIfNotContains("Funkcja");
			fields.AddIfNotContains("FunkcjaNorma");
			fields.AddIfNotContains("ZKN_Symbol");
			fields.AddIfNotContains("ZKN_Nazwa");
			fields.AddIfNotContains("ZKP_Nazwa");

			// sTypKontaTxt is derived from Acc_TypKonta in ProcessRow, so that column must be in
			// the query.
			if (fields.Contains("sTypKontaTxt"))
			{
				fields.AddIfNotContains("Acc_TypKonta");
			}
		}

		protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
		{
			base.AddCustomColumns(table, requiredFields, context);

			// The column is created only when requested, matching the check in ProcessRow.
			if (!requiredFields.Contains("sTypKontaTxt"))
				return;
				
			DataColumn column = table.Columns.AddIfNotContains("sTypKontaTxt");
			column.DataType = typeof(string);
		}

		protected override void ProcessRow(ProcessRowEventArgs args)
		{
			base.ProcessRow(args);

			if (args.RequiredFields.Contains("sTypKontaTxt"))
			{
				// A type code missing from opisKonta makes the dictionary indexer throw
				// KeyNotFoundException.
				args.Row["sTypKontaTxt"] = KsiegowoscOpisy.opisKonta[(KsiegowoscOpisy.ListaKontTyp)args.Row.GetIntOrDefault("Acc_TypKonta")];
			}
		}

		/// <summary>
		/// Od czego pobrać rekordy
		/// </summary>
		protected override string From
		{
			get 
			{
				return "CDN.Konta A " + FromZestawieniaKonta();
			}
		}

		/// <summary>
		/// The period goes first: with BiezOkrObrID 5, zestawienieId 3, PodpieteNiepodpiete 1,
		/// KontaWszystkie true and both Koszty flags false, this yields "join
		/// CDN.ZestawienieKonta(5, 3, 1, 1, 0, 0) on (A.Acc_AccId = AccID)". When disabled, it
		/// returns an empty string.
		/// </summary>
		protected string FromZestawieniaKonta()
		{
			string result = "";
			if (this.zestawieniaKontaEnabled)
			{
				result = string.Format("join CDN.ZestawienieKonta({0}, {1}, {2}, {3}, {4}, {5}) on (A.Acc_AccId = AccID)", this.BiezOkrObrID, this.zestawienieId, this.podpieteNiepodpiete, this.kontaWszystkie ? 1 : 0, this.kontaKoszty4 ? 1 : 0, this.kontaKoszty5 ? 1 : 0);
			}
			return result;
		}
	
		protected override string MandatoryFilter
		{
			get
			{
				// 0 means no period restriction; any other value becomes a condition such as
				// "Acc_OObId=5".
				if (this.BiezOkrObrID == 0) {return "";}
				return "Acc_OObId=" + this.BiezOkrObrID;
			}
		}
		#endregion
	}
}
