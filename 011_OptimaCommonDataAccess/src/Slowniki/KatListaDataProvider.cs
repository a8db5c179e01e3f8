/*
 * Declares a tree over CDN.Kategorie in which Kat_ParentID points each row at its parent's
 * Kat_KatId. It adds a computed KodyJPKV7 column and sorts by Kat_KodOgolny, Kat_Poziom and
 * Kat_KodSzczegol by default.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class KatListaDataProvider : TreeDataProviderBase
    {
	    private readonly string[] m_DefaultSorting = new[] { "Kat_KodOgolny", "Kat_Poziom", "Kat_KodSzczegol" };

        public KatListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            ParentKeyField = "Kat_ParentID";
            KeyField = "Kat_KatId";
            
            AddFields(new[] {
				"Kat_Opis",
				"Kat_KodOgolny",
				"Kat_KodSzczegol",
				"Kat_Poziom",
				"Kat_ParentID",
				"Kat_Typ",
				"Kat_Nieaktywny"
			});

			AddExpression(KodyJPKV7(), "KodyJPKV7");
        }
        
        protected override string From 
        {
            get { return "CDN.Kategorie A"; }
        }

		/// <summary>
		/// Key, parent, level, code and inactive columns are always loaded, because the tree links
		/// and the default sort use them even when a caller asks for fewer columns.
		/// </summary>
		protected override void UpdateRequiredFields(IList<string> fields)
		{
		    base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("Kat_KatId");
            fields.AddIfNotContains("Kat_Poziom");
            fields.AddIfNotContains("Kat_ParentID");
            fields.AddIfNotContains("Kat_KodOgolny");
            fields.AddIfNotContains("Kat_KodSzczegol");
            fields.AddIfNotContains("Kat_Nieaktywny");
		}

	    protected override string[] DefaultSorting => this.m_DefaultSorting;

	    [Localizable(false)]
	    internal static string KodyJPKV7()
	    {
		    // For the outer row's Kat_KatID, FOR XML PATH('') joins every linked KV7_Kod whose
		    // DKV7_ParentTyp is 3 as '; code'. STUFF then drops the first two characters, so codes
		    // A and B give 'A; B'. With no codes the result is NULL.
		    return "(SELECT STUFF((SELECT '; ' + KV7_Kod FROM CDN.DokKodyJPKV7 JOIN CDN.KodyJPKV7 ON DKV7_KV7ID = KV7_KV7ID WHERE DKV7_ParentTyp = 3 AND DKV7_ParentID = Kat_KatID FOR XML PATH('')) , 1, 2, ''))";
	    }
    }
}
