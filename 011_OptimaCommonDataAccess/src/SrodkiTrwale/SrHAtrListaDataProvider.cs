/*
 * Lists rows of CDN.TrwaleHistAtrybutyView keyed by SrHAV_SrHVId, with Zak_Symbol joined from
 * CDN.Zaklady. Computed columns give the amounts, a document label, the attribute value and a flag
 * for SrHAV_SrH_PreDekId. By default the attribute value is rendered as text according to its
 * format, and setting AtrybutAsDecimal swaps that for a numeric cast.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrHAtrListaDataProvider : ListDataProviderBase
	{
		private bool atrybutAsDecimal;
	
		public SrHAtrListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
		    KeyField = "SrHAV_SrHVId";
			AddFields("SrHAV_SrAId"
				   , "SrHAV_DeAId"
				   , "SrHAV_SrTId"
				   , "SrHAV_SrHID"
				   , "SrHAV_SrH_Grupa"
				   , "SrHAV_SrH_KPRId"
				   , "SrHAV_SrH_DekId"
                   , "SrHAV_SrH_PreDekId"
				   , "SrHAV_SrH_Numer"
				   , "SrHAV_SrH_DataOpe"
				   , "SrHAV_SrT_Lp"
				   , "SrHAV_SrT_Nazwa"
				   , "SrHAV_SrT_NrInwent"
				   , "SrHAV_SrH_TypDokumentu"
				   , "SrHAV_SrH_Opis"
				   , "SrHAV_AtrybutKod"
				   , "SrHAV_AtrybutWartosc"
				   , "SrHAV_AtrybutFormat"
				   , "Zak_Symbol");
            // Rows of document type 6 read 0 in each amount column; other rows show the stored
            // amount.
            AddExpression("CASE WHEN SrHAV_SrH_TypDokumentu = 6 THEN 0 ELSE SrHAV_SrH_KwotaKoszt END", "SrHAV_SrH_KwotaKoszt");
            AddExpression("CASE WHEN SrHAV_SrH_TypDokumentu = 6 THEN 0 ELSE SrHAV_SrH_KwotaBilan END", "SrHAV_SrH_KwotaBilan");
            AddExpression("CASE WHEN SrHAV_SrH_TypDokumentu = 6 THEN 0 ELSE SrHAV_SrH_KwotaUm END", "SrHAV_SrH_KwotaUm");
            AddExpression("CASE WHEN SrHAV_SrH_TypDokumentu = 6 THEN 0 ELSE SrHAV_SrH_KwotaAm END", "SrHAV_SrH_KwotaAm");
			// Gives a one-letter prefix per document type code, or empty for an unlisted code,
			// followed by the number. A NULL number leaves only the letter, and type 2 with number
			// '7' gives 'P7'.
			string dokumentExpresion = "(CASE SrHAV_SrH_TypDokumentu WHEN 4 THEN 'O' WHEN 1 THEN 'U' WHEN 3 THEN 'A' WHEN 2 THEN 'P' WHEN 5 THEN 'L' WHEN 6 THEN 'T' ELSE '' END)";
			dokumentExpresion += " + IsNull(SrHAV_SrH_Numer, '')";
			AddExpression(dokumentExpresion, "Dokument");
			// Format 2 values become decimal(20,4) text. Format 4 values become a date cut to 10
			// characters of style 120 (yyyy-mm-dd), and a value of 0 gives an empty string. Other
			// formats pass through unchanged.
			AddExpression(
				"CASE WHEN SrHAV_AtrybutFormat=2 then CONVERT(varchar(20), CONVERT(decimal(20,4), SrHAV_AtrybutWartosc)) " +
				"WHEN SrHAV_AtrybutFormat=4 THEN " +
				"(CASE WHEN SrHAV_AtrybutWartosc = 0 THEN '' ELSE CONVERT(VARCHAR(10), CONVERT(DATETIME, CONVERT(INT, SrHAV_AtrybutWartosc)-36163, 120), 120) END) " +
				"ELSE SrHAV_AtrybutWartosc END", 
				"AtrybutWartosc");
            // Yields 'Tak' when SrHAV_SrH_PreDekId is set, and an empty string otherwise.
            AddExpression("CASE WHEN SrHAV_SrH_PreDekId IS NULL THEN '' ELSE 'Tak' END", "SrHAV_PRED");
		}
		
		protected override string From
		{
			// The left join keeps rows that have no CDN.Zaklady match; Zak_Symbol is then NULL.
			get { return "CDN.TrwaleHistAtrybutyView A LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = A.SrHAV_SrH_ZakID"; }
		}
		
		/// <summary>
		/// Always fetches the document ids, plus the type, format and value columns that the
		/// computed expressions above read.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.Add("SrHAV_SrHID");
			fields.Add("SrHAV_SrH_KPRId");
			fields.Add("SrHAV_SrH_DekId");
            fields.Add("SrHAV_SrH_PreDekId");
		    fields.Add("SrHAV_AtrybutFormat");
		    fields.Add("SrHAV_AtrybutWartosc");
            fields.Add("SrHAV_SrH_TypDokumentu");
		}

		/// <summary>
		/// Re-registers the AtrybutWartosc expression only when the value changes. True casts the
		/// value to DECIMAL(15,4) after replacing commas with dots, and gives 0.00 when ISNUMERIC
		/// rejects the value, for example 'abc'. False restores the text expression that the
		/// constructor registers.
		/// </summary>
		public bool AtrybutAsDecimal
		{
			get { return atrybutAsDecimal; }
			set
			{
				if(value != atrybutAsDecimal)
				{
					atrybutAsDecimal = value;
					AddExpression(atrybutAsDecimal ?
							"(CAST(CASE ISNUMERIC(SrHAV_AtrybutWartosc) " +
								"WHEN 1 THEN REPLACE(SrHAV_AtrybutWartosc, ',', '.') ELSE '0.00' END AS DECIMAL(15,4)))" :
							"CASE WHEN SrHAV_AtrybutFormat=2 then CONVERT(varchar(20), CONVERT(decimal(20,4), SrHAV_AtrybutWartosc)) " +
							"WHEN SrHAV_AtrybutFormat=4 THEN " +
							"(CASE WHEN SrHAV_AtrybutWartosc = 0 THEN '' ELSE CONVERT(VARCHAR(10), CONVERT(DATETIME, CONVERT(INT, SrHAV_AtrybutWartosc)-36163, 120), 120) END) " +
							"ELSE SrHAV_AtrybutWartosc END",
						"AtrybutWartosc");
				}
			}
		}

		/// <summary>
		/// Key lookups use plain equality on SrHAV_SrHVId.
		/// </summary>
		protected override Querying.IFilterBuilder CreateKeyFilter(object value)
		{
			return DataContext.Where.Equals(KeyField, value);
		}
	}
}
