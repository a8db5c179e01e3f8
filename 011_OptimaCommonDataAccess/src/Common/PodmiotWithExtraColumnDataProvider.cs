/*
 * Builds one list of parties with either an e-mail or an SMS phone column, chosen by PodmiotDla:
 * contractors, their active contact persons, banks, employees and offices. The constructor turns
 * the caller's filter fragments into WHERE clauses. From joins five SELECTs with identical aliases
 * into one UNION ALL derived table, and MandatoryFilter works on those aliases. No single column
 * identifies a row, so AddCustomColumns creates the PodmiotEmailId column and ProcessRow fills it
 * with a PodmiotEmailKey. GetRowKey and CreateKeyFilter both use that key.
 */
namespace Optima.Common.DataAccess.Common
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Linq;
	using System.Text;

	using Optima.Common.DataAccess.Querying;
	using Optima.Common.Helpers;

	public class PodmiotWithExtraColumnDataProvider : ListDataProviderBase
	{
		private readonly PodmiotDla podmiotDla;
		private readonly string filterKntStr;
		private readonly string filterPraStr;
		private readonly string filterUrzStr;
		private readonly string filterBnkStr;

		/// <summary>
		/// When false, MandatoryFilter drops rows whose e-mail or SMS column is NULL or empty.
		/// </summary>
		private bool displayItemWithEmptyExtraColumn;

		[Localizable(false)]
		public PodmiotWithExtraColumnDataProvider(IDataContext dataContext, PodmiotDla podmiotDla, string filterKnt, string filterPra, string filterUrz, string filterBnk)
			: base(dataContext)
		{
			filterPraStr = "";
			filterUrzStr = "";
			filterBnkStr = "";

			this.podmiotDla = podmiotDla;
			this.DisplayItemWithEmptyExtraColumn = false;

			// Definiuje jakie pola są dostępne w danych.
			this.KeyField = "PodmiotEmailId";
			// PodmiotEmailId is the key field, and these three columns are what it is built from,
			// because a contractor and its contact persons share type and id.
			this.KeyFields = new[] { "Pod_PodmiotTyp", "Pod_PodId", "KnO_KnOId" };

			var extraColumn = string.Empty;
			// For any PodmiotDla other than EMail or Sms, the extra column name stays empty.
			switch (podmiotDla)
			{
				case PodmiotDla.EMail:
					extraColumn = "EMail";
					break;
				case PodmiotDla.Sms:
					extraColumn = "TelefonSms";
					break;
				default:
					break;
			}

			this.extraColumns = new[] { "Pod_Kod", "Pod_Nazwa1", "KnO_KnOId", "KnO_Nazwisko", extraColumn };
			this.AddFields(extraColumns);

			this.DeclareCustomFields(new[] { "PodmiotEmailId" });

			this.EnableRowProcessing = true;

			// The fixed PrE_DataDo condition is always appended, joined with AND when a caller
			// filter exists, so filterPraStr always gets a WHERE clause.
			if (filterPra.Length > 0)
			{
				filterPra += " AND ";
			}

			filterPra += " PrE_DataDo=CONVERT(DATETIME, '2999-12-31', 120)";

			if (filterBnk.Length > 0)
			{
				filterBnkStr = " WHERE " + filterBnk;
			}

			// Contractor SELECTs always keep only rows with Knt_NadID NULL, and a caller filter is
			// added with AND. Empty bank and office filters leave those SELECTs unfiltered.
			this.filterKntStr = " WHERE Knt_NadID IS NULL ";
			if (filterKnt.Length > 0)
			{
				this.filterKntStr += " AND " + filterKnt;
			}

			if (filterPra.Length > 0)
			{
				this.filterPraStr = " WHERE " + filterPra;
			}

			if (filterUrz.Length > 0)
			{
				this.filterUrzStr = " WHERE " + filterUrz;
			}
		}

		/// <summary>
		/// Each From... property emits the same six columns in the same order, plus the same
		/// optional extra column. UNION ALL matches columns by position, and all five properties
		/// read podmiotDla, so the branches stay aligned.
		/// </summary>
		[Localizable(false)]
		private string FromKontrahenci
		{
			get
			{
				var extraColumn = string.Empty;

				switch (podmiotDla)
				{
					case PodmiotDla.EMail:
						extraColumn = ",Knt_Email As Email";
						break;
					case PodmiotDla.Sms:
						extraColumn = ",Knt_TelefonSms As TelefonSms";
						break;
					default:
						break;
				}

				// The contractor itself appears here with NULL contact-person columns; its contact
				// persons come from the next SELECT.
				return
						" SELECT Knt_PodmiotTyp AS Pod_PodmiotTyp, Knt_KntID AS Pod_PodId, NULL AS KnO_KnOId, Knt_Kod AS Pod_Kod, Knt_Nazwa1 AS Pod_Nazwa1, NULL AS KnO_Nazwisko" +
						 extraColumn +
						" FROM CDN.Kontrahenci " + this.filterKntStr;

			}
		}

		[Localizable(false)]
		private string FromKontrahenciJoinOsoby
		{
			get
			{
				var extraColumn = string.Empty;

				switch (podmiotDla)
				{
					case PodmiotDla.EMail:
						extraColumn = ",KnO_Email AS Email";
						break;
					case PodmiotDla.Sms:
						extraColumn = ",KnO_TelefonSms AS TelefonSms";
						break;
					default:
						break;
				}

				// Only contact persons with KnO_Nieaktywny = 0 are joined, and they pass through
				// the same contractor filter as their contractor.
				return
						"SELECT Knt_PodmiotTyp AS Pod_PodmiotTyp, Knt_KntID AS Pod_PodId, KnO_KnOId, Knt_Kod AS Pod_Kod, Knt_Nazwa1 AS Pod_Nazwa1, KnO_Nazwisko" +
						 extraColumn +
						" FROM CDN.Kontrahenci INNER JOIN CDN.KntOsoby ON Knt_KntID = KnO_KntId AND KnO_Nieaktywny = 0 " + this.filterKntStr;

			}
		}

		[Localizable(false)]
		private string FromBnkNazwy
		{
			get
			{
				var extraColumn = string.Empty;

				switch (podmiotDla)
				{
					case PodmiotDla.EMail:
						extraColumn = ",BNa_Email AS Email";
						break;
					case PodmiotDla.Sms:
						extraColumn = ",BNa_TelefonSms as TelefonSms ";
						break;
					default:
						break;
				}

				return "SELECT BNa_PodmiotTyp as Pod_PodmiotTyp, BNa_BNaId AS Pod_PodId, NULL AS KnO_KnOId, BNa_Akronim as Pod_Kod, BNa_Nazwa1 as Pod_Nazwa1, NULL AS KnO_Nazwisko" +
						extraColumn +
					   " FROM CDN.BnkNazwy " + this.filterBnkStr;

			}
		}

		[Localizable(false)]
		private string FromPracKod
		{
			get
			{
				var extraColumn = string.Empty;

				switch (podmiotDla)
				{
					case PodmiotDla.EMail:
						extraColumn = ",PrE_HDKEmail AS Email ";
						break;
					case PodmiotDla.Sms:
						extraColumn = ",PrE_TelefonSms AS TelefonSms ";
						break;
					default:
						break;
				}

				return
					"SELECT PRE_PodmiotTyp AS Pod_PodmiotTyp, PrE_PraID AS Pod_PodId, NULL AS KnO_KnOId, PrE_Kod AS Pod_Kod, PrE_Nazwisko AS Pod_Nazwa1, NULL AS KnO_Nazwisko" +
					extraColumn +
					" FROM CDN.PracKod JOIN CDN.PracEtaty ON Pra_PraID=PrE_PraID " + this.filterPraStr;
			}
		}

		[Localizable(false)]
		private string FromUrzedy
		{
			get
			{
				var extraColumn = string.Empty;

				switch (podmiotDla)
				{
					case PodmiotDla.EMail:
						extraColumn = ", Urz_Email AS Email ";
						break;
					case PodmiotDla.Sms:
						extraColumn = ", Urz_TelefonSms AS TelefonSms";
						break;
					default:
						break;
				}

				return
					 "SELECT Urz_PodmiotTyp AS Pod_PodmiotTyp, Urz_UrzID AS Pod_PodId, NULL AS KnO_KnOId, Urz_Akronim AS Pod_Kod, Urz_Nazwa1 AS Pod_Nazwa1, NULL AS KnO_Nazwisko" +
					 extraColumn +
					 " FROM CDN.Urzedy " + this.filterUrzStr;
			}
		}

		#region Public properties

		public bool DisplayItemWithEmptyExtraColumn
		{
			get { return this.displayItemWithEmptyExtraColumn; }
			set { this.displayItemWithEmptyExtraColumn = value; }
		}
		#endregion

		/// <summary>
		/// Wyrażenie SQL do pobrania danych
		/// </summary>
		protected override string From
		{
			// Wrapping the union as innerFrom lets filters and sorting use the Pod_* and
			// extra-column aliases instead of per-table names.
			get { return "( " + this.FromKontrahenci + " UNION ALL " + this.FromKontrahenciJoinOsoby + " UNION ALL " + this.FromBnkNazwy + " UNION ALL " + this.FromPracKod + " UNION ALL " + this.FromUrzedy + ") AS innerFrom"; }
		}

		/// <summary>
		/// Wyrażenie SQL dodawane do wszystkich zapytań jako dodatkowy filtr.
		/// </summary>
		protected override string MandatoryFilter
		{
			get
			{
				// The base condition excludes only the row whose type is 2 and whose id is 1.
				var mandatoryFilter = new StringBuilder("Pod_PodmiotTyp <> 2 OR Pod_PodId <> 1");

				if (this.DisplayItemWithEmptyExtraColumn == false)
				{
					var extraColumn = string.Empty;
					switch (podmiotDla)
					{
						case PodmiotDla.EMail:
							extraColumn = " AND Email IS NOT NULL AND Len(Email) > 0";
							break;
						case PodmiotDla.Sms:
							extraColumn = " AND TelefonSms IS NOT NULL AND Len(TelefonSms) > 0";
							break;
						default:
							break;
					}

					// The parentheses keep the OR from binding looser than the appended AND. For
					// EMail the result is (Pod_PodmiotTyp <> 2 OR Pod_PodId <> 1) AND Email IS NOT
					// NULL AND Len(Email) > 0. For other PodmiotDla values, only the parentheses
					// are added.
					mandatoryFilter.Insert(0, "(");
					mandatoryFilter.Append(") " + extraColumn);
				}

				return mandatoryFilter.ToString();
			}
		}

		/// <summary>
		/// W tej metodzie klasa potomna jest zobowiązana do wprowadzenia ewentualnych modyfikacji do tej listy, dodając pola, usuwając pola auto-odkryte lub zmianienić kolejność, lub zmianę reprezentację.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			foreach (var extraColumn in this.extraColumns)
			{
				fields.AddIfNotContains(extraColumn);
			}
		}

		protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
		{
			base.AddCustomColumns(table, requiredFields, context);
			table.Columns.AddIfNotContains("PodmiotEmailId", typeof(PodmiotEmailKey));
		}

		/// <summary>
		/// The unboxing casts require Pod_PodmiotTyp to arrive as short and Pod_PodId as int, or an
		/// InvalidCastException is thrown. 'as int?' turns a NULL KnO_KnOId into null for rows that
		/// are not contact persons.
		/// </summary>
		protected override void ProcessRow(ProcessRowEventArgs args)
		{
			base.ProcessRow(args);

			// ReSharper disable PossibleInvalidOperationException
			args.Row["PodmiotEmailId"] = new PodmiotEmailKey((short)args.Row["Pod_PodmiotTyp"], (int)args.Row["Pod_PodId"], args.Row["KnO_KnOId"] as int?);
			// ReSharper restore PossibleInvalidOperationException
		}

		protected override IFilterBuilder CreateKeyFilter(object value)
		{
			// Any value that is not a PodmiotEmailKey yields 0=1, which matches no row.
			var podmiotId = value as PodmiotEmailKey?;
			if (podmiotId.HasValue)
			{
				var filter = this.DataContext.Where.Equals("Pod_PodId", podmiotId.Value.PodId)
												.And.Equals("Pod_PodmiotTyp", podmiotId.Value.PodTyp);
				// For contractors the contact-person id must also match, because the contractor
				// row and its contact-person rows share type and id.
				if (podmiotId.Value.PodTyp == (int)PodmiotType.Kontrahent)
				{
					filter = filter.And.Equals("KnO_KnOId", podmiotId.Value.PrzedstawicielId);
				}

				return filter;
			}

			return this.DataContext.Where.Condition("0=1");
		}

		/// <summary>
		/// Returns the composite key built in ProcessRow, the same type that CreateKeyFilter
		/// accepts.
		/// </summary>
		public override object GetRowKey(DataRow row)
		{
			return row["PodmiotEmailId"];
		}


		[Localizable(false)]
		private readonly string[] extraColumns;
	}
}
