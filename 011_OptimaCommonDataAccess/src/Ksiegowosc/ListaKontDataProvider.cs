/*
 * Tree provider for the chart of accounts, linking each row to its parent through Acc_ParId. The
 * constructors register columns and a custom sTypKontaTxt field, and store the accounting period
 * and optional statement settings. Three overrides fill sTypKontaTxt in order:
 * UpdateRequiredFields pulls in Acc_TypKonta, AddCustomColumns creates the string column, and
 * ProcessRow writes the description from KsiegowoscOpisy.opisKonta. From and MandatoryFilter use
 * the stored settings to add a join to CDN.ZestawienieKonta and to restrict rows to one period.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
	#region using areas
	using System;
	using Optima.Common.Helpers;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Optima.Common.DataAccess.Properties;
	#endregion

	public class ListaKontDataProvider : TreeDataProviderBase
	{
		#region Fields

		/// <summary>
		/// These six fields are set only by the eight-argument constructor; otherwise
		/// zestawieniaKontaEnabled stays false and From adds no join.
		/// </summary>
		private bool zestawieniaKontaEnabled;
		private int zestawienieId;
		private int podpieteNiepodpiete;
		private bool kontaWszystkie;
		private bool kontaKoszty4;
		private bool kontaKoszty5;
		#endregion

		#region Properties

		/// <summary>
		/// Period id used by MandatoryFilter; 0 disables the period filter.
		/// </summary>
		public int BiezOkrObrID { get; set; }
		#endregion

		#region Constructors

		public ListaKontDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			this.KeyField = "Acc_AccId";
			this.ParentKeyField = "Acc_ParId";
			this.AddFields("Acc_Numer",
					"Acc_Segment",
					"Acc_Waluta",
					"Acc_Nazwa",
					"Acc_Nazwa2",
					"Acc_Poziom",
					"Acc_ParId",
					"Acc_OObId",
					"Acc_TypKonta",
					"Acc_NumerIdx",
					"Acc_KorektaKosztow",
					"Acc_NieAktywne",
					"Acc_JpkTyp1",
					"Acc_JpkTyp2",
					"Acc_JpkTyp3"
					);

			this.AddExpression("case when Acc_NieAktywne <> 0 then 'N' else '' end", "STATUS");
			// The Yes text is read from resources when the instance is built and embedded as an
			// SQL string literal.
			this.AddExpression($"case when IsNull(Acc_KorektaKosztow, 0) <> 0 then '{Properties.Resources.YesNoString_Yes}' else '' End", "KorektaKosztowAsString");
			this.AddExpression($"case when IsNull(Acc_BezRozliczenia, 0) <> 0 then '{Properties.Resources.YesNoString_Yes}' else '' End", "BezRozliczeniaAsString");

			this.DeclareCustomFields("sTypKontaTxt");
			// Required so that ProcessRow runs for each loaded row and can fill sTypKontaTxt.
			this.EnableRowProcessing = true;

		}

		public ListaKontDataProvider(IDataContext dataContext, int okresObrID, bool ZestawieniaKontaEnabled, int ZestawienieId, int PodpieteNiepodpiete, bool KontaWszystkie, bool KontaKoszty4, bool KontaKoszty5)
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

		public ListaKontDataProvider(IDataContext dataContext, int okresObrID)
			: this(dataContext)
		{
			this.BiezOkrObrID = okresObrID;
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			fields.AddIfNotContains("Acc_AccID");
			fields.AddIfNotContains("Acc_ParID");
			fields.AddIfNotContains("Acc_OObID");
			fields.AddIfNotContains("Acc_Segment");
			fields.AddIfNotContains("Acc_KorektaKosztow");
			fields.AddIfNotContains("Acc_NieAktywne");
			fields.AddIfNotContains("Acc_JpkTyp1");
			fields.AddIfNotContains("Acc_JpkTyp2");
			fields.AddIfNotContains("Acc_JpkTyp3");

			// sTypKontaTxt is not a database column, so its source column Acc_TypKonta must be
			// loaded whenever it is requested.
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
				// A type code with no entry in opisKonta makes the dictionary indexer throw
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
		/// With zestawienieId 3, PodpieteNiepodpiete 1, KontaWszystkie true and both Koszty flags
		/// false, this gives "join CDN.ZestawienieKonta(3, 1, 1, 0, 0) on (A.Acc_AccId = AccID)".
		/// The inner join keeps only accounts the function returns. When disabled, it returns an
		/// empty string and From is just "CDN.Konta A ".
		/// </summary>
		protected string FromZestawieniaKonta()
		{
			string result = "";
			if (this.zestawieniaKontaEnabled)
			{
				result = string.Format("join CDN.ZestawienieKonta({0}, {1}, {2}, {3}, {4}) on (A.Acc_AccId = AccID)", this.zestawienieId, this.podpieteNiepodpiete, this.kontaWszystkie ? 1 : 0, this.kontaKoszty4 ? 1 : 0, this.kontaKoszty5 ? 1 : 0);
			}
			return result;
		}

		protected override string MandatoryFilter
		{
			get
			{
				// With BiezOkrObrID 5 the filter is "Acc_OObId=5"; with 0 all periods are listed.
				if (this.BiezOkrObrID == 0) { return ""; }
				return "Acc_OObId=" + this.BiezOkrObrID;
			}
		}
		#endregion
	}
}
