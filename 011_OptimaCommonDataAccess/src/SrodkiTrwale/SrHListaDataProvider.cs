/*
 * Lists CDN.TrwaleHist rows keyed by SrH_SrHID, left-joined to CDN.Kategorie, CDN.Trwale and
 * CDN.Zaklady for their key, number, name and symbol columns. It carries the same computed amount,
 * Dokument and PreDek flag columns as the attribute list. The default order is by SrH_DataOpe,
 * then SrH_SrHID.
 */
using System.Collections;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.SrodkiTrwale
{
	public class SrHListaDataProvider : ListDataProviderBase
	{
        /// <summary>
        /// Putting SrH_SrHID after the date keeps the default order fixed among rows that share a
        /// date.
        /// </summary>
        private readonly string[] defaultSorting = new string[] { "SrH_DataOpe", "SrH_SrHID" };
	
		public SrHListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
		    KeyField = "SrH_SrHID";
			AddFields(
						"SrH_Grupa"
                        , "SrH_Typ"
						, "SrH_TypDokumentu"
						, "SrH_Numer"
						, "SrH_DataOpe"
				        , "SrH_SrTID"
						, "SrH_KPRID"
						, "SrH_DekID"
                        , "SrH_KatID"
						, "SrT_SrTID"
						, "SrT_NrInwent"
						, "SrT_Lp" 
						, "SrT_Nazwa"
                        , "Kat_KatID"
                        , "SrH_PreDekId"
                        , "SrH_Opis"
                        , "Zak_Symbol");
            // Rows of type 6 show 0 in all four amount columns.
            AddExpression("CASE WHEN SrH_TypDokumentu = 6 THEN 0 ELSE SrH_KwotaKoszt END", "SrH_KwotaKoszt");
            AddExpression("CASE WHEN SrH_TypDokumentu = 6 THEN 0 ELSE SrH_KwotaBilan END", "SrH_KwotaBilan");
            AddExpression("CASE WHEN SrH_TypDokumentu = 6 THEN 0 ELSE SrH_KwotaUm END", "SrH_KwotaUm");
            AddExpression("CASE WHEN SrH_TypDokumentu = 6 THEN 0 ELSE SrH_KwotaAm END", "SrH_KwotaAm");
			// The type code maps to one letter, or to empty if unlisted, followed by SrH_Numer.
			// When the number is NULL, only the letter remains.
			string dokumentExpresion = "(CASE SrH_TypDokumentu WHEN 4 THEN 'O' WHEN 1 THEN 'U' WHEN 3 THEN 'A' WHEN 2 THEN 'P' WHEN 5 THEN 'L' WHEN 6 THEN 'T' ELSE '' END)";
			dokumentExpresion += " + IsNull(SrH_Numer, '')";
			AddExpression(dokumentExpresion, "Dokument");
            // Yields 'Tak' when SrH_PreDekId is set, and an empty string otherwise.
            AddExpression("CASE WHEN SrH_PreDekId IS NULL THEN '' ELSE 'Tak' END", "SrH_PRED");
		}

		protected override string From
		{
			// Every join is a left join, so a history row is listed even without a category, asset
			// or CDN.Zaklady match; the joined columns are then NULL.
			get { return "CDN.TrwaleHist A " +
                        "LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.SrH_KatID " +
                        "LEFT OUTER JOIN CDN.Trwale C ON C.SrT_SrTID = A.SrH_SrTID "+
                        "LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = A.SrH_ZakID";
            }
		}
		
		/// <summary>
		/// The date, id, KPR, Dek, PreDek and type columns are always fetched, and AddIfNotContains
		/// skips any that are already present.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("SrH_DataOpe");
			fields.AddIfNotContains("SrH_SrHID");
			fields.AddIfNotContains("SrH_KPRID");
			fields.AddIfNotContains("SrH_DekID");
            fields.AddIfNotContains("SrH_PreDekId");
            fields.AddIfNotContains("SrH_TypDokumentu");
		}

        protected override string[] DefaultSorting
        {
            get { return defaultSorting; }
        }
	}
}
