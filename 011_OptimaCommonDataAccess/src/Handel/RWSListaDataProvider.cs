/*
 * Defines the list query for TraNag documents of type 318. It joins only the category and
 * warehouse tables, so no entity columns or name expressions are registered. The overrides supply
 * the FROM clause, the type filter, the summary filter and the default order, and
 * UpdateRequiredFields adds the columns needed on every row, including the full document number.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
  public class RWSListaDataProvider : HaMagListaDataProvider
  {
		/// <summary>
		/// Selects rows with Trn_Anulowany equal to 0 and is reused for every request through the
		/// SummaryFilter override.
		/// </summary>
		private readonly SummaryFilter m_DefaultSummaryFilter = new SummaryFilter("Trn_Anulowany = 0", "Trn_Anulowany");

		/// <summary>
		/// Order: number text, then number value, then the cancelled flag.
		/// </summary>
		private readonly string[] m_DefaultSortingFields = { "TrN_NumerString", "TrN_NumerNr", "TrN_Anulowany" };

    public RWSListaDataProvider(IDataContext dataContext)
      : base(dataContext)
		{
			KeyField = "TrN_TrNId";
			AddFields("TRN_Numerpelny", "TRN_Dataope", "TRN_Opis", "TRN_Bufor", "TRN_Zwrid", "TrN_Rodzaj", "TRN_Dekid", "TRN_TS_Export",
                "TRN_Razemnetto", "TRN_Typdokumentu", "TRN_Datadok", "TrN_Korekta",
				"TRN_Numerstring", "TRN_Numernr", "TRN_Anulowany", "TRN_Katid", "TRN_Magzrdid", "TrN_RazemNetto", "KAT_Kodszczegol", "TrN_VaNId",
				"MAG_Symbol", "TrN_PreDekId", "TrN_TS_Wydr", "TrN_TS_EMail", "TrN_TS_Zatw");

      // Each expression shows the operator code when the stored surname is an empty string.
      AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
      AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
      AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");

    }

		protected override SummaryFilter SummaryFilter
		{
			get { return m_DefaultSummaryFilter; }
		}

		protected override string From
    {
      get
      {
        // Both joins are LEFT OUTER, so documents without a category or warehouse still appear.
        return
          @"CDN.TraNag A 
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid";
      }
    }

    protected override string MandatoryFilter
    {
      // Restricts every query of this provider to document type 318.
      get { return "TrN_TypDokumentu = 318"; }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);

      fields.AddIfNotContains("TrN_ZwrID");
      fields.AddIfNotContains("TrN_Rodzaj");
      fields.AddIfNotContains("TrN_Bufor");
      fields.AddIfNotContains("TrN_TS_Export");
      fields.AddIfNotContains("TrN_Anulowany");
      fields.AddIfNotContains("TrN_NumerNr");
      fields.AddIfNotContains("TrN_NumerString");
			// TrN_NumerPelny is required only in this provider among these lists.
			fields.AddIfNotContains("TrN_NumerPelny");
			fields.AddIfNotContains("TrN_MagZrdId");
			fields.AddIfNotContains("TrN_RazemNetto");
			fields.AddIfNotContains("TrN_VaNId");
			fields.AddIfNotContains("TrN_DekId");
      fields.AddIfNotContains("TrN_Korekta");
			fields.AddIfNotContains("TrN_PreDekId");
    }

    protected override string[] DefaultSorting
    {
      get { return m_DefaultSortingFields; }
    }
  }
}
